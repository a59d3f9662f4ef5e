/*
 * Checks the first screen's panels, the banner log and the fetched config. It also checks that a
 * Korean device culture sets the language at start, and that a saved code replaces it after a
 * reload.
 */
using System.Globalization;
using Marathon;
using Xunit;

/// <summary>The start, through play's scene against the game-server stand-in.</summary>
public class GameStartTests
{
	[Fact]
	public void StartShowsMainPanelShopAndTopBarWithConfigFetched()
	{
		string output = GameRun.StartAfterTutorial();
		string screen = GameRun.Show();
		Assert.Contains("[MainPanel]", screen);
		Assert.Contains("[ItemShopPanel]", screen);
		Assert.Contains("[TopOptionPanel]", screen);
		Assert.Contains("[AttendancePanel]", screen);
		Assert.Contains("[ads] banner shown", output);
		Assert.True(Marathon.Singleton<GameConfigCenter>.Instance.didReceiveConfig);
	}

	[Fact]
	public void LanguageComesFromTheDeviceThenFromTheSavedCode()
	{
		CultureInfo device = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
		// The culture is restored in finally, so a failed start does not leave later tests on
		// Korean.
		try
		{
			GameRun.StartAfterTutorial();
		}
		finally
		{
			CultureInfo.CurrentUICulture = device;
		}
		Assert.Equal("ko", Singleton<GameProperty>.Instance.GetLanguageCode());
		Assert.Contains("recordText: 최고 점수 0", GameRun.Show());

		Singleton<GameProperty>.Instance.SetLanguageCode("en");
		Assert.Contains("recordText: Best score 0", GameRun.Run("call GameController ReloadLevel", "wait 1", "show"));
	}
}
