/*
 * A concrete component with no members; everything comes from _MagnetEffect.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class MagnetEffect : _MagnetEffect
{
}
