namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using System;

    internal delegate void ReportProgress(string id, double progress,
        Action<bool> callback);

    // This interface exists to hide the methods that are only on the version of ClientImpl
    // that belongs to GPGS.
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Results come back through the callback with a status code, not as a return value.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        /// <summary>
        /// apiClient is a raw native pointer passed as is.
        /// </summary>
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
