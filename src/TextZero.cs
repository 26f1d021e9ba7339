/*
 * Marks the dial's slider ring; the wheel records here which way the ring last turned.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class TextZero : MonoBehaviour
{
	public RotaionDirection RotationMode;
}
