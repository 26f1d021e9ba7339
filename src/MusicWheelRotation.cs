/*
 * Empty concrete subclass that lets the abstract wheel base be attached as a component.
 */
using UnityEngine;

public class MusicWheelRotation : IxlaVel.Gaming.Engine.MusicWheelRotationBase
{
}
