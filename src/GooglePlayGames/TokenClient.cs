namespace GooglePlayGames
{
  using System;

  /// <summary>
  /// Configure the request with the setters, then call FetchTokens and read the results through the
  /// getters.
  /// </summary>
  internal interface TokenClient
  {
    string GetEmail();

    string GetAuthCode();

    string GetIdToken();

    void Signout();

    void SetRequestAuthCode(bool flag, bool forceRefresh);

    void SetRequestEmail(bool flag);

    void SetRequestIdToken(bool flag);

    void SetWebClientId(string webClientId);

    void SetAccountName(string accountName);

    void AddOauthScopes(string[] scopes);

    void SetHidePopups(bool flag);

    bool NeedsToRun();

    /// <summary>
    /// Fetches the tokens.  The callback is called once, when the fetch has completed.
    /// When the callback is called, the Post Conditions must be met.
    /// </summary>
    /// <param name="callback">Callback. Dose not accept null.</param>
    void FetchTokens(System.Action callback);
  }
}
