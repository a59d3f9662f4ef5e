namespace GooglePlayGames
{
  using System;
  using System.Linq;
  using UnityEngine;

  // <summary>
  // The delegate used for achievement progress calls. Instance methods on objects
  // that have been derived from <c>IPlayGamesClient</c> will match
  // this delegate type.
  // </summary>
  //
  // <param name="id">The achievement identifier.</param>
  // <param name="progress">The progress to report, in the range 0..100,
  //     inclusive. Clients should use <c>Float.MIN_VALUE</c> to indicate that
  //     the current progress should be unchanged (as opposed to passing
  //     in <c>0</c>, which should <b>increment</b> the current progress to zero,
  //     which may result in the achievement unlocking due to client race conditions).
  //     </param>
  // <param name="callback">The callback that will receive the result (true or false).</param>
  internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
