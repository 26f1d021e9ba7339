/*
 * Declares PGS as a subclass of _PGS that adds no members.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class PGS : _PGS
{
}
