/*
 * Any collider entering this trigger loads the scene named Level004.
 */
using System;
using UnityEngine;

[Serializable]
public class TeleporttoL4 : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		Application.LoadLevel("Level004");
	}
}
