namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Delegate for an invitation received from another player.
    /// </summary>
    /// <param name="invitation">A reference to the invitation that was
    /// received.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c> should auto
    /// accept the invitation.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
