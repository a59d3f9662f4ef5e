// Stand-in for the Java-binding types of Google Play services that the game's vendored
// interfaces (src/Com/Google/Android/Gms/...) name in their signatures. Nothing calls them;
// they only need to exist.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public interface PendingResult<R>
	{
	}

	public interface GoogleApiClient
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
