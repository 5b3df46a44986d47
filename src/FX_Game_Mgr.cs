using UnityEngine;

[System.Serializable]
public class FX_Game_Mgr : MonoBehaviour {

	// ----------------------------------
	// 	LOCK MOUSE CURSOR
	// ------------------------------------
	public bool HideCursor = false;
	public bool LockCursor = false;
	
	// --------------------------------
	// 	UPDATE
	// --------------------------------
	// Handles all the events for the game maintenance.
	public virtual void  Update (){
		// Runs every frame, so the cursor settings are re-applied continuously and changes to the
		// two flags take effect on the next frame.
		LockMouseCursor();
	}

	// --------------------------------
	// 	LOCK MOUSE CURSOR
	// --------------------------------
	// Hide and lock the mouse cursor according to the settings.
	public virtual void  LockMouseCursor (){
		// Hide Cursor
		if (HideCursor)
			Screen.showCursor = false;
		else
			Screen.showCursor = true;
		
		// Lock Cursor
		if (LockCursor)
			Screen.lockCursor = true;
		 else
			Screen.lockCursor = false;
	}
	
	// --------------------------------
	// 	MAIN
	// --------------------------------
	public virtual void  Main (){}
}
