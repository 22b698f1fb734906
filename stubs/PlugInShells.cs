// Empty shells for the types that only the Play Games plug-in files in src/ name; nothing calls them.
namespace GooglePlayGames { public interface TokenClient { } public class PlayerStats { } }
namespace GooglePlayGames.Native.PInvoke { public class PlatformConfiguration { } }
namespace GooglePlayGames.BasicApi { public enum CommonStatusCodes { } }
namespace GooglePlayGames.BasicApi.Multiplayer { public class Invitation { } }
namespace Com.Google.Android.Gms.Common.Api { public class Status { } public class PendingResult<R> { } public class GoogleApiClient { } }
namespace Com.Google.Android.Gms.Games.Stats { public class PlayerStats { } public class Stats_LoadPlayerStatsResultObject { } }
