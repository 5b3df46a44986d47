using UnityEngine;

/// <summary>
/// Switch that toggles linked doors and lights; a secondary activator forwards its input to the
/// primary one and mirrors its state.
/// </summary>
[System.Serializable]
public class FX_Activator : MonoBehaviour {

	// --------------------------------
	// 	ACTIVATOR SETTING
	// --------------------------------
	public bool UseMultiAct = false;
	public GameObject Activator1;
	public GameObject Activator2;
	public Color ActiveColor, InACtiveColor;
	public lookState LookState;
	public actSet ActSet;
	public actStyle ActStyle;
	public handleAct HandleAct;
	public Texture2D ActiveText, InActiveText; 

	/// <summary>
	/// Activator1C is filled by the primary during its SetupActivators, so a secondary relies on
	/// that having run.
	/// </summary>
	FX_Activator Activator1C, Activator2C;
	bool RunOnce = false;

	// --------------------------------
	// 	DOOR SETTINGS
	// --------------------------------
	// Door Ctrl
	public bool DoorController = false;	// Enable this to controll a door
	public bool LightController = false;	// Enable this to controll a light
	public GameObject[] DoorObject  = new GameObject[0];	// Add the door of your choose
	public UnityScript.Lang.Array DoorComp = new UnityScript.Lang.Array ();		// Door components of the chosen doors
	
	public Light[] LightObject = new Light[0];	// Add the light of your choose

	bool IsActivated = false;
	// Timer
	public float ResetTimer = 1f;							// Timer Count down
	float timer = 0;									// Timer Count Down
	
	// --------------------------------
	// 	START
	// --------------------------------
	public virtual void  Awake (){
		transform.tag = "Activator"; // Set the initial selection tag.
		// Without multi activation this object always acts as the primary.
		if (UseMultiAct)
			SetupActivators();
		else
			ActSet = actSet.Primary;
			
		// Only the primary collects door components; secondaries have DoorController cleared by
		// the primary.
		if (ActSet == actSet.Primary && DoorController)
			SetupDoors();

		// Layer 2 is Unity's built-in Ignore Raycast layer, so passive activators are reached by
		// trigger entry rather than by raycasts.
		if (ActStyle == actStyle.Passive)
			gameObject.layer = 2;
	}
	
	// --------------------------------
	// 	INITIALISE ACTIVATORS
	// --------------------------------
	public virtual void  SetupActivators (){
		if (Activator2 != null){
			// Configures the partner as a secondary pointing back at this one, so only one switch
			// drives the doors and lights.
			Activator2C = (FX_Activator)Activator2.GetComponent(typeof(FX_Activator));
			
			Activator2C.Activator1C = (FX_Activator)GetComponent(typeof(FX_Activator));
			Activator2C.ActSet = actSet.Secondary;
			Activator2C.UseMultiAct = true;
			Activator2C.DoorController = false;
			Activator2C.LightController = false;
		}
	}
	
	public virtual void  SetupDoors (){
		// Add Door Components
		for (int d = 0; d < DoorObject.Length; d++){
			if (DoorObject[d] != null){
				if (DoorObject[d].GetComponent(typeof(FX_Door)) != null){
					FX_Door door = (FX_Door)DoorObject[d].GetComponent(typeof(FX_Door));
					DoorComp.Add(door);
					
					// Set Door Options.
					door.UsingActivator = true;
					// Doors under an activator stop opening or closing on their own and respond
					// only to this switch.
					door.AutoCloseDoor = false;
					door.AutoOpenDoor = false;
					door.Activator = gameObject;
				}
			}
		}
	}
	
	// --------------------------------
	// 	UPDATE
	// --------------------------------
	// Hendles all the events for the game maintenance.
	public virtual void  Update (){
		// Secondaries copy the primary's state each frame instead of keeping their own.
		if (ActSet == actSet.Primary && HandleAct == handleAct.Reset)
			ActivatorTimer();
		else if (ActSet == actSet.Secondary)
			IsActivated = Activator1C.IsActivated;
	}
	
	// --------------------------------
	// 	ACTIVATOR TIMER
	// --------------------------------
	// Handles the reset timer of the activator when the attached box collider is hit.
	public virtual void  ActivatorTimer (){

		if (IsActivated){
			timer += Time.deltaTime; // Create a count.
			
			// With Reset handling, an activated switch toggles back after ResetTimer seconds, e.g.
			// 1 second with the default.
			if (timer > ResetTimer){
				if (ActStyle == actStyle.Active)
					ToggleActive();
				else
					TogglePassive();

				timer = 0;// Reset timer.
			}
		}
		else
			timer = 0;// Reset timer.
	}
	
	// --------------------------------
	// 	TOGGLE ACTIVE
	// --------------------------------
	// Handles all the actions for initialising the activator event.
	public virtual void  ToggleActive (){

		if (ActSet == actSet.Primary && ActStyle == actStyle.Active){

			// Toggle the chosen boolean.
			if (HandleAct == handleAct.Disable && !IsActivated)
				IsActivated = !IsActivated;
			
			if (HandleAct != handleAct.Disable)
				IsActivated = !IsActivated;
			
			// Handle the multiple events from the activator.
			if (IsActivated && !RunOnce){
				// Call the appropriate events
				if (DoorController)
					DoorActivator();
				
				if (LightController)
					LightActivator();

				RunOnce = true;
				
				switch(LookState){
				case lookState.Change_Color:
					renderer.material.color = ActiveColor;
					break;
					
				case lookState.Change_Texture:
					renderer.material.mainTexture = ActiveText;
					break;
				}
				
			}else if (!IsActivated && RunOnce){
				// Call the appropriate events
				if (DoorController)
					DoorActivator();
				
				if (LightController)
					LightActivator();

				RunOnce = false;

				switch(LookState){
				case lookState.Change_Color:
					renderer.material.color = InACtiveColor;
					break;
					
				case lookState.Change_Texture:
					renderer.material.mainTexture = InActiveText;
					break;
				}
			}
		}
		else if (ActSet == actSet.Secondary)
			Activator1C.ToggleActive();
	}
	
	// --------------------------------
	// 	TOGGLE PASSIVE
	// --------------------------------
	// Handles all the actions for initialising the activator event.
	public virtual void  TogglePassive (){
		// Same logic as ToggleActive, but without the Active style check, so trigger entry can
		// drive it.
		if (ActSet == actSet.Primary){
			// Toggle the chosen boolean.
			if (HandleAct == handleAct.Disable && !IsActivated)
				IsActivated = !IsActivated;
			
			if (HandleAct != handleAct.Disable)
				IsActivated = !IsActivated;
			
			// Handle the multiple events from the activator.
			if (IsActivated && !RunOnce){
				// Call the appropriate events
				if (DoorController)
					DoorActivator();
				
				if (LightController)
					LightActivator();
				
				RunOnce = true;
				
				switch(LookState){
				case lookState.Change_Color:
					renderer.material.color = ActiveColor;
					break;
					
				case lookState.Change_Texture:
					renderer.material.mainTexture = ActiveText;
					break;
				}
				
			}else if (!IsActivated && RunOnce){
				// Call the appropriate events
				if (DoorController)
					DoorActivator();
				
				if (LightController)
					LightActivator();
				
				RunOnce = false;
				
				switch(LookState){
				case lookState.Change_Color:
					renderer.material.color = InACtiveColor;
					break;
					
				case lookState.Change_Texture:
					renderer.material.mainTexture = InActiveText;
					break;
				}
			}
		}
		else if (ActSet == actSet.Secondary)
			Activator1C.TogglePassive();
	}
	
	// --------------------------------
	// 	DOOR ACTIVATOR
	// --------------------------------
	public virtual void  DoorActivator (){
		// Trigger every connected door.
		for (int g = 0; g < DoorComp.Count; g++)
			((FX_Door)DoorComp[g]).DoorManagerAct();
	}
	
	// --------------------------------
	// 	LIGHT ACTIVATOR
	// --------------------------------
	public virtual void  LightActivator (){
		// Set the light object.
		for (int l = 0; l < LightObject.Length; l++)
			LightObject[l].enabled = !LightObject[l].enabled;
	}
	
	// --------------------------------
	// 	PASSIVE LOOK -- USER INTEGRATION
	// --------------------------------
	// Hendles all the events when the player has entered the activator zone.
	public virtual void  OnTriggerEnter ( Collider other  ){
		if (ActStyle == actStyle.Passive && other.tag == "Player")
			TogglePassive();
	}
	
	// ------------------------------------------------
	// 	MAIN
	// ------------------------------------------------	
	public virtual void  Main (){}
}
