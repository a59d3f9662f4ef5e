/*
 * Holds the string identifiers for eleven achievements and one leaderboard in a single static
 * class, so callers use a named constant instead of repeating the raw id strings.
 */
using UnityEngine;

public static class MarathonGPGConstants
{
	public const string achievement_intermediate_hunter = "ACHIEVEMENT_ID_INTERMEDIATE_HUNTER";
	public const string achievement_incarnation_of_anger = "ACHIEVEMENT_ID_INCARNATION_OF_ANGER";
	/// <summary>
	/// This is the only leaderboard id; every other constant here is an achievement id.
	/// </summary>
	public const string leaderboard_top_player = "LEADERBOARD_ID_TOP_PLAYER";
	public const string achievement_hunting_starter = "ACHIEVEMENT_ID_HUNTING_STARTER";
	public const string achievement_i_am_angry = "ACHIEVEMENT_ID_I_AM_ANGRY";
	public const string achievement_a_master_of_hunting = "ACHIEVEMENT_ID_A_MASTER_OF_HUNTING";
	public const string achievement_what_is_this_bird = "ACHIEVEMENT_ID_WHAT_IS_THIS_BIRD";
	public const string achievement_i_am_fashionable = "ACHIEVEMENT_ID_I_AM_FASHIONABLE";
	public const string achievement_just_full_of_birds = "ACHIEVEMENT_ID_JUST_FULL_OF_BIRDS";
	/// <summary>
	/// The suffix in the field name does not appear in its value, so a search for either form has
	/// to check both.
	/// </summary>
	public const string achievement_i_am_so_fancy__deprecated = "ACHIEVEMENT_ID_I_AM_SO_FANCY";
	public const string achievement_elegantly = "ACHIEVEMENT_ID_ELEGANTLY";
	public const string achievement_bird_museum = "ACHIEVEMENT_ID_BIRD_MUSEUM";
}
