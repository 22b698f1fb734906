namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Gravity for popups on Android.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Values equal Android's Gravity constants; keep them so they pass through unchanged.
        /// </summary>
        TOP = 48, LEFT = 3, RIGHT = 5, BOTTOM = 80, CENTER_HORIZONTAL = 1
    }
}
