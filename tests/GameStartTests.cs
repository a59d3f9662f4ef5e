using Xunit;

/// <summary>Job 1: the start, through play's scene against the game-server stand-in.</summary>
public class GameStartTests
{
	[Fact]
	public void StartShowsMainPanelShopAndTopBarWithConfigFetched()
	{
		GameRun.StartAfterTutorial();
		string screen = GameRun.Show();
		Assert.Contains("[MainPanel]", screen);
		Assert.Contains("[ItemShopPanel]", screen);
		Assert.Contains("[TopOptionPanel]", screen);
		Assert.Contains("[AttendancePanel]", screen);
		Assert.True(Marathon.Singleton<GameConfigCenter>.Instance.didReceiveConfig);
	}
}
