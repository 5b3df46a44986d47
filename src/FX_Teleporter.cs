using UnityEngine;

[System.Serializable]
public class FX_Teleporter : MonoBehaviour {

	public Transform destination;

	// -----------------------------------
	// 	TELE PORT
	// -----------------------------------
	public virtual void  OnTriggerStay ( Collider other  ){
		// Only a key press on a frame where the collider is still inside the trigger moves it;
		// holding the key does nothing more.
		if (Input.GetKeyDown(KeyCode.F))
			other.transform.position = destination.position;
	}
	
	// ------------------------------------------------
	// 	MAIN
	// ------------------------------------------------	
	public virtual void  Main (){}
}
