namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Capture mode for video recording.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// An invalid video capture mode.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Saves the captured video to a file.
        /// </summary>
        File = 0,

        /// <summary>
        /// Streams the captured video to YouTube as it is recorded.
        /// </summary>
        Stream = 1,
    }
}
