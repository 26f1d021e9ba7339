/*
 * Declares ProfileSettings as a subclass of _ProfileSettings that adds no members.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;

public class ProfileSettings : _ProfileSettings
{
}
