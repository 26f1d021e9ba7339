/*
 * An abstract MonoBehaviour base with a protected empty constructor and no members.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine.Config;

namespace IxlaVel.Gaming.Engine.Common
{
    public abstract class _InAppsSettings : MonoBehaviour
    {
        protected _InAppsSettings() { }
    }
}
