using UnityEngine;
using GooglePlayGames;
using Marathon;

/// <summary>
/// Sign-in, leaderboard, achievements and cloud save through Google Play Games.
/// </summary>
public class GooglePlayServiceController : Singleton<GooglePlayServiceController>
{
	public bool IsAuthenticate
	{
		get { return Social.localUser.authenticated; }
	}

	/// <summary>
	/// Signs in, then loads the rank; when already signed in, loads the rank at once.
	/// </summary>
	public void Authenticate()
	{
		if (IsAuthenticate)
		{
			RefreshRank();
			return;
		}

		PlayGamesPlatform.Instance.Authenticate((bool success) => {
			if (!success)
				return;

			PlayGameIconPanel iconPanel = Object.FindObjectOfType<PlayGameIconPanel>();
			if (iconPanel)
			{
				iconPanel.SetRankIconOn(true);
				iconPanel.SetAchivementIconOn(true);
			}
			RefreshRank();
		});
	}

	public void ShowLeaderboard()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(MarathonGPGConstants.leaderboard_top_player);
	}

	public void ShowAchivement()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	public void AchivementReportProgress(string achievementId)
	{
		PlayGamesPlatform.Instance.ReportProgress(achievementId, 100.0, null);
	}

	/// <summary>
	/// Reports a round's score to the leaderboard; the rank and its change load at the next sign-in
	/// check (the leaderboard or achievements icon).
	/// </summary>
	public void ReportScore(int score)
	{
		PlayGamesPlatform.Instance.ReportScore(score, MarathonGPGConstants.leaderboard_top_player, null);
	}

	/// <summary>
	/// Loads the player's rank, keeps it, and hands the change since the kept rank (negative is a
	/// climb) to the record tooltip.
	/// </summary>
	void RefreshRank()
	{
		PlayGamesPlatform.Instance.LoadScores(MarathonGPGConstants.leaderboard_top_player, (int rank) => {
			if (rank == 0)
				return;

			int oldRank = Singleton<GameProperty>.Instance.GetLocalGameRank();
			Singleton<GameProperty>.Instance.SetLocalGameRank(rank);
			Singleton<RuntimeGameObject>.Instance.uiController.recordTooltip.SetRankDiff(oldRank > 0 ? rank - oldRank : 0);
		});
	}

	public void SaveGameData(byte[] data)
	{
		PlayGamesPlatform.Instance.SaveGame(data);
	}

	/// <summary>
	/// Reads the cloud save and applies it through GameCenter.LoadGame; without sign-in the player
	/// is asked to log in.
	/// </summary>
	public void LoadGameData()
	{
		if (!IsAuthenticate)
		{
			Singleton<AlertViewController>.Instance.Show(Util.LocalizedText("confirm_need_login_gpg"), null);
			return;
		}

		byte[] data = PlayGamesPlatform.Instance.LoadGame();
		if (data != null)
			Singleton<GameCenter>.Instance.LoadGame(data);
	}

	public void ShowSelectUI()
	{
		PlayGamesPlatform.Instance.ShowSelectSavedGameUI();
	}
}
