#if UNITY_IOS || UNITY_ANDROID


namespace GooglePlayGames.BasicApi {
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
#endif
