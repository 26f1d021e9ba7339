#if UNITY_IOS || UNITY_ANDROID
using GooglePlayGames.BasicApi.Multiplayer;

#pragma warning disable 1591

namespace GooglePlayGames.BasicApi.Multiplayer {
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
#endif
