// Stand-in for types of the Google Play Games plug-in that src/GooglePlayGames/IClientImpl.cs
// names (in signatures and using directives) but never uses. They only need to exist.
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
		Success = 0,
		SignInRequired = 4,
		NetworkError = 7,
		InternalError = 8,
		Canceled = 16
	}

	public class PlayerStats
	{
	}

	public struct PlayGamesClientConfiguration
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class MultiplayerPlaceholder
	{
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public class SavedGamePlaceholder
	{
	}
}

namespace GooglePlayGames.Native.Cwrapper
{
	public static class CommonStatusCodes
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class OurUtilsPlaceholder
	{
	}
}
