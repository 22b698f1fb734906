namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Identifies a time span that is associated with a leaderboard. This can be
    /// a <see cref="LeaderboardTimeSpan.Daily"/>,
    /// <see cref="LeaderboardTimeSpan.Weekly"/>, or similar.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// A time span representing this day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// A time span representing this week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// A time span representing all time, over all existing days and
        /// weeks.
        /// </summary>
        AllTime = 3,
    }
}
