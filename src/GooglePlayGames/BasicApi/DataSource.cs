namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// DataSource identifier for methods that read data either from the
    /// local cache or the network, or from the network only.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Indicates the data should be read from either the local cache
        /// or the network, preferring the local cache when available. A
        /// callback may be delivered twice when using this method: once
        /// when the local cache is loaded and a second time when fresh data
        /// is retrieved from the network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Indicates the data should be read from the network only. This
        /// method will return a status code indicating the caller is not
        /// connected to network if the game is offline.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}
