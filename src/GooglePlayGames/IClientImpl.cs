namespace GooglePlayGames
{
  using System;
  using GooglePlayGames.BasicApi;
  using GooglePlayGames.BasicApi.Multiplayer;
  using GooglePlayGames.BasicApi.SavedGame;
  using GooglePlayGames.Native.Cwrapper;
  using GooglePlayGames.Native.PInvoke;
  using C = GooglePlayGames.Native.Cwrapper.CommonStatusCodes;
  using GooglePlayGames.OurUtils;

  using UnityEngine;

  // <summary>
  // Internal interface to be implemented by our real and fake implementations.
  // This sits on top of a more raw / low-level API (routed directly to the native
  // implementation), exposing higher level interface that's easier to use.
  // </summary>
  internal interface IClientImpl
  {

        /// <summary>
        /// Builds the native platform configuration from the client-side settings.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// apiClientPtr is a raw native pointer; the result comes back through the callback
        /// together with a status code.
        /// </summary>
        void GetPlayerStats(
            System.IntPtr apiClientPtr,
            System.Action<GooglePlayGames.BasicApi.CommonStatusCodes,
            GooglePlayGames.BasicApi.PlayerStats > callback);
    }
}
