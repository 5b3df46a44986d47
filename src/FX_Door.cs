/*
 * Moves a door between its closed and open poses, either by playing animation clips or by stepping
 * its local rotation or position each frame. Requests arrive through DoorManagerUser, through
 * DoorManagerAct from an FX_Activator, or from the auto-close timer. For script control the first
 * call starts the motion and sets DoorActive, and Update then keeps calling DoorCtrlScript until
 * the target is reached. A locked door plays the locked sound instead of moving.
 */
using UnityEngine;

[System.Serializable]
public class FX_Door : MonoBehaviour {

	// --------------------------------
	// 	SPECIFICATIONS
	// --------------------------------

	Transform ThisTransform;
	/// <summary>
	/// FX_Activator.SetupDoors sets this; while it is true DoorManagerUser ignores requests, and
	/// the close timer goes through DoorManagerAct instead.
	/// </summary>
	internal bool UsingActivator = false;
	public GameObject Activator;

	public doorControl DoorControl;
	public doorType DoorType;

	// Door Variables
	public bool IsLocked = false;
	public bool IsDisabled = false;
	public bool IsOpen = false;
	public bool KeepOpen = false;
	public bool AutoOpenDoor = false;
	public bool AutoCloseDoor = false;	// Auto close the door if inactive for CloseTimer seconds

	/// <summary>
	/// Seconds the door must stay open before the auto-close timer toggles it; it is only checked
	/// while AutoCloseDoor is true.
	/// </summary>
	public float CloseTimer = 5f;
	private float doorTimer = 0;
	/// <summary>
	/// True while a scripted move is in progress; Update keeps calling DoorCtrlScript until this is
	/// cleared, and it stops the open and close sounds from repeating every frame.
	/// </summary>
	bool DoorActive;

	/// <summary>
	/// Closed position, captured in SetupDoor, that sliding doors return to.
	/// </summary>
	Vector3 DoorStartPos;

	// Script Settings
	public float OpenSpeed;
	/// <summary>
	/// Target yaw in degrees for a hinge, or the absolute local x or y a sliding door moves to, not
	/// an offset from its start.
	/// </summary>
	public float OpenAmount;

	// Sound Settings
	public AudioClip SoundDoorOpen;
	public AudioClip SoundDoorClose;
	public AudioClip SoundDoorLocked;

	// --------------------------------
	// 	START
	// --------------------------------
	public virtual void  Awake (){
		ThisTransform = transform;

		// Set the initial selection tag.
		ThisTransform.tag = "Door";
		
		SetupDoor();
	}
	
	// --------------------------------
	// 	SETUP DOORS
	// --------------------------------
	public virtual void  SetupDoor (){
		DoorStartPos = ThisTransform.localPosition;

		// localEulerAngles reports yaw in 0 to 360, so a negative hinge target is shifted into
		// that range for the comparisons in DoorCtrlScript, e.g. -90 becomes 270.
		if (DoorType == doorType.Hinge)
			if (OpenAmount < 0)
				OpenAmount = (360 + OpenAmount);
		
		// A door that starts open never auto-opens or auto-closes; under script control it is
		// snapped straight to its open pose, while animation control leaves the transform as it
		// is.
		if (IsOpen == true){
			// If door is open as default..
			AutoCloseDoor = false;
			AutoOpenDoor = false;
			
			switch(DoorControl){
			case doorControl.Animation_File:
				break;
				
			case doorControl.Script:
				switch(DoorType){
				case doorType.Hinge:
					Vector3 openAngles = ThisTransform.localEulerAngles;
					openAngles.y = OpenAmount;
					ThisTransform.localEulerAngles = openAngles;
					break;
					
				case doorType.Slide_Horizontal:
					Vector3 openPositionX = ThisTransform.localPosition;
					openPositionX.x = OpenAmount;
					ThisTransform.localPosition = openPositionX;
					break;
					
				case doorType.Slide_Vertical:
					Vector3 openPositionY = ThisTransform.localPosition;
					openPositionY.y = OpenAmount;
					ThisTransform.localPosition = openPositionY;
					break;
				}
			break;
			}
		}
	}
	
	// --------------------------------
	// 	UPDATE
	// --------------------------------
	public virtual void  Update (){
		if (AutoCloseDoor)
			DoorTimer();

		if (DoorActive)
			DoorCtrlScript();
	}
	
	// --------------------------------
	// 	DOOR TIMER
	// --------------------------------
	// Add a delay to the door action.
	public virtual void  DoorTimer (){
		// Set the correct behaviour of the door when in front of it.
		if (IsOpen)
			doorTimer += Time.deltaTime; // Create a count.
		else
			doorTimer = 0;// Reset timer.

		// With CloseTimer 5, the door is toggled once it has been open for more than 5 seconds;
		// scripted doors start counting only when IsOpen is set, which happens after they have
		// fully opened.
		if (doorTimer >CloseTimer){
			if (!UsingActivator)
				DoorManagerUser();
			else
				DoorManagerAct();

			doorTimer = 0;// Reset timer.
		}
	}
	
	// --------------------------------
	// 	DOOR MANAGER USER
	// --------------------------------
	// Receive an input from the user and prepare an input to the transform
	public virtual void  DoorManagerUser (){
		// Requests are dropped while an activator owns the door, or while it is locked or
		// disabled.
		if (!UsingActivator && !IsLocked && !IsDisabled){
			switch(DoorControl){
			case doorControl.Animation_File:
				DoorCtrlAnimation();
				break;

			case doorControl.Script:
				// Only the first step runs here; the DoorActive flag it sets lets Update finish
				// the move.
				DoorCtrlScript();
				break;
			}
		}
		
		if (IsLocked)
			AudioDoorLocked();
	}
	
	// --------------------------------
	// 	DOOR MANAGER ACTIVATOR
	// --------------------------------
	// Receive an input from an activator and prepare an input to the transform
	public virtual void  DoorManagerAct (){
		if (!IsLocked && !IsDisabled){
			switch(DoorControl){
			case doorControl.Animation_File:
				// With KeepOpen set, an activator can open the door but never close it, since
				// calls on an open door are ignored.
				if (!KeepOpen)
					DoorCtrlAnimation();
				else{
					if (!IsOpen)
						DoorCtrlAnimation();
				}

				break;
				
			case doorControl.Script:
				if (!KeepOpen)
					DoorCtrlScript();
				else{
					if (!IsOpen)
						DoorCtrlScript();
				}
				
				break;
			}
		}
		
		if (IsLocked)
			AudioDoorLocked();
	}

	// --------------------------------
	// 	DOOR ANIMATION LGHT
	// --------------------------------
	// Transform the object when using an animation file
	public virtual void  DoorCtrlAnimation (){
		// Door is Closed
		if (!IsOpen){
			AudioDoorOpen();
			IsOpen = true;

			// IsOpen flips before the clip plays, so the state changes at once rather than when
			// the animation ends.
			animation.Play("DoorOpen");
		}
		// Door is Open
		else{
			AudioDoorClose();
			IsOpen = false;

			animation.Play("DoorClose");
		}
	}
	
	// --------------------------------
	// 	DOOR CONTROL SCRIPT
	// --------------------------------
	// Transform the object when using the script
	public virtual void  DoorCtrlScript (){
		switch(DoorType){
		case doorType.Hinge:
			if (!IsOpen){
				// The sound plays only on the first step, because DoorActive is set to true just
				// after it.
				if (!DoorActive) AudioDoorOpen();
				
				if (ThisTransform.localEulerAngles.y != OpenAmount){
					DoorActive = true;
					Vector3 openAngles = ThisTransform.localEulerAngles;
					openAngles.y = Mathf.MoveTowardsAngle(ThisTransform.localEulerAngles.y, OpenAmount, OpenSpeed * Time.deltaTime);
					ThisTransform.localEulerAngles = openAngles;
					
					// Below 180 the yaw rises toward the target, so reaching or passing it ends
					// the move and snaps to OpenAmount exactly; above 180, MoveTowardsAngle turns
					// the short way down from 360, so the test is reversed.
					if (OpenAmount < 180)
						if (ThisTransform.localEulerAngles.y >= OpenAmount){
							IsOpen = true;
							DoorActive = false;
							openAngles = ThisTransform.localEulerAngles;
							openAngles.y = OpenAmount;
							ThisTransform.localEulerAngles = openAngles;
						}

					if (OpenAmount > 180)
						if (ThisTransform.localEulerAngles.y <= OpenAmount){
							IsOpen = true;
							DoorActive = false;
							openAngles = ThisTransform.localEulerAngles;
							openAngles.y = OpenAmount;
							ThisTransform.localEulerAngles = openAngles;
						}
				}
			}else{
				if (!DoorActive) AudioDoorClose();
				Vector3 closeAngles;
				if (ThisTransform.localEulerAngles.y != 0){
					DoorActive = true;
					closeAngles = ThisTransform.localEulerAngles;
					closeAngles.y = Mathf.MoveTowardsAngle(ThisTransform.localEulerAngles.y, 0, OpenSpeed * Time.deltaTime);
					ThisTransform.localEulerAngles = closeAngles;
				}

				// Closing ends within 2 degrees of 0 for targets under 180, or at 358 and above
				// for targets over 180, where the yaw climbs back toward 360; the yaw is then
				// snapped to 0.
				if (OpenAmount < 180)
					if (ThisTransform.localEulerAngles.y <= 2){
						IsOpen = false;
						DoorActive = false;
						closeAngles = ThisTransform.localEulerAngles;
						closeAngles.y = 0;
						ThisTransform.localEulerAngles = closeAngles;
					}

				if (OpenAmount > 180)
					if (ThisTransform.localEulerAngles.y >= 358){
						IsOpen = false;
						DoorActive = false;
						closeAngles = ThisTransform.localEulerAngles;
						closeAngles.y = 0;
						ThisTransform.localEulerAngles = closeAngles;
					}
			} 
			break;
			
		case doorType.Slide_Horizontal:
			if (!IsOpen){
				if (!DoorActive) AudioDoorOpen();
				
				// The door slides at OpenSpeed units per second; MoveTowards never overshoots, so
				// the exact-equality test is eventually met and ends the move.
				if (ThisTransform.localPosition.x != OpenAmount){
					DoorActive = true;
					Vector3 openPosition = ThisTransform.localPosition;
					openPosition.x = Mathf.MoveTowards(ThisTransform.localPosition.x, OpenAmount, OpenSpeed * Time.deltaTime);
					ThisTransform.localPosition = openPosition;
				}else{
					IsOpen = true;
					DoorActive = false;
				}
			}else{
				if (!DoorActive) AudioDoorClose();
				
				// Closing returns to the position stored in SetupDoor rather than to zero.
				if (ThisTransform.localPosition.x != DoorStartPos.x){
					DoorActive = true;
					Vector3 closePosition = ThisTransform.localPosition;
					closePosition.x = Mathf.MoveTowards(ThisTransform.localPosition.x, DoorStartPos.x, OpenSpeed * Time.deltaTime);
					ThisTransform.localPosition = closePosition;
				}else{
					DoorActive = false;
					IsOpen = false;
				}
			}
			break;
			
		case doorType.Slide_Vertical:
			if (!IsOpen){
				if (!DoorActive) AudioDoorOpen();
				
				if (ThisTransform.localPosition.y != OpenAmount){
					DoorActive = true;
					Vector3 openPosition = ThisTransform.localPosition;
					openPosition.y = Mathf.MoveTowards(ThisTransform.localPosition.y, OpenAmount, OpenSpeed * Time.deltaTime);
					ThisTransform.localPosition = openPosition;
				}else{
					IsOpen = true;
					DoorActive = false;
				}
			}else{
				if (!DoorActive) AudioDoorClose();
				
				if (ThisTransform.localPosition.y != DoorStartPos.y){
					DoorActive = true;
					Vector3 closePosition = ThisTransform.localPosition;
					closePosition.y = Mathf.MoveTowards(ThisTransform.localPosition.y, DoorStartPos.y, OpenSpeed * Time.deltaTime);
					ThisTransform.localPosition = closePosition;
				}else{
					DoorActive = false;
					IsOpen = false;
				}
			}
			break;
		}
	}
	
	// --------------------------------
	// 	AUDIO CONTROL
	// --------------------------------
	public virtual void  AudioDoorOpen (){
			// Each sound is skipped when its clip is unassigned; otherwise it plays once through
			// the object's AudioSource without cutting off other sounds.
			if (SoundDoorOpen != null)
			audio.PlayOneShot(SoundDoorOpen);
	}
	
	public virtual void  AudioDoorClose (){
			if (SoundDoorClose != null)
			audio.PlayOneShot(SoundDoorClose);
	}
	
	public virtual void  AudioDoorLocked (){
			if (SoundDoorLocked != null)
			audio.PlayOneShot(SoundDoorLocked);
	}
	
	// --------------------------------
	// 	CONECTED DOORS
	// --------------------------------
	// Logs that this door was opened from elsewhere.
	public virtual void  DoorMessage (){
		print ("This Door Opened Elese Where");
	}
	
	// --------------------------------
	// 	MAIN
	// --------------------------------
	public virtual void  Main (){}
}
