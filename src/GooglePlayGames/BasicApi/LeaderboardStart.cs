namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Identifies where a leaderboard's scores will be centered when it is
    /// loaded. This can either in be centered at the first rank or centered at
    /// the player's rank.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// This indicates the leaderboard's scores will be centered by the
        /// rank of the device player after the scores are loaded.
        /// </summary>
        PlayerCentered = 2,

        /// <summary>
        /// This indicates the leaderboard's scores will be centered at the
        /// top of the scores after they are loaded.
        /// </summary>
        TopScores = 1,
    }
}
