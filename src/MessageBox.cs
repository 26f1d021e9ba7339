/*
 * A concrete component with no members; everything comes from MessageBoxBase.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class MessageBox : MessageBoxBase
{                      
}
