namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Specifies which collection of scores a leaderboard request should look
    /// at. This can be <see cref="LeaderboardCollection.Public"/>, p
    /// <see cref="LeaderboardCollection.Social"/>, or similar.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// A collection of all scores for specific a leaderboard.
        /// </summary>
        Public = 1,

        /// <summary>
        /// A collection composed only of scores from friends of the player who
        /// uploaded them for a specific leaderboard.
        /// </summary>
        Social = 2,
    }
}
