using UnityEngine;

[System.Serializable]
public class FX_Teleporter : MonoBehaviour {

	public Transform destination;

	// -----------------------------------
	// 	TELE PORT
	// -----------------------------------
	public virtual void  OnTriggerStay ( Collider other  ){
		// The key is read as held, since a press seen only on a frame without a physics step
		// would be missed here.
		if (Input.GetKey(KeyCode.F))
			other.transform.position = destination.position;
	}
	
	// ------------------------------------------------
	// 	MAIN
	// ------------------------------------------------	
	public virtual void  Main (){}
}
