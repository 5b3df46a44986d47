/*
 * Component with an empty per-frame update and an empty Main; it holds no state.
 */
using UnityEngine;

[System.Serializable]
public class FX_Light : MonoBehaviour {
	
	// --------------------------------
	// 	UPDATE
	// --------------------------------
	public virtual void  Update (){
	}
	

	// ------------------------------------------------
	// 	MAIN
	// ------------------------------------------------	
	public virtual void  Main (){}
}
