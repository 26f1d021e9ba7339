/*
 * A concrete MonoBehaviour type for the abstract settings base, adding no members.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine.Common;
using IxlaVel.Gaming.Engine.Leaderboard;

public class GameCenterSettings : _GameCenterSettings {

 
}
