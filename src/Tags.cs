/// <summary>
/// Tag names. BIRD matches the tag BirdEmitter gives spawned birds; the others are the tags of the
/// aim, rage, failer and deactivator trigger zones in the game scene.
/// </summary>
public static class Tags
{
	public const string BIRD = "bird";
	public const string LEFT_AIM_ACTIVATOR = "left_aim_activator";
	public const string LEFT_AIM_DEACTIVATOR = "left_aim_deactivator";
	public const string LEFT_AIM_FAILER = "left_aim_failer";
	public const string LEFT_RAGE_ACTIVATOR = "left_rage_activator";
	public const string RIGHT_AIM_ACTIVATOR = "right_aim_activator";
	public const string RIGHT_AIM_DEACTIVATOR = "right_aim_deactivator";
	public const string RIGHT_AIM_FAILER = "right_aim_failer";
	public const string RIGHT_RAGE_ACTIVATOR = "right_rage_activator";
}
