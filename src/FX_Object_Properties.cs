/*
 * Holds per-object settings and removes the object when its hit points run out. Awake tags the
 * object Interactive when that flag is set. While IsDestructible is on, Update checks Condition
 * every frame. At zero or below it optionally spawns DestroyEffect at the object's pose, then
 * either destroys the object, or swaps in ReplaceObject, destroys it and increments
 * TeleportCreate.DestroyEnemy.
 */
using UnityEngine;

[System.Serializable]
public class FX_Object_Properties : MonoBehaviour {

	Transform ThisTransform;
	
	// --------------------------------
	// 	OBJECT SETTINS
	// ------------------------------------
	public string Name;
	/// <summary>
	/// Hit points; the object is destroyed once this is 0 or below, so a destructible object left
	/// at the default 0 goes on its first frame.
	/// </summary>
	public int Condition = 0;
	public materialType MaterialType;

	// --------------------------------
	// 	INTERACTIVE SETTINGS
	// ------------------------------------
	public bool IsInteractive = false;
	public interactiveType InteractiveType;
	
	// ----------------------------------
	// 	DESTRUCT SETTINGS
	// ----------------------------------
	public bool IsDestructible = false;
	public bool UseDestroyEffect = false;
	public DestroyEvent OnDestroy;
	public GameObject DestroyEffect;
	public GameObject ReplaceObject;
	
	// --------------------------------
	// 	START
	// --------------------------------
	public virtual void  Awake (){
		ThisTransform = transform;
		if (IsInteractive)
			ThisTransform.tag = "Interactive";
	}
	
	// --------------------------------
	// 	UPDATE
	// --------------------------------
	// Hendles all the events for the game maintenance.
	public virtual void  Update (){
		if (IsDestructible){
			Destructiable();
		}
	}
	
	// --------------------------------
	// 	DESTRUCTIABLE
	// --------------------------------
	// Handles the loss of objects hit point for destroying an object.
	public virtual void  Destructiable (){
		if (Condition <= 0){
			if (UseDestroyEffect)
				Instantiate (DestroyEffect, ThisTransform.position, ThisTransform.rotation);

			switch (OnDestroy){
			case DestroyEvent.Remove:
				Destroy (gameObject);
				break;
				
			case DestroyEvent.Replace:
				Instantiate (ReplaceObject, ThisTransform.position, ThisTransform.rotation);
				// Destroy takes effect at the end of the frame, so the counter below still runs.
				Destroy (gameObject);
				
				TeleportCreate.DestroyEnemy++;
				break;
			}
		}
	}
	
	// --------------------------------
	// 	INTERACTIVE
	// --------------------------------
	public virtual void  Interactive (){
		print ("Interact");
		// Set the action when the object is idenfied as being interactive.
		switch (InteractiveType){
		case interactiveType.Inventory_Item:
			break;
			
		case interactiveType.NPC:
			break;
		
		case interactiveType.User_Interface:
			break;
		}
	}

	// ------------------------------------------------
	// 	MAIN
	// ------------------------------------------------	
	public virtual void  Main (){}
}
