/*
 * A concrete component over the abstract in-app settings base, with nothing added.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine.Common;

public class InAppsSettings : _InAppsSettings {

}
