using Play;
using UnityEngine;
using Xunit;

/// <summary>The figure tap, the fader demo key, the rank-info view, the alert's buttons.</summary>
public class SmallBehaviourTests
{
	[Fact]
	public void FigureTapFaderKeyRankInfoToggleAndAlertButtons()
	{
		GameRun.StartAfterTutorial();

		// The title figure stands at (0, -2.5): 180 pixels up the 720-pixel screen, mid-width.
		Animator figure = Host.Find<FigureHero>().animator;
		GameRun.Run("click 640 600");
		Assert.Null(figure.CurrentState);
		GameRun.Run("click 640 180");
		Assert.StartsWith("cha_stand", figure.CurrentState);

		string output = GameRun.Run("key Alpha1");
		Assert.Contains("[fader] faded out", output);
		Assert.Contains("I'm faded out", output);
		Assert.Contains("[fader] faded in", output);

		GameRun.Run("call RecordTooltip ToggleRankInfoView");
		Assert.True(Host.Find<RecordTooltip>().rankInfoView.activeSelf);
		GameRun.Run("call RecordTooltip ToggleRankInfoView");
		Assert.False(Host.Find<RecordTooltip>().rankInfoView.activeSelf);

		// Leaving the unclaimed attendance diary asks first: cancel keeps it, ok closes it.
		GameRun.Run("call AttendancePanel BackAction");
		Assert.Contains("(open)", GameRun.Show());
		GameRun.Run("call AlertView cancelButtonClicked");
		string screen = GameRun.Show();
		Assert.Contains("(closed)", screen);
		Assert.Contains("[AttendancePanel]", screen);
		GameRun.Run("call AttendancePanel BackAction", "call AlertView okButtonClicked", "wait 1");
		Assert.DoesNotContain("[AttendancePanel]", GameRun.Show());
	}
}
