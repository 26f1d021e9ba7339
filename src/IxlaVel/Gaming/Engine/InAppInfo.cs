/*
 * A serializable ad flag. SetDefaults turns ads on, and the constructor sets nothing.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    [System.Serializable]
    public class InAppInfo
    {
        public bool IsShowAds;

        public InAppInfo() { }

        public void SetDefaults()
        {
            IsShowAds = true;
        }
    }

}
