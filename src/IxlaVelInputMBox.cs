using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Concrete subclass adding nothing; all behaviour comes from IxlaVelInputMBoxBase.
/// </summary>
public class IxlaVelInputMBox: IxlaVelInputMBoxBase
{
}
