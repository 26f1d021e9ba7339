/*
 * An abstract MonoBehaviour base that has only a protected empty constructor, so only a derived
 * component can be used.
 */
using System.Xml.Serialization;
using System.Security.Policy;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using IxlaVel.Gaming.Engine.Config;
using IxlaVel.Gaming.Engine.Leaderboard;

namespace IxlaVel.Gaming.Engine.Common
{
    public abstract class _GameCenterSettings : MonoBehaviour
    {
        protected _GameCenterSettings()
        {
            
        }
    }
}
