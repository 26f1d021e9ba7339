/*
 * Concrete button component; all of its behaviour comes from MessageButtonBase.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;

public class MessageButton :MessageButtonBase {
	
}
