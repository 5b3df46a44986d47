/*
 * Any collider entering this trigger loads the scene named Level005.
 */
using System;
using UnityEngine;

[Serializable]
public class TeleporttoL5 : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		Application.LoadLevel("Level005");
	}
}
