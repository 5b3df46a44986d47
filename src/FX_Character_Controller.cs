/*
 * Turns keyboard and mouse input into a pose, a directional motion state, an animation clip and a
 * CharacterController move, with gravity, slope sliding, jumping, ladder climbing and swimming
 * applied along the way. ControllerStyle, applied once in Awake, decides whether the camera rides
 * a first-person target, orbits behind the player with an occlusion-aware follow distance, or
 * stands apart for click-to-move and isometric mouse aiming. Ladder and water triggers write
 * LastPoseState, which SetPoseState copies into PoseState every Update before dispatching to a
 * per-pose method. Raycasts for objects tagged Activator, Door, Interactive or Item switch the
 * reticule or cursor and, on the interact input, act on the hit object. The Awake setup steps read
 * fields that earlier steps fill, so their order matters.
 */
using UnityEngine;

/// <summary>
/// Drives the player in one of four styles. Each frame, Update reads input and applies pose and
/// movement, and LateUpdate places the camera and handles interaction.
/// </summary>
[System.Serializable]
public class FX_Character_Controller : MonoBehaviour{
	public controllerStyle ControllerStyle;
	/// <summary>
	/// Reassigned from LastPoseState on every Update by SetPoseState, so a value written here from
	/// elsewhere lasts only until the next frame; write LastPoseState to change the pose.
	/// </summary>
	public poseState PoseState;
	public leanState LeanState;
	public reticuleOpt ReticuleOpt;
	/// <summary>
	/// Chosen each frame by the MotionState methods from the signs of the Vertical and Horizontal
	/// axes; it selects MoveSpeed and the animation clip.
	/// </summary>
	public motionState MotionState;
	/// <summary>
	/// Copied from the CharacterController at the start of each Update, before this frame's Move
	/// calls, so everything later in the frame sees the grounded state left by the previous moves.
	/// </summary>
	public bool IsGrounded;
	public Transform PlayerCameraT;
	public GameObject PlayerRenderer;
	public GameObject PlayerAnimator;
	CharacterController ThisController;
	Camera PlayerCameraC;
	Camera GUIWeaponCamera;
	Transform ThisTransform;
	Transform CameraTarget1P;
	Transform CameraTarget3P;
	Transform CameraCrouchPos;
	Transform CameraPronePos;
	Transform CameraTargetRef;
	Transform ClimbSurface;
	Transform MoveHelper;
	/// <summary>
	/// World position of the player camera; Setup records it once so SetupCamera can lay out the
	/// clip points, and LateUpdate refreshes it every frame for the raycasts.
	/// </summary>
	Vector3 PlayerCameraPos;
	Vector3 ThisTransformPos;
	Vector3 CameraTRPos;
	/// <summary>
	/// These three masks are bitwise complements, so the casts that use them test every layer
	/// except the bits set in each constant.
	/// </summary>
	LayerMask CLayerMask;
	LayerMask ILayerMask;
	LayerMask CheckStateLayer;
	/// <summary>
	/// Standing capsule height and centre y, recorded only for First_Person_Action in Setup;
	/// SetStateStand writes them back after crouch and prone have shrunk the capsule.
	/// </summary>
	float ControllerHeight;
	float ContorllerCenterY;
	/// <summary>
	/// Velocity shared by every movement path. Its y component carries vertical speed from one
	/// frame to the next: each path copies y into VerticalVelocity before rebuilding x and z from
	/// input.
	/// </summary>
	Vector3 MoveVector = Vector3.zero;
	Vector3 MoveTo;
	bool IsFalling;
	/// <summary>
	/// Seconds the right mouse button has been held; a release under 0.5 seconds counts as a click
	/// for MoveToPosition, and every release resets it.
	/// </summary>
	float ClickTimer;
	/// <summary>
	/// The pose that trigger callbacks, jumps and the SetState methods write; SetPoseState copies
	/// it into PoseState partway through each Update, so writes made after that point only take
	/// effect in the next Update.
	/// </summary>
	poseState LastPoseState;
	public bool DisplayInteractDebug;
	public bool ShowCameraDebug;
	float Vertical;
	float Horizontal;
	/// <summary>
	/// x and y scale the mouse axes in degrees per second for yaw and pitch; z scales the scroll
	/// wheel when it changes the follow distance in UpdateCameraFollowDistance.
	/// </summary>
	public Vector3 MouseSensitivity = new Vector3(100, 100, 5);
	/// <summary>
	/// Pitch limits in degrees: x is passed to ClampAngle as the maximum and y as the minimum, so
	/// the defaults allow 80 degrees up or down.
	/// </summary>
	public Vector2 CameraRotationLimit = new Vector2(80, -80);
	/// <summary>
	/// SmoothDamp times for yaw and pitch; larger values make ProcessedMouse trail further behind
	/// the accumulated input.
	/// </summary>
	public Vector2 MouseSmooth = new Vector2(0.08f, 0.08f);
	Vector2 MouseInput;
	Vector2 ProcessedMouse;
	Vector2 MSmoothV;
	public bool ClimbLookDir;
	public bool EnableJumping;
	public bool EnableSlide;
	public float WalkSpeed = 2f;
	public float WalkStrafeSpeed = 1.4f;
	public float WalkBackSpeed = 0.8f;
	public float RunSpeed = 5f;
	public float RunStrafeSpeed = 5f;
	public float RunBackSpeed = 2.5f;
	public float CrouchSpeed = 1.2f;
	public float ProneSpeed = 0.5f;
	public float SwimmingSpeed = 1;
	public float ClimbingSpeed = 1.5f;
	public float JumpForce = 6f;
	public float DiveSpeed = 2f;
	float MoveSpeed;
	public bool EnableGravity = true;
	public float Gravity = 21;
	public float TermVel = 20f;
	float VerticalVelocity;
	float SwimVelocity;
	/// <summary>
	/// Ground whose normal has a y below SlideThreshold counts as too steep; 0.66 corresponds to
	/// slopes steeper than about 48.7 degrees. ControllableSlide is the per-component size at or
	/// above which the slide replaces player input instead of adding to it.
	/// </summary>
	public float SlideThreshold = 0.66f;
	public float ControllableSlide = 0.5f;
	Vector3 SlideDirection = Vector3.zero;
	/// <summary>
	/// Added to the player's y before comparing with the water surface level, so upward swimming
	/// stops while the transform is still SurfaceOffset below the surface.
	/// </summary>
	public float SurfaceOffset = 0.5f;
	float WaterSurfaceL;
	bool WaterSurface;
	bool Swimming;
	public bool AllowZoom;
	public bool SmoothZoom;
	/// <summary>
	/// Field-of-view change rates in degrees per second for zooming in and out when SmoothZoom is
	/// on.
	/// </summary>
	public int SmoothIn = 80;
	public int SmoothOut = 110;
	/// <summary>
	/// Divisor applied to the default field of view while zooming: a 60 degree camera zooms to 60 /
	/// 1.25 = 48 degrees.
	/// </summary>
	public float ZoomAmount = 1.25f;
	public float ZoomSmooth = 0.25f;
	float DefaultFov;
	public bool AutoCursor;
	/// <summary>
	/// Both ranges are squared in Setup and compared with squared distances; with the defaults the
	/// reticule reacts within 10 units (100 squared) and interaction works within 3.5 units (12.25
	/// squared).
	/// </summary>
	public float StartInteract = 10;
	public float InteractionRange = 3.5f;
	public int IsoAngle = 45;
	float StartIntSqr;
	float InteractionSqr;
	float ClimbDistSqr;
	RaycastHit HitInfo;
	RaycastHit IsoHitInfo;
	string HitTag;
	float Distance;
	Vector3 AimPos;
	public bool IFF_ColorChange;
	public Color ReticuleColorF;
	public Color ReticuleColorE;
	public Color ReticuleColorD;
	public Color ReticuleColorDI;
	public Color ReticuleColorI;
	Texture2D CursorActive;
	GUITexture ReticuleActive;
	public Texture2D ReticuleDefault;
	public Texture2D ReticuleIntA;
	public Texture2D ReticuleIntD;
	public Texture2D ReticuleIntI;
	public Texture2D ReticuleIntN;
	public bool LockPrimaryDolly;
	/// <summary>
	/// x is the farthest and y the nearest third-person follow distance; the scroll wheel clamps
	/// DesiredFollowDistance between them.
	/// </summary>
	public Vector2 FollowDistanceLimit = new Vector2(5, 0.25f);
	public float FollowSmoothing = 0.2f;
	public float IsoDistance = 10;
	/// <summary>
	/// The follow-distance limits currently in force. UpdateController copies FollowDistanceLimit
	/// into it, except under the secondary offset, where x is set to SecondaryOffset.z.
	/// </summary>
	Vector2 RefDistanceLimit;
	float DesiredFollowDistance;
	float CurFollowDistance;
	float FollowVel;
	/// <summary>
	/// When true the scroll wheel no longer changes the follow distance; the secondary offset
	/// forces it on and returning to the primary offset restores LockPrimaryDolly.
	/// </summary>
	bool LockCameraDolly;
	public bool AllowSecOffsets;
	public bool EnableSecondaryOffset;
	public Vector3 PrimaryOffset = new Vector3(0, 0, 0);
	public Vector3 SecondaryOffset = new Vector3(0.83f, 0.5f, 1.61f);
	/// <summary>
	/// Degrees subtracted from the orbit pitch and yaw when the third-person camera's rotation is
	/// set, so the default 13 tilts the view 13 degrees upward from the line pointing at the
	/// target.
	/// </summary>
	public Vector2 PrimaryRotOffset = new Vector2(13, 0);
	public Vector2 SecondaryRotOffset = new Vector2(0, 0);
	Vector2 RotOffset;
	Vector3 Offset;
	bool SetupSecOffsets;
	/// <summary>
	/// When CurFollowDistance drops below this, UpdateCameraFollowDistance disables the player's
	/// renderer; it is enabled again once the camera is back beyond it.
	/// </summary>
	public float FadeDistance = 0.7f;
	/// <summary>
	/// Filled by CheckCameraSafePoints: NearDistance is the closest hit between camera target and
	/// camera, or -1 for none; MaxDistance is the shortest clear distance behind the camera, left
	/// equal to RefDistanceLimit.x when nothing is hit.
	/// </summary>
	float NearDistance;
	float MaxDistance;
	bool IsOccluded;
	/// <summary>
	/// Distance added to DesiredFollowDistance per frame while the camera steps back out after an
	/// occlusion.
	/// </summary>
	float OcclusionStepOut = 0.1f;
	/// <summary>
	/// Follow distance to return to once an obstruction clears; UpdateController also uses it to
	/// hold the primary distance while the secondary offset is active.
	/// </summary>
	float PreOccludedDistance;
	/// <summary>
	/// Children of the player camera at the near-plane corners, created in SetupCamera only for
	/// styles other than First_Person_Action; the occlusion linecasts start from them.
	/// </summary>
	Transform CameraClipUL;
	Transform CameraClipUR;
	Transform CameraClipLL;
	Transform CameraClipLR;
	public Transform ActiveWeapon;
	public bool EnableWeaponShake = true;
	public bool ParentWeapon;
	public Vector2 Shake;
	FX_Weapon_Linecast AWComp;
	/// <summary>
	/// Weapon's local position at setup, taken after any reparenting; WeaponSway oscillates x and y
	/// around it.
	/// </summary>
	Vector3 AWStartPos;
	public bool EnableSway;
	/// <summary>
	/// Sway and head-bob vectors share one layout: x and y are amplitudes in local units and z is
	/// the angular frequency in radians per second.
	/// </summary>
	public Vector3 SwayIdle = new Vector3(0.005f, 0.005f, 0.8f);
	public Vector3 SwayWalk = new Vector3(0.015f, 0.015f, 5);
	public Vector3 SwayRun = new Vector3(0.02f, 0.02f, 7);
	public Vector3 SwayCrouch = new Vector3(0.01f, 0.01f, 4.3f);
	public Vector3 SwayProne = new Vector3(0.03f, 0.005f, 2);
	public Vector3 SwayClimb = new Vector3(0.03f, 0.005f, 2);
	public Vector3 SwaySwim = new Vector3(0.03f, 0.005f, 2);
	Vector3 SwayAmount;
	/// <summary>
	/// True while the RPG controller is walking to an object it will act on when it arrives;
	/// MoveToInteract sets it on its first call and clears it once in range.
	/// </summary>
	public bool SetGoMove;
	bool GoMove;
	bool MoveInteract;
	Transform HitObject;
	Vector3 GoToPos;
	public bool EnableFatigueB = true;
	public bool IsFatigued;
	public bool EnableHeadBob;
	/// <summary>
	/// BobSIdleN is the idle bob when not fatigued and BobSIdleF when IsFatigued, but only while
	/// EnableFatigueB is also on; otherwise idle has no bob.
	/// </summary>
	public Vector3 BobSIdleN = new Vector3(0.002f, 0.008f, 0.8f);
	public Vector3 BobSIdleF = new Vector3(0.005f, 0.01f, 2);
	public Vector3 BobWalkA = new Vector3(0.015f, 0.015f, 5);
	public Vector3 BobRunA = new Vector3(0.15f, 0.075f, 8);
	public Vector3 BobCrouchA = new Vector3(0.015f, 0.015f, 5);
	public Vector3 BobProneA = new Vector3(0.015f, 0.015f, 5);
	public Vector3 BobClimbA = new Vector3(0.06f, 0.06f, 4);
	public Vector3 BobSwimA = new Vector3(0.4f, 0.05f, 3);
	public Vector3 BobSwimI = new Vector3(0.2f, 0.05f, 0.5f);
	Vector3 bobAmount;
	Vector2 HeadBobPos;
	public bool HoldToCrouch;
	public bool EnableProne;
	public bool EnableLean;
	public float LeanAmount = 0.5f;
	public float LeanSpead = 4;
	public float LeanAngle = 3.5f;
	public float LeanAngleSpeed = 22;
	float LeanDir;
	/// <summary>
	/// Vertical offset of the camera from its current pose target after a pose change; Transition
	/// eases it to zero and Shake_Lean_HeadBob adds it to the camera's local y.
	/// </summary>
	float TransPos;
	bool StartTrans;
	RaycastHit StateHit;
	float StateDist;
	float footTime;
	float SoundSpeed;
	public float SoundWalkFreq = 1.25f;
	public float SoundRunFreq = 0.6f;
	public float SoundCrouFreq = 1.25f;
	public float SoundProFreq = 1.8f;
	public float SoundLaddFreq = 1.25f;
	public float SoundSwimFreq = 1.25f;
	AudioClip FootSound;
	public AudioClip[] FSGround = new AudioClip[0];
	public AudioClip[] FSMetal = new AudioClip[0];
	public AudioClip[] FSWood = new AudioClip[0];
	public AudioClip[] FSConcrete = new AudioClip[0];
	public AudioClip[] FSGravel = new AudioClip[0];
	public AudioClip[] FSGlass = new AudioClip[0];
	public AudioClip[] FSEnergy = new AudioClip[0];
	public AudioClip[] FSLadder = new AudioClip[0];
	public AudioClip[] FSSwimS = new AudioClip[0];
	public AudioClip[] FSSwimU = new AudioClip[0];
	public AudioClip[] FSWater = new AudioClip[0];
	public AudioClip[] FSJumping = new AudioClip[0];
	public AnimationClip Stand_I;
	public AnimationClip Walk_F;
	public AnimationClip Walk_FL;
	public AnimationClip Walk_FR;
	public AnimationClip Walk_R;
	public AnimationClip Walk_L;
	public AnimationClip Walk_B;
	public AnimationClip Walk_BL;
	public AnimationClip Walk_BR;
	public AnimationClip Run_F;
	public AnimationClip Run_FL;
	public AnimationClip Run_FR;
	public AnimationClip Run_R;
	public AnimationClip Run_L;
	public AnimationClip Run_B;
	public AnimationClip Run_BL;
	public AnimationClip Run_BR;
	public AnimationClip Crouch_I;
	public AnimationClip Crouch_F;
	public AnimationClip Crouch_FL;
	public AnimationClip Crouch_FR;
	public AnimationClip Crouch_R;
	public AnimationClip Crouch_L;
	public AnimationClip Crouch_B;
	public AnimationClip Crouch_BL;
	public AnimationClip Crouch_BR;
	public AnimationClip Prone_I;
	public AnimationClip Prone_F;
	public AnimationClip Prone_FL;
	public AnimationClip Prone_FR;
	public AnimationClip Prone_R;
	public AnimationClip Prone_L;
	public AnimationClip Prone_B;
	public AnimationClip Prone_BL;
	public AnimationClip Prone_BR;
	public AnimationClip Climb_I;
	public AnimationClip Climb_U;
	public AnimationClip Climb_D;
	public AnimationClip Climb_L;
	public AnimationClip Climb_R;
	public AnimationClip Swim_I;
	public AnimationClip Swim_F;
	public AnimationClip Swim_FL;
	public AnimationClip Swim_FR;
	public AnimationClip Swim_L;
	public AnimationClip Swim_R;
	public AnimationClip Swim_B;
	public AnimationClip Swim_BL;
	public AnimationClip Swim_BR;
	public AnimationClip Jump_Up;
	public AnimationClip Land;
	public AnimationClip Fall;
	public AnimationClip Sit;
	public AnimationClip Lay;
	public AnimationClip Dead;
	
	void Awake(){
		// Setup must run first: SetupCamera lays out clip points from the PlayerCameraPos it
		// records, and SetupReticule parents under the _HUD Assets object it creates.
		// UpdateController runs once here, after SetupCamera has made the weapon camera that
		// CameraZoom updates and SetupWeapon has fetched the shake component, so rotation and
		// camera offsets are in place before the first frame.
		Setup();
		SetupWeapon();
		SetupCamera();
		SetupAnimations();
		UpdateController();
		SetupReticule();
	}
	
	void Setup(){
		// Created as a root object and not stored; SetupReticule finds it again by its absolute
		// path.
		new GameObject("_HUD Assets");
		ThisController = (CharacterController)GetComponent(typeof(CharacterController));
		// This AudioSource is the one the audio property returns for the jump and footstep sounds.
		gameObject.AddComponent(typeof(AudioSource));
		ThisTransform = transform;
		StartIntSqr = StartInteract * StartInteract;
		InteractionSqr = InteractionRange * InteractionRange;
		LockCameraDolly = LockPrimaryDolly;
		// These children must exist under the player at exactly these paths; Find returns null
		// otherwise, and the pose and camera code uses the results without checking.
		CameraTarget1P = ThisTransform.Find("Camera Targets/Camera Target 1P");
		CameraTarget3P = ThisTransform.Find("Camera Targets/Camera Target 3P");
		CameraCrouchPos = ThisTransform.Find("Camera Targets/Camera Crouch Pos");
		CameraPronePos = ThisTransform.Find("Camera Targets/Camera Prone Pos");
		LastPoseState = poseState.Standing;
		CLayerMask = ~33556;
		ILayerMask = ~34836;
		CheckStateLayer = ~32784;
		PlayerCameraPos = PlayerCameraT.position;
		ThisTransformPos = ThisTransform.position;
		// Each style fixes its camera parenting and overrides inspector options that do not apply
		// to it; these overrides win over whatever the inspector holds.
		switch(ControllerStyle){
			case controllerStyle.First_Person_Action:
			// In first person the camera sits at the 1P target with no offset; Shake_Lean_HeadBob
			// then rewrites its local position every frame.
			PlayerCameraT.parent = CameraTarget1P;
			CameraTargetRef = CameraTarget1P;
			PlayerCameraT.localPosition = Vector3.zero;
			ControllerHeight = ThisController.height;
			ContorllerCenterY = ThisController.center.y;
			if(AutoCursor){
				((FX_Game_Mgr)GetComponent(typeof(FX_Game_Mgr))).HideCursor = false;
				((FX_Game_Mgr)GetComponent(typeof(FX_Game_Mgr))).LockCursor = true;
			}
			break;
			case controllerStyle.Third_Person_Action:
			PlayerCameraT.parent = CameraTarget3P;
			CameraTargetRef = CameraTarget3P;
			RefDistanceLimit.x = FollowDistanceLimit.x;
			DesiredFollowDistance = FollowDistanceLimit.x;
			CurFollowDistance = FollowDistanceLimit.x;
			// Starting camera pitch in degrees; ProcessMouseInput then eases it toward the
			// accumulated MouseInput.y.
			ProcessedMouse.y = 20;
			EnableLean = false;
			EnableSway = false;
			EnableHeadBob = false;
			PlayerRenderer.GetComponent<Renderer>().enabled = true;
			if(AutoCursor){
				((FX_Game_Mgr)GetComponent(typeof(FX_Game_Mgr))).HideCursor = false;
				((FX_Game_Mgr)GetComponent(typeof(FX_Game_Mgr))).LockCursor = true;
			}
			break;
			case controllerStyle.Third_Person_RPG:
			GUI.depth = 0;
			// The RPG camera is unparented and placed in world space each LateUpdate by
			// UpdateTPRPGC, orbiting CameraTarget3P.
			PlayerCameraT.parent = null;
			CameraTargetRef = CameraTarget3P;
			RefDistanceLimit.x = FollowDistanceLimit.x;
			DesiredFollowDistance = FollowDistanceLimit.x;
			CurFollowDistance = FollowDistanceLimit.x;
			ProcessedMouse.y = 20;
			ReticuleOpt = reticuleOpt.Replace_Texture;
			AllowZoom = false;
			EnableLean = false;
			EnableHeadBob = false;
			EnableSway = false;
			EnableWeaponShake = false;
			EnableSecondaryOffset = false;
			PlayerRenderer.GetComponent<Renderer>().enabled = true;
			if(AutoCursor){
				((FX_Game_Mgr)GetComponent(typeof(FX_Game_Mgr))).HideCursor = true;
				((FX_Game_Mgr)GetComponent(typeof(FX_Game_Mgr))).LockCursor = false;
			}
			// Child used only as a LookAt helper: MoveToPosition reads its yaw to turn the player
			// toward the click target.
			MoveHelper = new GameObject("MoveHelper").transform;
			MoveHelper.parent = ThisTransform;
			MoveHelper.localPosition = Vector3.zero;
			MoveHelper.localEulerAngles = Vector3.zero;
			break;
			case controllerStyle.Isometric:
			// The isometric camera is also unparented; UpdateTPIC places it each LateUpdate.
			PlayerCameraT.parent = null;
			CameraTargetRef = CameraTarget3P;
			ReticuleOpt = reticuleOpt.Replace_Texture;
			// Straight-back offset of IsoDistance; UpdateTPIC rotates it by IsoAngle to get the
			// camera's direction from the target.
			Offset = new Vector3(0, 0, -IsoDistance);
			AllowZoom = false;
			EnableLean = false;
			EnableSway = false;
			EnableHeadBob = false;
			EnableWeaponShake = false;
			PlayerRenderer.GetComponent<Renderer>().enabled = true;
			if(AutoCursor){
				((FX_Game_Mgr)GetComponent(typeof(FX_Game_Mgr))).HideCursor = true;
				((FX_Game_Mgr)GetComponent(typeof(FX_Game_Mgr))).LockCursor = false;
			}
			break;
		}
	}
	
	void SetupWeapon(){
		if(ActiveWeapon != null){
			// In first person with ParentWeapon the weapon moves under the camera, so it follows
			// pitch, lean and bob.
			if(ControllerStyle == controllerStyle.First_Person_Action && ParentWeapon){
				ActiveWeapon.parent = PlayerCameraT;
				AWStartPos = ActiveWeapon.localPosition;
			}else{
				AWStartPos = ActiveWeapon.localPosition;
			}
			// The FX_Weapon_Linecast component is fetched only if shake was enabled at Awake;
			// Shake_Lean_HeadBob and UpdateController read its Shake value.
			if(EnableWeaponShake) AWComp = (FX_Weapon_Linecast)ActiveWeapon.GetComponent(typeof(FX_Weapon_Linecast));
		}else{
			// WeaponSway writes ActiveWeapon's position, so sway is turned off when there is no
			// weapon.
			EnableSway = false;
		}
	}
	
	void SetupCamera(){
		PlayerCameraC = PlayerCameraT.GetComponent<Camera>();
		// Baseline for CameraZoom, which divides it by ZoomAmount and returns to it.
		DefaultFov = PlayerCameraC.fieldOfView;
		// Third-person and isometric styles get four corner points for the occlusion linecasts;
		// first person needs none.
		if(ControllerStyle != controllerStyle.First_Person_Action){
			//    ****CAMERA CLIP POINTS****
			GameObject ClipPoints = new GameObject("Camera Clip Points");
			ClipPoints.transform.parent = PlayerCameraT;
			CameraClipUL = (new GameObject("CameraClipUL")).transform;
			CameraClipUR = (new GameObject("CameraClipUR")).transform;
			CameraClipLL = (new GameObject("CameraClipLL")).transform;
			CameraClipLR = (new GameObject("CameraClipLR")).transform;
			CameraClipUL.transform.parent = PlayerCameraT.Find("Camera Clip Points");
			CameraClipUR.transform.parent = PlayerCameraT.Find("Camera Clip Points");
			CameraClipLL.transform.parent = PlayerCameraT.Find("Camera Clip Points");
			CameraClipLR.transform.parent = PlayerCameraT.Find("Camera Clip Points");
			float HalfFOV = (PlayerCameraC.fieldOfView/2) * Mathf.Deg2Rad;
			float Aspect = PlayerCameraC.aspect;
			float Distance = PlayerCameraC.nearClipPlane;
			// Corner offsets are tan(half FOV) up or down and that times the aspect sideways, then
			// the near-clip distance forward. For a 60 degree FOV and a 16:9 aspect, tan 30
			// degrees is about 0.577 and the width about 1.026.
			float Height = Mathf.Tan(HalfFOV);
			float Width = Height * Aspect;
			// The corners are parented before their world positions are set, so they keep these
			// offsets relative to the camera as it moves; PlayerCameraPos still holds the position
			// recorded in Setup.
			CameraClipLR.position = PlayerCameraPos + PlayerCameraT.right * Width;
			CameraClipLR.position = CameraClipLR.position - PlayerCameraT.up * Height;
			CameraClipLR.position = CameraClipLR.position + PlayerCameraT.forward * Distance;
			CameraClipLL.position = PlayerCameraPos - PlayerCameraT.right * Width;
			CameraClipLL.position = CameraClipLL.position - PlayerCameraT.up * Height;
			CameraClipLL.position = CameraClipLL.position + PlayerCameraT.forward * Distance;
			CameraClipUR.position = PlayerCameraPos + PlayerCameraT.right * Width;
			CameraClipUR.position = CameraClipUR.position + PlayerCameraT.up * Height;
			CameraClipUR.position = CameraClipUR.position + PlayerCameraT.forward * Distance;
			CameraClipUL.position = PlayerCameraPos - PlayerCameraT.right * Width;
			CameraClipUL.position = CameraClipUL.position + PlayerCameraT.up * Height;
			CameraClipUL.position = CameraClipUL.position + PlayerCameraT.forward * Distance;
		}
		//    ****GUI & WEAPON CAMERA****
		GUIWeaponCamera = (Camera)new GameObject("GUI & Weapon Camera").AddComponent(typeof(Camera));
		GUIWeaponCamera.gameObject.AddComponent(typeof(GUILayer));
		GUIWeaponCamera.transform.parent = PlayerCameraT;
		GUIWeaponCamera.transform.localPosition = Vector3.zero;
		GUIWeaponCamera.fieldOfView = PlayerCameraC.fieldOfView;
		GUIWeaponCamera.nearClipPlane = PlayerCameraC.nearClipPlane;
		GUIWeaponCamera.farClipPlane = PlayerCameraC.farClipPlane;
		GUIWeaponCamera.renderingPath = RenderingPath.Forward;
		GUIWeaponCamera.depth = 0;
		GUIWeaponCamera.clearFlags = CameraClearFlags.Depth;
		// The two culling masks are exact complements, so every layer is rendered by exactly one
		// of the two cameras.
		GUIWeaponCamera.cullingMask = 12288;
		PlayerCameraC.cullingMask = ~12288;
	}
	
	void SetupAnimations(){
		// Clips go onto PlayerAnimator, or onto this GameObject when none is assigned.
		if(PlayerAnimator == null) PlayerAnimator = gameObject;
		PlayerAnimator.AddComponent(typeof(Animation));
		// Each clip is registered under its field's name, the same string the CrossFade calls use;
		// the matching null checks at those calls skip clips that were never assigned.
		if(Stand_I != null) PlayerAnimator.animation.AddClip(Stand_I, "Stand_I");
		if(Walk_F != null) PlayerAnimator.animation.AddClip(Walk_F, "Walk_F");
		if(Walk_FL != null) PlayerAnimator.animation.AddClip(Walk_FL, "Walk_FL");
		if(Walk_FR != null) PlayerAnimator.animation.AddClip(Walk_FR, "Walk_FR");
		if(Walk_R != null) PlayerAnimator.animation.AddClip(Walk_R, "Walk_R");
		if(Walk_L != null) PlayerAnimator.animation.AddClip(Walk_L, "Walk_L");
		if(Walk_B != null) PlayerAnimator.animation.AddClip(Walk_B, "Walk_B");
		if(Walk_BL != null) PlayerAnimator.animation.AddClip(Walk_BL, "Walk_BL");
		if(Walk_BR != null) PlayerAnimator.animation.AddClip(Walk_BR, "Walk_BR");
		if(Run_F != null) PlayerAnimator.animation.AddClip(Run_F, "Run_F");
		if(Run_FL != null) PlayerAnimator.animation.AddClip(Run_FL, "Run_FL");
		if(Run_FR != null) PlayerAnimator.animation.AddClip(Run_FR, "Run_FR");
		if(Run_R != null) PlayerAnimator.animation.AddClip(Run_R, "Run_R");
		if(Run_L != null) PlayerAnimator.animation.AddClip(Run_L, "Run_L");
		if(Run_B != null) PlayerAnimator.animation.AddClip(Run_B, "Run_B");
		if(Run_BL != null) PlayerAnimator.animation.AddClip(Run_BL, "Run_BL");
		if(Run_BR != null) PlayerAnimator.animation.AddClip(Run_BR, "Run_BR");
		// Crouch and prone clips are registered only for First_Person_Action.
		if(ControllerStyle == controllerStyle.First_Person_Action){
			if(Crouch_I != null) PlayerAnimator.animation.AddClip(Crouch_I, "Crouch_I");
			if(Crouch_F != null) PlayerAnimator.animation.AddClip(Crouch_F, "Crouch_F");
			if(Crouch_FL != null) PlayerAnimator.animation.AddClip(Crouch_FL, "Crouch_FL");
			if(Crouch_FR != null) PlayerAnimator.animation.AddClip(Crouch_FR, "Crouch_FR");
			if(Crouch_R != null) PlayerAnimator.animation.AddClip(Crouch_R, "Crouch_R");
			if(Crouch_L != null) PlayerAnimator.animation.AddClip(Crouch_L, "Crouch_L");
			if(Crouch_B != null) PlayerAnimator.animation.AddClip(Crouch_B, "Crouch_B");
			if(Crouch_BL != null) PlayerAnimator.animation.AddClip(Crouch_BL, "Crouch_BL");
			if(Crouch_BR != null) PlayerAnimator.animation.AddClip(Crouch_BR, "Crouch_BR");
			if(Prone_I != null) PlayerAnimator.animation.AddClip(Prone_I, "Prone_I");
			if(Prone_F != null) PlayerAnimator.animation.AddClip(Prone_F, "Prone_F");
			if(Prone_FL != null) PlayerAnimator.animation.AddClip(Prone_FL, "Prone_FL");
			if(Prone_FR != null) PlayerAnimator.animation.AddClip(Prone_FR, "Prone_FR");
			if(Prone_R != null) PlayerAnimator.animation.AddClip(Prone_R, "Prone_R");
			if(Prone_L != null) PlayerAnimator.animation.AddClip(Prone_L, "Prone_L");
			if(Prone_B != null) PlayerAnimator.animation.AddClip(Prone_B, "Prone_B");
			if(Prone_BL != null) PlayerAnimator.animation.AddClip(Prone_BL, "Prone_BL");
			if(Prone_BR != null) PlayerAnimator.animation.AddClip(Prone_BR, "Prone_BR");
		}
		if(Climb_I != null) PlayerAnimator.animation.AddClip(Climb_I, "Climb_I");
		if(Climb_U != null) PlayerAnimator.animation.AddClip(Climb_U, "Climb_U");
		if(Climb_D != null) PlayerAnimator.animation.AddClip(Climb_D, "Climb_D");
		if(Climb_L != null) PlayerAnimator.animation.AddClip(Climb_L, "Climb_L");
		if(Climb_R != null) PlayerAnimator.animation.AddClip(Climb_R, "Climb_R");
		if(Swim_I != null) PlayerAnimator.animation.AddClip(Swim_I, "Swim_I");
		if(Swim_F != null) PlayerAnimator.animation.AddClip(Swim_F, "Swim_F");
		if(Swim_L != null) PlayerAnimator.animation.AddClip(Swim_L, "Swim_L");
		if(Swim_R != null) PlayerAnimator.animation.AddClip(Swim_R, "Swim_R");
		if(Swim_B != null) PlayerAnimator.animation.AddClip(Swim_B, "Swim_B");
		if(Jump_Up != null) PlayerAnimator.animation.AddClip(Jump_Up, "Jump_Up");
		if(Land != null) PlayerAnimator.animation.AddClip(Land, "Land");
		if(Fall != null) PlayerAnimator.animation.AddClip(Fall, "Fall");
		if(Sit != null) PlayerAnimator.animation.AddClip(Sit, "Sit");
		if(Lay != null) PlayerAnimator.animation.AddClip(Lay, "Lay");
		if(Dead != null) PlayerAnimator.animation.AddClip(Dead, "Dead");
	}
	
	void SetupReticule(){
		// The action styles use a GUITexture reticule fixed at screen centre; the other styles
		// draw CursorActive at the mouse in OnGUI.
		if(ControllerStyle == controllerStyle.First_Person_Action || ControllerStyle == controllerStyle.Third_Person_Action){
			ReticuleActive = (GUITexture)new GameObject("HUD Reticule").AddComponent(typeof(GUITexture));
			ReticuleActive.gameObject.layer = 13;
			ReticuleActive.pixelInset = new Rect(-16, -16, 32, 32);
			// A zero scale with a 32 by 32 pixelInset starting at -16 makes the reticule a fixed
			// 32-pixel square centred on the viewport point (0.5, 0.5).
			ReticuleActive.transform.localScale = new Vector3(0, 0, 1);
			ReticuleActive.transform.position = new Vector3(0.5f, 0.5f, 0);
			ReticuleActive.transform.parent = transform.Find("/_HUD Assets");
			ReticuleActive.texture = ReticuleDefault;
		}else{
			CursorActive = ReticuleDefault;
		}
	}
	
	void Update(){
		// Position and grounded state are sampled before any Move this frame, so later code works
		// from start-of-frame values.
		ThisTransformPos = ThisTransform.position;
		IsGrounded = ThisController.isGrounded;
		Horizontal = Input.GetAxis("Horizontal");
		Vertical = Input.GetAxis("Vertical");
		// Pose handling moves the character first; UpdateController then turns it and applies the
		// camera effects.
		SetPoseState();
		UpdateController();
	}
	
	void SetPoseState(){
		// Pose input is read only when grounded and not swimming. In toggle mode, releasing
		// LeftControl steps Standing to Crouching, Crouching to Prone (or back to Standing when
		// prone is disabled) and Prone to Standing, and releasing Z stands from any pose. In hold
		// mode, holding LeftControl crouches, holding both V and P goes prone, and letting go
		// stands.
		if(!Swimming && IsGrounded){
			if(!HoldToCrouch){
				if(Input.GetKeyUp(KeyCode.Z)){
					SetStateStand();
				}
				if(Input.GetKeyUp(KeyCode.LeftControl)){
					if(LastPoseState == poseState.Standing){
						SetStateCrouch();
					}else if(LastPoseState == poseState.Crouching){
						if(EnableProne){
							SetStateProne();
						}else{
							SetStateStand();
						}
					}else if(LastPoseState == poseState.Prone){
						SetStateStand();
					}
				}
			}else{
				if(Input.GetKey(KeyCode.LeftControl)){
					if(PoseState != poseState.Crouching){
						SetStateCrouch();
					}
				}else if(EnableProne && Input.GetKey(KeyCode.V) && Input.GetKey(KeyCode.P)){
					if(PoseState != poseState.Prone){
						SetStateProne();
					}
				}else if(PoseState != poseState.Standing){
					SetStateStand();
				}
			}
		}else if(PoseState != poseState.Swimming && MoveVector.y < -7){
			LastPoseState = poseState.Falling;
		}
		
		// From here on only PoseState is read, so a pose set earlier in this call takes effect
		// this frame.
		PoseState = LastPoseState;
		
		// Standing, crouching and prone only pick MotionState, speed, bob and animation in their
		// methods; climbing, swimming, jumping and falling also call Move inside theirs; sitting,
		// laying and dead do nothing here.
		switch(PoseState){
			case poseState.Standing:
			MotionStateStanding();
			break;
			case poseState.Crouching:
			MotionStateCrouching();
			break;
			case poseState.Prone:
			MotionStateProne();
			break;
			case poseState.Climbing:
			MotionStateClimbing();
			break;
			case poseState.Swimming:
			MotionStateSwimming();
			break;
			case poseState.Jumping:
			MotionStateJumping();
			break;
			case poseState.Falling:
			MotionStateFalling();
			break;
			case poseState.Sitting:
			break;
			case poseState.Laying:
			break;
			case poseState.Dead:
			break;
		}
		
		// Poses whose enum value orders before Climbing get this input-driven move.
		if(PoseState < poseState.Climbing){
			// Last frame's vertical speed is saved before MoveVector is rebuilt from input and
			// restored as y after horizontal scaling. Normalising keeps diagonals from being
			// faster: forward plus right gives (0.707, 0, 0.707), so at WalkSpeed 2 each axis
			// moves 1.41 units per second and the total stays 2.
			VerticalVelocity = MoveVector.y;
			MoveVector = Vector3.zero;
			MoveVector += new Vector3(Horizontal, 0, Vertical);
			MoveVector = ThisTransform.TransformDirection(MoveVector).normalized;
			if(EnableSlide) ApplyCnstSlide();
			if(EnableJumping) ApplyForceJumping();
			MoveVector = new Vector3(MoveVector.x * MoveSpeed, VerticalVelocity, MoveVector.z * MoveSpeed);
			if(EnableGravity) ApplyCnstGravity();
			ThisController.Move(MoveVector * Time.deltaTime);
		}
		
		// Footsteps play only once a clip has been picked into FootSound, and only when grounded,
		// climbing or swimming.
		if(FootSound != null){
			if(IsGrounded){
				FootStepSounds();
			}else if(PoseState == poseState.Climbing){
				FootStepSounds();
			}else if(PoseState == poseState.Swimming){
				FootStepSounds();
			}
		}
	}
	
	void SetStateStand(){
		if(ControllerStyle == controllerStyle.First_Person_Action){
			// In first person, standing needs headroom: a linecast from the prone camera point up
			// to the standing camera target must hit nothing on CheckStateLayer. StateDist 10
			// marks a clear line; on a hit the pose stays as it was. Other styles switch the pose
			// without touching capsule or camera.
			if(Physics.Linecast(CameraPronePos.position, CameraTarget1P.position, out StateHit, CheckStateLayer)){
				StateDist = StateHit.distance;
			}else{
				StateDist = 10;
			}
			if(StateDist == 10){
				LastPoseState = poseState.Standing;
				PlayerCameraT.parent = CameraTargetRef;
				// Reparenting keeps the camera's world position, so its new local y is the height
				// difference to the standing target; Transition eases that to zero for a smooth
				// rise.
				TransPos = PlayerCameraT.localPosition.y;
				ThisController.center = new Vector3(ThisController.center.x, ContorllerCenterY, ThisController.center.z);
				ThisController.height = ControllerHeight;
				ThisController.Move(Vector3.up * 0.05f);
				StartTrans = true;
			}
		}else{
			LastPoseState = poseState.Standing;
		}
	}
	
	void SetStateCrouch(){
		if(ControllerStyle == controllerStyle.First_Person_Action){
			// The headroom check applies only when rising from prone; going from standing to
			// crouching is always allowed.
			if(LastPoseState == poseState.Prone){
				if(Physics.Linecast(CameraPronePos.position, CameraCrouchPos.position, out StateHit, CheckStateLayer)){
					StateDist = StateHit.distance;
				}else{
					StateDist = 10;
				}
			}else{
				StateDist = 10;
			}
			if(StateDist == 10){
				LastPoseState = poseState.Crouching;
				PlayerCameraT.parent = CameraCrouchPos;
				TransPos = PlayerCameraT.localPosition.y;
				// Crouch shrinks the capsule to height 1 with centre -0.37 and prone to 0.7 with
				// -0.54; SetStateStand restores the values recorded in Setup.
				ThisController.height = 1;
				ThisController.center = new Vector3(ThisController.center.x, -0.37f, ThisController.center.z);
				StartTrans = true;
			}
		}else{
			LastPoseState = poseState.Crouching;
		}
	}
	
	void SetStateProne(){
		// Going prone lowers the capsule, so no headroom check is made.
		if(ControllerStyle == controllerStyle.First_Person_Action){
			LastPoseState = poseState.Prone;
			PlayerCameraT.parent = CameraPronePos;
			TransPos = PlayerCameraT.localPosition.y;
			ThisController.height = 0.7f;
			ThisController.center = new Vector3(ThisController.center.x, -0.54f, ThisController.center.z);
			StartTrans = true;
		}else{
			LastPoseState = poseState.Prone;
		}
	}
	
	void Transition(){
		// Moves TransPos toward zero at 4 units per second, so a -0.8 offset clears in 0.2
		// seconds, then clears StartTrans so UpdateController stops calling this.
		TransPos = Mathf.MoveTowards(TransPos, 0, 4 * Time.deltaTime);
		if(TransPos == 0){
			StartTrans = false;
		}
	}
	
	void MotionStateStanding(){
		// No input means idle. The idle bob uses the normal or fatigued variant only when both
		// head bob and fatigue bob are on.
		if(Vertical == 0 && Horizontal == 0){
			MotionState = motionState.Standing_Idle;
			if(EnableHeadBob && EnableFatigueB){
				if(!IsFatigued){
					bobAmount = BobSIdleN;
				}else{
					bobAmount = BobSIdleF;
				}
			}else{
				bobAmount = Vector3.zero;
			}
			if(EnableSway) SwayAmount = SwayIdle;
		}else if(!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift)){
			SoundSpeed = SoundWalkFreq;
			FootStepSounds();
			if(EnableHeadBob) bobAmount = BobWalkA;
			if(EnableSway) SwayAmount = SwayWalk;
			// The sign of each axis picks one of eight directions.
			if(Vertical > 0 && Horizontal == 0){
				MotionState = motionState.Walk_Forward;
			}else if(Vertical > 0 && Horizontal < 0){
				MotionState = motionState.Walk_Forward_Left;
			}else if(Vertical > 0 && Horizontal > 0){
				MotionState = motionState.Walk_Forward_Right;
			}else if(Vertical == 0 && Horizontal < 0){
				MotionState = motionState.Walk_Left;
			}else if(Vertical == 0 && Horizontal > 0){
				MotionState = motionState.Walk_Right;
			}else if(Vertical < 0 && Horizontal == 0){
				MotionState = motionState.Walk_Back;
			}else if(Vertical < 0 && Horizontal < 0){
				MotionState = motionState.Walk_Back_Left;
			}else if(Vertical < 0 && Horizontal > 0){
				MotionState = motionState.Walk_Back_Right;
			}
		}else{
			SoundSpeed = SoundRunFreq;
			FootStepSounds();
			if(EnableHeadBob) bobAmount = BobRunA;
			if(EnableSway) SwayAmount = SwayRun;
			if(Vertical > 0 && Horizontal == 0){
				MotionState = motionState.Run_Forward;
			}else if(Vertical > 0 && Horizontal < 0){
				MotionState = motionState.Run_Forward_Left;
			}else if(Vertical > 0 && Horizontal > 0){
				MotionState = motionState.Run_Forward_Right;
			}else if(Vertical == 0 && Horizontal < 0){
				MotionState = motionState.Run_Left;
			}else if(Vertical == 0 && Horizontal > 0){
				MotionState = motionState.Run_Right;
			}else if(Vertical < 0 && Horizontal == 0){
				MotionState = motionState.Run_Back;
			}else if(Vertical < 0 && Horizontal < 0){
				MotionState = motionState.Run_Back_Left;
			}else if(Vertical < 0 && Horizontal > 0){
				MotionState = motionState.Run_Back_Right;
			}
		}
		
		// Forward and forward diagonals use the walk or run speed, pure sideways the strafe speed,
		// and any backward component the back speed. Idle leaves MoveSpeed at its last value; zero
		// input makes that harmless on the ground, while jumping and falling reuse it as air
		// speed.
		switch(MotionState){
			case motionState.Standing_Idle:
			if(Stand_I != null) PlayerAnimator.animation.CrossFade("Stand_I");
			break;
			case motionState.Walk_Forward:
			MoveSpeed = WalkSpeed;
			if(Walk_F != null) PlayerAnimator.animation.CrossFade("Walk_F");
			break;
			case motionState.Walk_Forward_Left:
			MoveSpeed = WalkSpeed;
			if(Walk_FL != null) PlayerAnimator.animation.CrossFade("Walk_FL");
			break;
			case motionState.Walk_Forward_Right:
			MoveSpeed = WalkSpeed;
			if(Walk_FR != null) PlayerAnimator.animation.CrossFade("Walk_FR");
			break;
			case motionState.Walk_Left:
			MoveSpeed = WalkStrafeSpeed;
			if(Walk_L != null) PlayerAnimator.animation.CrossFade("Walk_L");
			break;
			case motionState.Walk_Right:
			MoveSpeed = WalkStrafeSpeed;
			if(Walk_R != null) PlayerAnimator.animation.CrossFade("Walk_R");
			break;
			case motionState.Walk_Back:
			MoveSpeed = WalkBackSpeed;
			if(Walk_B != null) PlayerAnimator.animation.CrossFade("Walk_B");
			break;
			case motionState.Walk_Back_Left:
			MoveSpeed = WalkBackSpeed;
			if(Walk_BL != null) PlayerAnimator.animation.CrossFade("Walk_BL");
			break;
			case motionState.Walk_Back_Right:
			MoveSpeed = WalkBackSpeed;
			if(Walk_BR != null) PlayerAnimator.animation.CrossFade("Walk_BR");
			break;
			case motionState.Run_Forward:
			MoveSpeed = RunSpeed;
			if(Run_F != null) PlayerAnimator.animation.CrossFade("Run_F");
			break;
			case motionState.Run_Forward_Left:
			MoveSpeed = RunSpeed;
			if(Run_FL != null) PlayerAnimator.animation.CrossFade("Run_FL");
			break;
			case motionState.Run_Forward_Right:
			MoveSpeed = RunSpeed;
			if(Run_FR != null) PlayerAnimator.animation.CrossFade("Run_FR");
			break;
			case motionState.Run_Left:
			MoveSpeed = RunStrafeSpeed;
			if(Run_L != null) PlayerAnimator.animation.CrossFade("Run_L");
			break;
			case motionState.Run_Right:
			MoveSpeed = RunStrafeSpeed;
			if(Run_R != null) PlayerAnimator.animation.CrossFade("Run_R");
			break;
			case motionState.Run_Back:
			MoveSpeed = RunBackSpeed;
			if(Run_B != null) PlayerAnimator.animation.CrossFade("Run_B");
			break;
			case motionState.Run_Back_Left:
			MoveSpeed = RunBackSpeed;
			if(Run_BL != null) PlayerAnimator.animation.CrossFade("Run_BL");
			break;
			case motionState.Run_Back_Right:
			MoveSpeed = RunBackSpeed;
			if(Run_BR != null) PlayerAnimator.animation.CrossFade("Run_BR");
			break;
		}
	}
	
	void MotionStateCrouching(){
		if(Vertical == 0 && Horizontal == 0){
			if(EnableSway) SwayAmount = SwayIdle;
			if(EnableHeadBob && EnableFatigueB){
				if(!IsFatigued){
					bobAmount = BobSIdleN;
				}else{
					bobAmount = BobSIdleF;
				}
			}else{
				bobAmount = Vector3.zero;
			}
		}else{
			if(EnableSway) SwayAmount = SwayCrouch;
			if(EnableHeadBob) bobAmount = BobCrouchA;
			SoundSpeed = SoundCrouFreq;
			FootStepSounds();
		}
		// Every crouch direction uses CrouchSpeed.
		if(Vertical == 0 && Horizontal == 0){
			MotionState = motionState.Crouch_Idle;
		}else if(Vertical > 0 && Horizontal == 0){
			MotionState = motionState.Crouch_Forward;
		}else if(Vertical > 0 && Horizontal < 0){
			MotionState = motionState.Crouch_Forward_Left;
		}else if(Vertical > 0 && Horizontal > 0){
			MotionState = motionState.Crouch_Forward_Right;
		}else if(Vertical == 0 && Horizontal < 0){
			MotionState = motionState.Crouch_Left;
		}else if(Vertical == 0 && Horizontal > 0){
			MotionState = motionState.Crouch_Right;
		}else if(Vertical < 0 && Horizontal == 0){
			MotionState = motionState.Crouch_Back;
		}else if(Vertical < 0 && Horizontal < 0){
			MotionState = motionState.Crouch_Back_Left;
		}else if(Vertical < 0 && Horizontal > 0){
			MotionState = motionState.Crouch_Back_Right;
		}
		
		switch(MotionState){
			case motionState.Crouch_Idle:
			if(Crouch_I != null) PlayerAnimator.animation.CrossFade("Crouch_I");
			break;
			case motionState.Crouch_Forward:
			MoveSpeed = CrouchSpeed;
			if(Crouch_F != null) PlayerAnimator.animation.CrossFade("Crouch_F");
			break;
			case motionState.Crouch_Forward_Left:
			MoveSpeed = CrouchSpeed;
			if(Crouch_FL != null) PlayerAnimator.animation.CrossFade("Crouch_FL");
			break;
			case motionState.Crouch_Forward_Right:
			MoveSpeed = CrouchSpeed;
			if(Crouch_FR != null) PlayerAnimator.animation.CrossFade("Crouch_FR");
			break;
			case motionState.Crouch_Left:
			MoveSpeed = CrouchSpeed;
			if(Crouch_L != null) PlayerAnimator.animation.CrossFade("Crouch_L");
			break;
			case motionState.Crouch_Right:
			MoveSpeed = CrouchSpeed;
			if(Crouch_R != null) PlayerAnimator.animation.CrossFade("Crouch_R");
			break;
			case motionState.Crouch_Back:
			MoveSpeed = CrouchSpeed;
			if(Crouch_B != null) PlayerAnimator.animation.CrossFade("Crouch_B");
			break;
			case motionState.Crouch_Back_Left:
			MoveSpeed = CrouchSpeed;
			if(Crouch_BL != null) PlayerAnimator.animation.CrossFade("Crouch_BL");
			break;
			case motionState.Crouch_Back_Right:
			MoveSpeed = CrouchSpeed;
			if(Crouch_BR != null) PlayerAnimator.animation.CrossFade("Crouch_BR");
			break;
		}
	}
	
	void MotionStateProne(){
		if(Vertical == 0 && Horizontal == 0){
			if(EnableSway) SwayAmount = SwayIdle;
			if(EnableHeadBob && EnableFatigueB){
				if(!IsFatigued){
					bobAmount = BobSIdleN;
				}else{
					bobAmount = BobSIdleF;
				}
			}else{
				bobAmount = Vector3.zero;
			}
		}else{
			if(EnableSway) SwayAmount = SwayProne;
			if(EnableHeadBob) bobAmount = BobProneA;
			SoundSpeed = SoundProFreq;
			FootStepSounds();
		}
		// Every prone direction uses ProneSpeed.
		if(Vertical == 0 && Horizontal == 0){
			MotionState = motionState.Prone_Idle;
		}else if(Vertical > 0 && Horizontal == 0){
			MotionState = motionState.Prone_Forward;
		}else if(Vertical > 0 && Horizontal < 0){
			MotionState = motionState.Prone_Forward_Left;
		}else if(Vertical > 0 && Horizontal > 0){
			MotionState = motionState.Prone_Forward_Right;
		}else if(Vertical == 0 && Horizontal < 0){
			MotionState = motionState.Prone_Left;
		}else if(Vertical == 0 && Horizontal > 0){
			MotionState = motionState.Prone_Right;
		}else if(Vertical < 0 && Horizontal == 0){
			MotionState = motionState.Prone_Back;
		}else if(Vertical < 0 && Horizontal < 0){
			MotionState = motionState.Prone_Back_Left;
		}else if(Vertical < 0 && Horizontal > 0){
			MotionState = motionState.Prone_Back_Right;
		}
		
		switch(MotionState){
			case motionState.Prone_Idle:
			if(Prone_I != null) PlayerAnimator.animation.CrossFade("Prone_I");
			break;
			case motionState.Prone_Forward:
			MoveSpeed = ProneSpeed;
			if(Prone_F != null) PlayerAnimator.animation.CrossFade("Prone_F");
			break;
			case motionState.Prone_Forward_Left:
			MoveSpeed = ProneSpeed;
			if(Prone_FL != null) PlayerAnimator.animation.CrossFade("Prone_FL");
			break;
			case motionState.Prone_Forward_Right:
			MoveSpeed = ProneSpeed;
			if(Prone_FR != null) PlayerAnimator.animation.CrossFade("Prone_FR");
			break;
			case motionState.Prone_Left:
			MoveSpeed = ProneSpeed;
			if(Prone_L != null) PlayerAnimator.animation.CrossFade("Prone_L");
			break;
			case motionState.Prone_Right:
			MoveSpeed = ProneSpeed;
			if(Prone_R != null) PlayerAnimator.animation.CrossFade("Prone_R");
			break;
			case motionState.Prone_Back:
			MoveSpeed = ProneSpeed;
			if(Prone_B != null) PlayerAnimator.animation.CrossFade("Prone_B");
			break;
			case motionState.Prone_Back_Left:
			MoveSpeed = ProneSpeed;
			if(Prone_BL != null) PlayerAnimator.animation.CrossFade("Prone_BL");
			break;
			case motionState.Prone_Back_Right:
			MoveSpeed = ProneSpeed;
			if(Prone_BR != null) PlayerAnimator.animation.CrossFade("Prone_BR");
			break;
		}
	}
	
	void MotionStateClimbing(){
		if(Vertical == 0 && Horizontal == 0){
			if(EnableSway) SwayAmount = SwayIdle;
			if(EnableHeadBob && EnableFatigueB){
				if(!IsFatigued){
					bobAmount = BobSIdleN;
				}else{
					bobAmount = BobSIdleF;
				}
			}else{
				bobAmount = Vector3.zero;
			}
		}else{
			if(EnableSway) SwayAmount = SwayClimb;
			if(EnableHeadBob) bobAmount = BobClimbA;
			SoundSpeed = SoundLaddFreq;
			FootStepSounds();
		}
		// Only the four pure axis directions are mapped; with diagonal input MotionState, and with
		// it speed and animation, stays as it was last frame.
		if(Vertical == 0 && Horizontal == 0){
			MotionState = motionState.Climb_Idle;
		}else if(Vertical > 0 && Horizontal == 0){
			MotionState = motionState.Climb_Up;
		}else if(Vertical < 0 && Horizontal == 0){
			MotionState = motionState.Climb_Down;
		}else if(Vertical == 0 && Horizontal < 0){
			MotionState = motionState.Climb_Left;
		}else if(Vertical == 0 && Horizontal > 0){
			MotionState = motionState.Climb_Right;
		}
		
		switch(MotionState){
			case motionState.Climb_Idle:
			if(Climb_I != null) PlayerAnimator.animation.CrossFade("Climb_I");
			break;
			case motionState.Climb_Up:
			MoveSpeed = ClimbingSpeed;
			if(Climb_U != null) PlayerAnimator.animation.CrossFade("Climb_U");
			break;
			case motionState.Climb_Down:
			MoveSpeed = ClimbingSpeed;
			if(Climb_D != null) PlayerAnimator.animation.CrossFade("Climb_D");
			break;
			case motionState.Climb_Left:
			MoveSpeed = ClimbingSpeed;
			if(Climb_L != null) PlayerAnimator.animation.CrossFade("Climb_L");
			break;
			case motionState.Climb_Right:
			MoveSpeed = ClimbingSpeed;
			if(Climb_R != null) PlayerAnimator.animation.CrossFade("Climb_R");
			break;
		}
		
		// With ClimbLookDir, the sign of the camera's forward y decides the climb direction:
		// looking up, Vertical input climbs up; looking down, it climbs down. At ClimbingSpeed 1.5
		// and Vertical 1, looking down moves 1.5 units per second downward.
		if(ClimbLookDir){
			MoveVector = Vector3.zero;
			Vector3 PlayerCameraV = PlayerCameraT.TransformDirection(Vector3.forward).normalized;
			if(PlayerCameraV.y > 0){
				PlayerCameraV.y = 1;
			}else{
				PlayerCameraV.y = -1;
			}
			// Off the ground, Vertical input also pushes the player along the ladder's forward
			// axis at MoveSpeed.
			if(IsGrounded) MoveVector.z = MoveVector.z + Vertical;
			else if(Vertical != 0 && ClimbSurface != null) ThisController.Move(ClimbSurface.TransformDirection(Vector3.forward) * MoveSpeed * Time.deltaTime);
			MoveVector = ThisTransform.TransformDirection(MoveVector).normalized;
			if(EnableJumping) ApplyForceJumping();
			MoveVector = new Vector3(0, PlayerCameraV.y * Vertical * MoveSpeed, -Horizontal * MoveSpeed);
			ThisController.Move(MoveVector * Time.deltaTime);
		}else{
			// Without ClimbLookDir, forward input climbs up and back input climbs down, and only
			// forward input pushes along the ladder while off the ground.
			MoveVector = Vector3.zero;
			if(IsGrounded) MoveVector.z = MoveVector.z + Vertical;
			else if(Vertical > 0 && ClimbSurface != null) ThisController.Move(ClimbSurface.TransformDirection(Vector3.forward) * MoveSpeed * Time.deltaTime);
			MoveVector = ThisTransform.TransformDirection(MoveVector).normalized;
			if(EnableJumping) ApplyForceJumping();
			// No gravity is applied in either climbing mode, so height changes only through input.
			MoveVector = new Vector3(MoveVector.x * MoveSpeed, Vertical * MoveSpeed, MoveVector.z * MoveSpeed);
			ThisController.Move(MoveVector * Time.deltaTime);
		}
	}
	
	void MotionStateSwimming(){
		// Swimming calls for step sounds whatever the input; FootStepSounds stays silent while the
		// stored horizontal velocity is zero.
		SoundSpeed = SoundSwimFreq;
		FootStepSounds();
		if(EnableHeadBob) if(Vertical == 0 && Horizontal == 0) bobAmount = BobSwimI; else bobAmount = BobSwimA;
		if(EnableSway) if(Vertical != 0 || Horizontal != 0) SwayAmount = SwaySwim; else SwayAmount = SwayIdle;
		if(Vertical == 0 && Horizontal == 0){
			MotionState = motionState.Swimming_Idle;
		}else if(Vertical > 0 && Horizontal == 0){
			MotionState = motionState.Swimming_Forward;
		}else if(Vertical > 0 && Horizontal < 0){
			MotionState = motionState.Swimming_Forward_Left;
		}else if(Vertical > 0 && Horizontal > 0){
			MotionState = motionState.Swimming_Forward_Right;
		}else if(Vertical == 0 && Horizontal < 0){
			MotionState = motionState.Swimming_Left;
		}else if(Vertical == 0 && Horizontal > 0){
			MotionState = motionState.Swimming_Right;
		}else if(Vertical < 0 && Horizontal == 0){
			MotionState = motionState.Swimming_Back;
		}else if(Vertical < 0 && Horizontal < 0){
			MotionState = motionState.Swimming_Back_Left;
		}else if(Vertical < 0 && Horizontal > 0){
			MotionState = motionState.Swimming_Back_Right;
		}
		
		switch(MotionState){
			case motionState.Swimming_Idle:
			if(Swim_I != null) PlayerAnimator.animation.CrossFade("Swim_I");
			break;
			case motionState.Swimming_Forward:
			MoveSpeed = SwimmingSpeed;
			if(Swim_F != null) PlayerAnimator.animation.CrossFade("Swim_F");
			break;
			case motionState.Swimming_Forward_Left:
			MoveSpeed = SwimmingSpeed;
			if(Swim_FL != null) PlayerAnimator.animation.CrossFade("Swim_FL");
			break;
			case motionState.Swimming_Forward_Right:
			MoveSpeed = SwimmingSpeed;
			if(Swim_FR != null) PlayerAnimator.animation.CrossFade("Swim_FR");
			break;
			case motionState.Swimming_Left:
			MoveSpeed = SwimmingSpeed;
			if(Swim_L != null) PlayerAnimator.animation.CrossFade("Swim_L");
			break;
			case motionState.Swimming_Right:
			MoveSpeed = SwimmingSpeed;
			if(Swim_R != null) PlayerAnimator.animation.CrossFade("Swim_R");
			break;
			case motionState.Swimming_Back:
			MoveSpeed = SwimmingSpeed;
			if(Swim_B != null) PlayerAnimator.animation.CrossFade("Swim_B");
			break;
			case motionState.Swimming_Back_Left:
			MoveSpeed = SwimmingSpeed;
			if(Swim_BL != null) PlayerAnimator.animation.CrossFade("Swim_BL");
			break;
			case motionState.Swimming_Back_Right:
			MoveSpeed = SwimmingSpeed;
			if(Swim_BR != null) PlayerAnimator.animation.CrossFade("Swim_BR");
			break;
		}
		
		MoveVector = Vector3.zero;
		MoveVector += new Vector3(Horizontal, 0, Vertical);
		// Direction follows the camera, pitch included, so looking up or down while moving swims
		// up or down.
		MoveVector = PlayerCameraT.TransformDirection(MoveVector).normalized;
		// Near the surface the upward part is removed: with the surface at 10 and SurfaceOffset
		// 0.5, a player at 9.6 gives 10.1, which is at or above 10, so rising stops. The rest is
		// not renormalised, so swimming forward while looking 45 degrees up keeps only about 0.71
		// of the speed.
		if(WaterSurface){
			if(ThisTransformPos.y + SurfaceOffset >= WaterSurfaceL && MoveVector.y > 0){
				MoveVector.y = 0;
			}
		}
		MoveVector = new Vector3(MoveVector.x * MoveSpeed, MoveVector.y * MoveSpeed, MoveVector.z * MoveSpeed);
		// No gravity is applied here; OnTriggerStay also zeroes MoveVector.y while inside Water.
		ThisController.Move(MoveVector * Time.deltaTime);
	}
	
	void MotionStateJumping(){
		// In the air this repeats the ground move without slide or jump input, carrying the
		// MoveSpeed of the pose before the jump; touching down returns the pose to Standing for
		// the next frame.
		if(!IsGrounded){
			MotionState = motionState.Jumping;
			VerticalVelocity = MoveVector.y;
			MoveVector = Vector3.zero;
			MoveVector += new Vector3(Horizontal, 0, Vertical);
			MoveVector = ThisTransform.TransformDirection(MoveVector).normalized;
			MoveVector = new Vector3(MoveVector.x * MoveSpeed, VerticalVelocity, MoveVector.z * MoveSpeed);
			if(EnableGravity) ApplyCnstGravity();
			ThisController.Move(MoveVector * Time.deltaTime);
		}else{
			LastPoseState = poseState.Standing;
		}
	}
	
	void MotionStateFalling(){
		if(!IsGrounded){
			MotionState = motionState.Falling;
			// IsFalling latches so the Fall clip starts once per fall through Play rather than
			// restarting every frame; landing clears the latch.
			if(!IsFalling){
				if(Fall != null) PlayerAnimator.animation.Play("Fall");
				IsFalling = true;
			}
			VerticalVelocity = MoveVector.y;
			MoveVector = Vector3.zero;
			MoveVector += new Vector3(Horizontal, 0, Vertical);
			MoveVector = ThisTransform.TransformDirection(MoveVector).normalized;
			MoveVector = new Vector3(MoveVector.x * MoveSpeed, VerticalVelocity, MoveVector.z * MoveSpeed);
			if(EnableGravity) ApplyCnstGravity();
			ThisController.Move(MoveVector * Time.deltaTime);
		}else{
			IsFalling = false;
			LastPoseState = poseState.Standing;
		}
	}
	void ApplyCnstGravity(){
		 // On the ground, a downward speed beyond -1 is reset to -3, keeping the character pressed
		 // to the floor without speed building up; at the water surface that reset is skipped. In
		 // the air speed drops by Gravity per second until it passes -TermVel: at 21 and 60 frames
		 // per second that is about 0.35 per frame, reaching -20 from zero in just under a second.
		 // The check comes before the subtraction, so the last step can go slightly past -TermVel.
		 if(IsGrounded && !WaterSurface && MoveVector.y < -1){
			MoveVector.y = -3;
		}else if(!IsGrounded && MoveVector.y > -TermVel){
			MoveVector.y -= Gravity * Time.deltaTime;
		}
	}
	
	void ApplyCnstSlide(){
		RaycastHit Hit = default(RaycastHit);
		// Only on the ground. The ray down from the player position has no length or layer limit.
		if(IsGrounded){
			SlideDirection = Vector3.zero;
			if(Physics.Raycast(ThisTransformPos, Vector3.down, out Hit)){
				if(Hit.normal.y < SlideThreshold){
					// On steep ground the slide vector is the normal's horizontal part, which
					// points downhill, with y negated.
					SlideDirection = new Vector3(Hit.normal.x, -Hit.normal.y, Hit.normal.z);
				}
			}
			// Each component is compared, signed, with ControllableSlide: below it is added to
			// input, at or above it replaces input. For a normal (0.8, 0.6, 0), x 0.8 replaces the
			// player's x while y -0.6 and z 0 are added. Negative components are always below the
			// threshold and so always added.
			if(SlideDirection.x < ControllableSlide){
				MoveVector.x += SlideDirection.x;
			}else{
				MoveVector.x = SlideDirection.x;
			}
			if(SlideDirection.y < ControllableSlide){
				MoveVector.y += SlideDirection.y;
			}else{
				MoveVector.y = SlideDirection.y;
			}
			if(SlideDirection.z < ControllableSlide){
				MoveVector.z += SlideDirection.z;
			}else{
				MoveVector.z = SlideDirection.z;
			}
		}
	}
	
	void ApplyForceJumping(){
		if(Input.GetButtonDown("Jump")){
			// The pose changes to jumping and takes effect on the next frame. VerticalVelocity
			// is set now so it goes into this frame's move.
			LastPoseState = poseState.Jumping;
			// Any playing sound is stopped so the jump sound does not layer over a footstep.
			audio.Stop();
			if(IsGrounded && FSJumping.Length > 0){
				int RandomIndex = UnityEngine.Random.Range(0, FSJumping.Length);
				if(FSJumping[RandomIndex] != null) audio.PlayOneShot(FSJumping[RandomIndex]);
			}else if(PoseState == poseState.Climbing && FSJumping.Length > 0){
				int RandomIndex = UnityEngine.Random.Range(0, FSJumping.Length);
				if(FSJumping[RandomIndex] != null) audio.PlayOneShot(FSJumping[RandomIndex]);
				ThisController.Move(ThisTransform.TransformDirection(Vector3.forward) * -20 * Time.deltaTime);
			}else if(PoseState == poseState.Swimming && FSSwimS.Length > 0){
				int RandomIndex = UnityEngine.Random.Range(0, FSSwimS.Length);
				if(FSSwimS[RandomIndex] != null) audio.PlayOneShot(FSSwimS[RandomIndex]);
			}
			if(Jump_Up != null) PlayerAnimator.animation.Play("Jump_Up");
			VerticalVelocity = JumpForce;
		}
	}
	
	void MoveToInteract(){
		// Its first call, from InteractionRPGMouse when the target is out of range, only starts a
		// walk to GoToPos. UpdateController calls it again each frame while SetGoMove is set; once
		// the horizontal squared distance to GoToPos is under InteractionSqr it runs the action
		// for the target's tag and clears the walk state. Using GoToPos.y for the player point
		// makes height irrelevant.
		Transform Target = HitObject;
		string HitTag = Target.tag;
		float Distance = (new Vector3(ThisTransformPos.x, GoToPos.y, ThisTransformPos.z) - GoToPos).sqrMagnitude;
		if(!SetGoMove){
			GoMove = true;
			MoveTo = GoToPos;
			MoveInteract = true;
			SetGoMove = true;
		}else if (Distance < InteractionSqr){
			// Only the Activator, Door and Interactive tags are handled on arrival.
			if(HitTag == "Activator"){
				HitObject = Target;
				ActivatorExecute();
			}else if(HitTag == "Door"){
				HitObject = Target;
				DoorExecute();
			}else if(HitTag == "Interactive"){
				HitObject = Target;
				InteractionExecute();
			}
			GoMove = false;
			MoveInteract = false;
			Target = null;
			SetGoMove = false;
		}
	}
	
	void MoveToPosition(){
		// In the RPG style a right-drag orbits the camera, so ClickTimer separates a click,
		// released within 0.5 seconds, from a drag. A click on a collider tagged Ground sets a
		// flat target with y 0 and cancels any pending interaction walk.
		if(Input.GetMouseButton(1)) ClickTimer += Time.deltaTime;
		if(Input.GetMouseButtonUp(1) && ClickTimer < 0.5f){
			RaycastHit hit = default(RaycastHit);
			if(Physics.Raycast(PlayerCameraC.ScreenPointToRay(Input.mousePosition), out hit)){
				if(hit.collider.CompareTag("Ground")){
					if(MoveInteract){
						SetGoMove = false;
						MoveInteract = false;
					}
					MoveTo = new Vector3(hit.point.x, 0, hit.point.z);
					GoMove = true;
				}
			}
		}
		if(Input.GetMouseButtonUp(1)) ClickTimer = 0;
		if(GoMove){
			// While walking, MoveHelper looks at the target and only its yaw is copied to the
			// player, so the character turns without tilting. Shift runs, and the step interval is
			// half the manual one.
			MoveHelper.LookAt(MoveTo);
			ThisTransform.eulerAngles = new Vector3(ThisTransform.eulerAngles.x, MoveHelper.eulerAngles.y, ThisTransform.eulerAngles.z);
			if(Input.GetKey(KeyCode.LeftShift)){
				MoveSpeed = RunSpeed;
				SoundSpeed = SoundRunFreq * 0.5f;
				if(Run_F != null) PlayerAnimator.animation.CrossFade("Run_F");
			}else{
				MoveSpeed = WalkSpeed;
				SoundSpeed = SoundWalkFreq * 0.5f;
				if(Walk_F != null) PlayerAnimator.animation.CrossFade("Walk_F");
			}
			VerticalVelocity = MoveVector.y;
			MoveVector = Vector3.zero;
			MoveVector = new Vector3(0, VerticalVelocity, 1);
			MoveVector = ThisTransform.TransformDirection(MoveVector).normalized;
			FootStepSounds();
			if(EnableGravity) ApplyCnstGravity();
			ThisController.Move(MoveVector * MoveSpeed * Time.deltaTime);
			// Arrival is a horizontal squared distance under 0.03, about 0.17 units.
			float Distance = (new Vector3(ThisTransformPos.x, 0, ThisTransformPos.z) - MoveTo).sqrMagnitude;
			if(Distance < 0.03f) GoMove = false;
		}
		// Keyboard movement cancels the walk and any pending interaction.
		if(GoMove && Horizontal != 0 || Vertical != 0){
			GoMove = false;
			MoveTo = Vector3.zero;
			if(MoveInteract){
				SetGoMove = false;
				MoveInteract = false;
			}
		}
	}
	
	void UpdateController(){
		switch(ControllerStyle){
			// In first person the body turns to the smoothed yaw while pitch goes to the camera in
			// Shake_Lean_HeadBob.
			case controllerStyle.First_Person_Action:
			ProcessMouseInput();
			ThisTransform.eulerAngles = new Vector3(ThisTransform.eulerAngles.x, ProcessedMouse.x, ThisTransform.eulerAngles.z);
			if(StartTrans) Transition();
			Shake_Lean_HeadBob();
			if(AllowZoom) CameraZoom();
			if(EnableSway) WeaponSway();
			break;
			case controllerStyle.Third_Person_Action:
			ProcessMouseInput();
			ThisTransform.eulerAngles = new Vector3(ThisTransform.eulerAngles.x, ProcessedMouse.x, ThisTransform.eulerAngles.z);
			if(AllowZoom) CameraZoom();
			// C toggles the over-shoulder secondary offset when AllowSecOffsets is on. Entering it
			// saves the current follow distance in PreOccludedDistance, locks the dolly, resets
			// pitch and moves to SecondaryOffset.z; leaving restores that distance, the primary
			// rotation offset and the dolly lock, and sets pitch back to 20.
			if(Input.GetKeyUp(KeyCode.C) && AllowSecOffsets) EnableSecondaryOffset = !EnableSecondaryOffset;
			if(!EnableSecondaryOffset){
				if(SetupSecOffsets){
					RotOffset = PrimaryRotOffset;
					LockCameraDolly = LockPrimaryDolly;
					DesiredFollowDistance = PreOccludedDistance;
					CurFollowDistance = PreOccludedDistance;
					ProcessedMouse.y = 20;
					SetupSecOffsets = false;
				}
				RefDistanceLimit = FollowDistanceLimit;
				// The primary offset's z grows with the follow distance; UpdateTPAC uses only its
				// direction.
				Offset = new Vector3(PrimaryOffset.x, PrimaryOffset.y, -(PrimaryOffset.z + CurFollowDistance));
			}else{
				if(!SetupSecOffsets){
					PreOccludedDistance = CurFollowDistance;
					RotOffset = SecondaryRotOffset;
					ProcessedMouse.y = 0;
					LockCameraDolly = true;
					CurFollowDistance = SecondaryOffset.z;
					DesiredFollowDistance = SecondaryOffset.z;
					RefDistanceLimit.x = SecondaryOffset.z;
					SetupSecOffsets = true;
					Offset = new Vector3(SecondaryOffset.x, SecondaryOffset.y, -SecondaryOffset.z);
				}
				Offset = new Vector3(SecondaryOffset.x, SecondaryOffset.y, -SecondaryOffset.z);
			}
			if(EnableWeaponShake && ActiveWeapon != null){
				// Weapon shake is copied here so UpdateTPAC can add it to the camera angles.
				Shake = AWComp.Shake;
			}
			break;
			case controllerStyle.Third_Person_RPG:
			// The RPG camera orbits only while the right mouse button is held, leaving that
			// button's short clicks to MoveToPosition; a pending interaction walk is advanced
			// before click-to-move runs.
			RefDistanceLimit = FollowDistanceLimit;
			Offset = new Vector3(0, 0, -CurFollowDistance);
			if(Input.GetMouseButton(1)) ProcessMouseInput();
			if(SetGoMove) MoveToInteract();
			MoveToPosition();
			break;
			case controllerStyle.Isometric:
			ProcessMouseInput();
			// The player faces the ground point under the mouse found by the previous LateUpdate's
			// raycast, flattened to yaw only.
			ThisTransform.LookAt(IsoHitInfo.point);
			ThisTransform.eulerAngles = new Vector3(0, ThisTransform.eulerAngles.y, 0);
			break;
		}
	}
	
	void ProcessMouseInput(){
		// Raw mouse deltas accumulate into MouseInput, pitch is clamped, then both axes are
		// smoothed into ProcessedMouse; yaw is unbounded. Mouse Y is subtracted, so moving the
		// mouse up lowers pitch and looks up. A Mouse X of 0.5 at sensitivity 100 over a 0.02
		// second frame adds 1 degree.
		MouseInput.x += Input.GetAxis("Mouse X") * MouseSensitivity.x * Time.deltaTime;
		MouseInput.y -= Input.GetAxis("Mouse Y") * MouseSensitivity.y * Time.deltaTime;
		MouseInput.y = ClampAngle(MouseInput.y, CameraRotationLimit.y, CameraRotationLimit.x);
		ProcessedMouse.x = Mathf.SmoothDamp(ProcessedMouse.x, MouseInput.x, ref MSmoothV.x, MouseSmooth.x);
		ProcessedMouse.y = Mathf.SmoothDamp(ProcessedMouse.y, MouseInput.y, ref MSmoothV.y, MouseSmooth.y);
	}
	
	float ClampAngle(float angle, float min, float max){
		// Wraps by 360 once in either direction, then clamps: -370 becomes -10, which lies inside
		// the default -80 to 80.
		if(angle < -360) angle += 360;
		if(angle > 360) angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
	
	void Shake_Lean_HeadBob(){
		// rot keeps last frame's roll so the lean easing continues from it.
		Vector3 rot = PlayerCameraT.localEulerAngles;
		if(EnableWeaponShake && ActiveWeapon != null){
			Shake = AWComp.Shake;
			// Shake lifts the pitch by Shake.y and sets the camera's local yaw to Shake.x.
			PlayerCameraT.localEulerAngles = new Vector3(ProcessedMouse.y - Shake.y, Shake.x, rot.z);
		}else{
			PlayerCameraT.localEulerAngles = new Vector3(ProcessedMouse.y, PlayerCameraT.localEulerAngles.y, PlayerCameraT.localEulerAngles.z);
		}// ****LEANING****
		// Q leans left and E right: LeanDir slides the camera sideways toward minus or plus
		// LeanAmount while the roll turns toward plus or minus LeanAngle; with neither key both
		// return to zero. At the defaults the slide takes 0.5 / 4 = 0.125 seconds and the roll 3.5
		// / 22, about 0.16 seconds. MoveTowardsAngle copes with localEulerAngles reporting roll in
		// 0 to 360.
		if(EnableLean){
			if(Input.GetKey(KeyCode.Q)){
				LeanState = leanState.Lean_Left;
				LeanDir = Mathf.MoveTowards(LeanDir, -LeanAmount, LeanSpead * Time.deltaTime);
				float LeanAngles = Mathf.MoveTowardsAngle(rot.z, LeanAngle, LeanAngleSpeed * Time.deltaTime);
				PlayerCameraT.localEulerAngles = new Vector3(PlayerCameraT.localEulerAngles.x, PlayerCameraT.localEulerAngles.y, LeanAngles);
			}else if(Input.GetKey(KeyCode.E)){
				LeanState = leanState.Lean_Right;
				LeanDir = Mathf.MoveTowards(LeanDir, LeanAmount, LeanSpead * Time.deltaTime);
				float LeanAngles = Mathf.MoveTowardsAngle(rot.z, -LeanAngle,LeanAngleSpeed * Time.deltaTime);
				PlayerCameraT.localEulerAngles = new Vector3(PlayerCameraT.localEulerAngles.x, PlayerCameraT.localEulerAngles.y, LeanAngles);
			}else{
				LeanState = leanState.Center;
				LeanDir = Mathf.MoveTowards(LeanDir, 0, LeanSpead * Time.deltaTime);
				float LeanAngles = Mathf.MoveTowardsAngle(rot.z, 0, LeanAngleSpeed * Time.deltaTime);
				PlayerCameraT.localEulerAngles = new Vector3(PlayerCameraT.localEulerAngles.x, PlayerCameraT.localEulerAngles.y, LeanAngles);
			}
		}// ****HEADBOB****
		// Horizontal bob is a cosine and vertical bob runs at twice the frequency, tracing a
		// figure eight. BobWalkA's frequency 5 gives a horizontal period of 2π/5, about 1.26
		// seconds, and a vertical one of about 0.63. Bob runs on the ground, on a ladder, at the
		// surface or in water and stops in the air; with head bob off the last offset is kept.
		if(EnableHeadBob){
			if(IsGrounded || LastPoseState == poseState.Climbing){
				HeadBobPos = new Vector2(bobAmount.x * Mathf.Sin(Time.time * bobAmount.z + Mathf.PI/2), bobAmount.y * Mathf.Sin(Time.time * 2 * bobAmount.z));
			}else if(WaterSurface || Swimming){
				HeadBobPos = new Vector2(bobAmount.x * Mathf.Sin(Time.time * bobAmount.z + Mathf.PI/2), bobAmount.y * Mathf.Sin(Time.time * 2 * bobAmount.z));
			}else{
				HeadBobPos = Vector2.zero;
			}
		}
		// The camera's local position is rebuilt every frame from bob, lean and TransPos with z
		// fixed at 0, so any other change to it is overwritten.
		PlayerCameraT.localPosition = new Vector3(-HeadBobPos.x + LeanDir, HeadBobPos.y + TransPos, 0);
	}
	
	void CameraZoom(){
		// Holding the right button zooms to DefaultFov / ZoomAmount. With SmoothZoom, 60 to 48
		// degrees takes 12 / 80 = 0.15 seconds in and 12 / 110, about 0.11 seconds, back out.
		if(Input.GetMouseButton(1)){
			float Field = DefaultFov / ZoomAmount;
			if(SmoothZoom){
				PlayerCameraC.fieldOfView = Mathf.MoveTowards(PlayerCameraC.fieldOfView, Field, SmoothIn * Time.deltaTime);
			}else{
				PlayerCameraC.fieldOfView = Field;
			}
		}else if(SmoothZoom){
			PlayerCameraC.fieldOfView = Mathf.MoveTowards(PlayerCameraC.fieldOfView, DefaultFov, SmoothOut * Time.deltaTime);
		}else{
			PlayerCameraC.fieldOfView = DefaultFov;
		}
		// The weapon camera copies the field of view so the weapon keeps matching the world view.
		GUIWeaponCamera.fieldOfView = PlayerCameraC.fieldOfView;
	}
	
	void WeaponSway(){
		// Same figure-eight form as head bob, around AWStartPos, leaving z alone; SwayIdle's
		// frequency 0.8 gives a horizontal period of about 7.9 seconds.
		Vector2 sway = new Vector2(AWStartPos.x + SwayAmount.x * Mathf.Sin(Time.time * SwayAmount.z + Mathf.PI/2), AWStartPos.y + SwayAmount.y * Mathf.Sin(Time.time * 2 * SwayAmount.z));
		ActiveWeapon.localPosition = new Vector3(sway.x, sway.y, ActiveWeapon.localPosition.z);
	}
	
	void FootStepSounds(){
		// Runs only while the stored horizontal velocity is non-zero. A random clip is picked from
		// the set for the pose on every call; a null entry in the ground set keeps the previous
		// clip, while in the ladder and swim sets it clears FootSound.
		if(MoveVector.x != 0 || MoveVector.z != 0){
			int RandomIndex;
			if(PoseState < poseState.Climbing){
				if(FSGround.Length > 0){
					RandomIndex = UnityEngine.Random.Range(0, FSGround.Length);
					if(FSGround[RandomIndex] != null) FootSound = FSGround[RandomIndex];
				}
			}else if(PoseState == poseState.Climbing){
				if(FSLadder.Length > 0){
					RandomIndex = UnityEngine.Random.Range(0, FSLadder.Length);
					if(FSLadder[RandomIndex] != null) FootSound = FSLadder[RandomIndex]; else FootSound = null;
				}else{
					FootSound = null;
				}
			}else if(PoseState == poseState.Swimming && WaterSurface){
				if(FSSwimS.Length > 0){
					RandomIndex = UnityEngine.Random.Range(0, FSSwimS.Length);
					if(FSSwimS[RandomIndex] != null) FootSound = FSSwimS[RandomIndex]; else FootSound = null;
				}else{
					FootSound = null;
				}
			}else if(PoseState == poseState.Swimming && !WaterSurface){
				if(FSSwimU.Length > 0){
					RandomIndex = UnityEngine.Random.Range(0, FSSwimU.Length);
					if(FSSwimU[RandomIndex] != null) FootSound = FSSwimU[RandomIndex]; else FootSound = null;
				}else{
					FootSound = null;
				}
			}
			// footTime counts up and a step plays once it reaches SoundSpeed, then restarts from
			// zero: SoundWalkFreq 1.25 gives a step about every 1.25 seconds, SoundRunFreq 0.6
			// about every 0.6.
			if(footTime >= SoundSpeed){
				if(FootSound != null) audio.PlayOneShot(FootSound);
				footTime = 0;
			}else{
				footTime += Time.deltaTime;
			}
		}
	}
	
	void LateUpdate(){
		// Runs after every Update, so the camera follows the position this frame's moves produced.
		// The third-person steps keep this order: safe points fill NearDistance and MaxDistance,
		// occlusion turns them into follow distances, the follow-distance step eases them, and
		// placement uses the result.
		CameraTRPos = CameraTargetRef.position;
		PlayerCameraPos = PlayerCameraT.position;
		switch(ControllerStyle){
			case controllerStyle.First_Person_Action:
			InteractionReticule();
			break;
			case controllerStyle.Third_Person_Action:
			CheckCameraSafePoints();
			CheckCameraOcclustion();
			UpdateCameraFollowDistance();
			UpdateTPAC();
			InteractionReticule();
			break;
			case controllerStyle.Third_Person_RPG:
			CheckCameraSafePoints();
			CheckCameraOcclustion();
			UpdateCameraFollowDistance();
			UpdateTPRPGC();
			InteractionRPGMouse();
			break;
			case controllerStyle.Isometric:
			UpdateTPIC();
			InteractionISOMouse();
			break;
		}
	}
	void CheckCameraSafePoints(){
		// NearDistance becomes the nearest hit on lines from the camera target to each near-plane
		// corner and to the camera, or -1 if none hits. MaxDistance probes backward from each
		// corner by the distance the camera still has to move out and stays RefDistanceLimit.x
		// when nothing is there. With DesiredFollowDistance 5 and CurFollowDistance 3, each probe
		// reaches 2 units behind its corner.
		Vector3 UL = CameraClipUL.position;
		Vector3 LL = CameraClipLL.position;
		Vector3 UR = CameraClipUR.position;
		Vector3 LR = CameraClipLR.position;
		Vector3 FollowPosOffset = default(Vector3);
		RaycastHit HitCCDistance = default(RaycastHit);
		RaycastHit HitCCDistance2 = default(RaycastHit);
		NearDistance = -1;
		MaxDistance = RefDistanceLimit.x;
		if(!IsOccluded){
			FollowPosOffset = PlayerCameraT.forward * -(DesiredFollowDistance - CurFollowDistance);
		}else{
			// While occluded the probe length is measured to the remembered PreOccludedDistance
			// instead.
			FollowPosOffset = PlayerCameraT.forward * -(PreOccludedDistance - CurFollowDistance);
		}
		if(ShowCameraDebug){
			Debug.DrawLine(CameraTRPos, PlayerCameraPos + PlayerCameraT.forward * -PlayerCameraC.nearClipPlane, Color.red);
			Debug.DrawLine(CameraTRPos, UL, Color.green);
			Debug.DrawLine(CameraTRPos, LL, Color.green);
			Debug.DrawLine(CameraTRPos, UR, Color.green);
			Debug.DrawLine(CameraTRPos, LR, Color.green);
			Debug.DrawLine(CameraTRPos, UR, Color.green);
			Debug.DrawLine(CameraTRPos, LR, Color.green);
			Debug.DrawLine(CameraTRPos, LL, Color.green);
			Debug.DrawLine(CameraTRPos, UL, Color.green);
			Debug.DrawLine(CameraTRPos, UL + FollowPosOffset, Color.blue);
			Debug.DrawLine(CameraTRPos, UR + FollowPosOffset, Color.blue);
			Debug.DrawLine(CameraTRPos, LL + FollowPosOffset,Color.blue);
			Debug.DrawLine(CameraTRPos, LR + FollowPosOffset, Color.blue);
		}
		if(Physics.Linecast(CameraTRPos, UL, out HitCCDistance, CLayerMask)){
			NearDistance = HitCCDistance.distance;
		}
		if(Physics.Linecast(CameraTRPos, LL, out HitCCDistance, CLayerMask)){
			if(HitCCDistance.distance < NearDistance || NearDistance == -1){
				NearDistance = HitCCDistance.distance;
			}
		}
		if(Physics.Linecast(CameraTRPos, UR, out HitCCDistance, CLayerMask)){
			if(HitCCDistance.distance < NearDistance || NearDistance == -1){
				NearDistance = HitCCDistance.distance;
			}
		}
		if(Physics.Linecast(CameraTRPos, LR, out HitCCDistance, CLayerMask)){
			if(HitCCDistance.distance < NearDistance || NearDistance == -1){
				NearDistance = HitCCDistance.distance;
			}
		}
		if(Physics.Linecast(CameraTRPos, PlayerCameraPos, out HitCCDistance, CLayerMask)){
			if(HitCCDistance.distance < NearDistance || NearDistance == -1){
				NearDistance = HitCCDistance.distance;
			}
		}
		if(Physics.Linecast(UL, UL + FollowPosOffset, out HitCCDistance2, CLayerMask)){
			MaxDistance = HitCCDistance2.distance;
		}
		if(Physics.Linecast(UR, UR + FollowPosOffset, out HitCCDistance2, CLayerMask)){
			// RefDistanceLimit.x doubles as the no-hit marker, so the first hit always replaces it
			// and later hits only when shorter.
			if(HitCCDistance2.distance < MaxDistance || MaxDistance == RefDistanceLimit.x){
				MaxDistance = HitCCDistance2.distance;
			}
		}
		if(Physics.Linecast(LL, LL + FollowPosOffset, out HitCCDistance2, CLayerMask)){
			if(HitCCDistance2.distance < MaxDistance || MaxDistance == RefDistanceLimit.x){
				MaxDistance = HitCCDistance2.distance;
			}
		}
		if(Physics.Linecast(LR, LR + FollowPosOffset, out HitCCDistance2, CLayerMask)){
			if(HitCCDistance2.distance < MaxDistance || MaxDistance == RefDistanceLimit.x){
				MaxDistance = HitCCDistance2.distance;
			}
		}
	}
	void CheckCameraOcclustion(){
		// An obstruction nearer than the current distance, with the camera above its minimum,
		// snaps both distances to the hit at once, saving the pre-occlusion distance the first
		// time.
		if(NearDistance != -1 && CurFollowDistance > RefDistanceLimit.y && CurFollowDistance > NearDistance){
			if(!IsOccluded){
				PreOccludedDistance = DesiredFollowDistance;
				IsOccluded = true;
			}
			CurFollowDistance = NearDistance;
			DesiredFollowDistance = NearDistance;
		}
		// Once the line is clear the camera steps out by OcclusionStepOut per frame: freely when
		// nothing lies behind, and only while short of MaxDistance when something does. With no
		// obstacles it climbs back to PreOccludedDistance and stops being occluded; from 2 toward
		// 5 units that is about 30 steps of 0.1.
		if(IsOccluded){
			if(NearDistance == -1){
				if(MaxDistance == RefDistanceLimit.x){
					if(CurFollowDistance + OcclusionStepOut < PreOccludedDistance){
						DesiredFollowDistance += OcclusionStepOut;
					}else{
						DesiredFollowDistance = PreOccludedDistance;
					}
				}else{
					if(DesiredFollowDistance < MaxDistance && CurFollowDistance + OcclusionStepOut < PreOccludedDistance){
						DesiredFollowDistance += OcclusionStepOut;
					}
				}
			}
			if(DesiredFollowDistance >= PreOccludedDistance) IsOccluded = false;
		}
	}
	void UpdateCameraFollowDistance(){
		if(!LockCameraDolly){
			// The scroll wheel moves DesiredFollowDistance within the limits; while occluded it
			// changes the remembered PreOccludedDistance instead, capped only from above. A scroll
			// of 0.1 at MouseSensitivity.z 5 brings the camera 0.5 units closer.
			if(Input.GetAxis("Mouse ScrollWheel") > 0.01f || Input.GetAxis("Mouse ScrollWheel") < -0.01f){
				if(!IsOccluded){
					DesiredFollowDistance = Mathf.Clamp(DesiredFollowDistance - Input.GetAxis("Mouse ScrollWheel") * MouseSensitivity.z, RefDistanceLimit.y, RefDistanceLimit.x);
				}else{
					PreOccludedDistance -= Input.GetAxis("Mouse ScrollWheel") * MouseSensitivity.z;
					if(PreOccludedDistance > RefDistanceLimit.x) PreOccludedDistance = RefDistanceLimit.x;
				}
			}
		}
		// Step-outs and scroll changes alter only DesiredFollowDistance; CurFollowDistance eases
		// toward it with a smoothing time of FollowSmoothing, 0.2 seconds by default.
		CurFollowDistance = Mathf.SmoothDamp(CurFollowDistance, DesiredFollowDistance, ref FollowVel, FollowSmoothing);
		if(CurFollowDistance < FadeDistance){
			PlayerRenderer.GetComponent<Renderer>().enabled = false;
		}else{
			PlayerRenderer.GetComponent<Renderer>().enabled = true;
		}
	}
	void UpdateTPAC(){
		// The offset is rotated by camera pitch and the player's yaw, but only its direction is
		// kept and the length becomes CurFollowDistance. For the secondary offset (0.83, 0.5,
		// -1.61), whose length is about 1.88, the camera ends up 1.61 units from the target along
		// that direction.
		Quaternion Rotation = Quaternion.Euler(ProcessedMouse.y, ThisTransform.eulerAngles.y, 0);
		Vector3 CharOffset = Rotation * new Vector3(Offset.x, Offset.y, Offset.z) + CameraTRPos;
		Vector3 Heading = (CharOffset - CameraTRPos).normalized;
		PlayerCameraT.position = CameraTRPos + Heading * CurFollowDistance;
		// Rotation offsets and weapon shake change the look direction after the position is set,
		// so they tilt the view without moving the camera.
		PlayerCameraT.eulerAngles = new Vector3(Rotation.eulerAngles.x - RotOffset.x - Shake.y, Rotation.eulerAngles.y - RotOffset.y + Shake.x, 0);
	}
	void UpdateTPRPGC(){
		// Same placement as UpdateTPAC but yaw comes from the mouse rather than the player; while
		// there is keyboard input the player turns to the camera's yaw, so movement keys act
		// relative to the view.
		Quaternion Rotation = Quaternion.Euler(ProcessedMouse.y, ProcessedMouse.x, 0);
		Vector3 CharOffset = Rotation * new Vector3(Offset.x, Offset.y, Offset.z) + CameraTRPos;
		Vector3 Heading = (CharOffset - CameraTRPos).normalized;
		PlayerCameraT.position = CameraTRPos + Heading * CurFollowDistance;
		PlayerCameraT.eulerAngles = new Vector3(Rotation.eulerAngles.x - RotOffset.x, Rotation.eulerAngles.y - RotOffset.y, 0);
		if(Vertical != 0 || Horizontal != 0){
			ThisTransform.eulerAngles = new Vector3(ThisTransform.eulerAngles.x, PlayerCameraT.eulerAngles.y, ThisTransform.eulerAngles.z);
		}
	}
	void UpdateTPIC(){
		// Fixed pitch of IsoAngle and zero world yaw. With IsoAngle 45 and IsoDistance 10 the
		// camera sits about 7.07 units above the target and 7.07 units behind it along world z.
		Quaternion Rotation = Quaternion.Euler(IsoAngle, 0, 0);
		Vector3 CharOffset = Rotation * new Vector3(Offset.x, Offset.y, Offset.z) + CameraTRPos;
		Vector3 Heading = (CharOffset - CameraTRPos).normalized;
		PlayerCameraT.position = CameraTRPos + Heading * IsoDistance;
		PlayerCameraT.eulerAngles = new Vector3(Rotation.eulerAngles.x, Rotation.eulerAngles.y, 0);
	}
	void InteractionReticule(){
		// Rays go 100 units along the camera's forward, and a hit on a Player-tagged collider
		// counts as a miss. Distance is the squared distance from the player, not the camera. Each
		// interactive tag changes the reticule within StartInteract and runs its action on F or
		// Return within InteractionRange.
		if(Physics.Raycast(PlayerCameraPos, PlayerCameraT.forward, out HitInfo, 100, ILayerMask) && HitInfo.collider.tag != "Player"){
			AimPos = HitInfo.point;
			HitTag = HitInfo.collider.tag;
			Distance = (ThisTransformPos - HitInfo.point).sqrMagnitude;
			if(HitTag == "Activator"){
				if(Distance < StartIntSqr){
					InteractiveReticule();
				}else{
					DefaultReticule();
				}
				if(Distance < InteractionSqr){
					if(Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Return)){
						HitObject = HitInfo.transform;
						ActivatorExecute();
					}
				}
			}else if(HitTag == "Door"){
				if(Distance < StartIntSqr){
					InteractiveReticule();
				}else{
					DefaultReticule();
				}
				if(Distance < InteractionSqr){
					if(Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Return)){
						HitObject = HitInfo.transform;
						DoorExecute();
					}
				}
			}else if(HitTag == "Interactive"){
				if(Distance < StartIntSqr){
					InteractiveReticule();
				}else{
					DefaultReticule();
				}
				if(Distance < InteractionSqr){
					if(Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Return)){
						HitObject = HitInfo.transform;
						InteractionExecute();
					}
				}
			}else if(HitTag == "Item"){
				if(Distance < StartIntSqr){
					InteractiveReticule();
				}else{
					DefaultReticule();
				}
				if(Distance < InteractionSqr){
					if(Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Return)){
						HitObject = HitInfo.transform;
						AddToInventory();
					}
				}
			}else{
				DefaultReticule();
			}
		}else{
			// On a miss the aim point is placed 100 units ahead and the reticule is left as it
			// was.
			AimPos = PlayerCameraPos + PlayerCameraT.forward * 100;
		}
		if(DisplayInteractDebug) Debug.DrawLine(PlayerCameraPos, AimPos, Color.red);
	}
	void InteractionRPGMouse(){
		// Rays go from the mouse position, up to 1000 units. A right-click on a tagged object acts
		// at once when in range; otherwise it records the hit point and starts MoveToInteract to
		// walk there first.
		Ray ray = PlayerCameraC.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out HitInfo, 1000, ILayerMask)){
			HitTag = HitInfo.collider.tag;
			Distance = (ThisTransformPos - HitInfo.point).sqrMagnitude;
			if(HitTag == "Activator"){
				InteractiveReticule();
				if(Input.GetMouseButtonDown(1)){
					HitObject = HitInfo.transform;
					if(Distance < InteractionSqr){
						ActivatorExecute();
					}else{
						GoToPos = HitInfo.point;
						MoveToInteract();
					}
				}
			}else if(HitTag == "Door"){
				InteractiveReticule();
				if(Input.GetMouseButtonDown(1)){
					HitObject = HitInfo.transform;
					if(Distance < InteractionSqr){
						DoorExecute();
					}else{
						GoToPos = HitInfo.point;
						MoveToInteract();
					}
				}
			}else if(HitTag == "Interactive"){
				InteractiveReticule();
				if(Input.GetMouseButtonDown(1)){
					HitObject = HitInfo.transform;
					if(Distance < InteractionSqr){
						InteractionExecute();
					}else{
						GoToPos = HitInfo.point;
						MoveToInteract();
					}
				}
			}else if(HitTag == "Item"){
				InteractiveReticule();
				if(Input.GetMouseButtonDown(1)){
					HitObject = HitInfo.transform;
					if(Distance < InteractionSqr){
						AddToInventory();
					}else{
						GoToPos = HitInfo.point;
						MoveToInteract();
					}
				}
			}else{
				DefaultReticule();
			}
		}
		if(DisplayInteractDebug) Debug.DrawLine(CameraTarget3P.position, HitInfo.point, Color.red);
	}
	void InteractionISOMouse(){
		Ray ray = PlayerCameraC.ScreenPointToRay(Input.mousePosition);
		// A separate ray against layer mask 1 << 14 records the point the player turns to face;
		// UpdateController reads it next frame. Unlike the RPG style, clicks on objects out of
		// range do nothing.
		Physics.Raycast(ray, out IsoHitInfo, 1000, 1 << 14);
		if(Physics.Raycast(ray, out HitInfo, 1000, ILayerMask)){
			HitTag = HitInfo.collider.tag;
			if(HitTag == "Activator"){
				InteractiveReticule();
				if(Input.GetMouseButtonDown(1)){
					Distance = (ThisTransformPos - HitInfo.point).sqrMagnitude;
					if(Distance < InteractionSqr){
						HitObject = HitInfo.transform;
						ActivatorExecute();
					}
				}
			}else if(HitTag == "Door"){
				InteractiveReticule();
				if(Input.GetMouseButtonDown(1)){
					Distance = (ThisTransformPos - HitInfo.point).sqrMagnitude;
					if(Distance < InteractionSqr){
						HitObject = HitInfo.transform;
						DoorExecute();
					}
				}
			}else if(HitTag == "Interactive"){
				InteractiveReticule();
				if(Input.GetMouseButtonDown(1)){
					Distance = (ThisTransformPos - HitInfo.point).sqrMagnitude;
					if(Distance < InteractionSqr){
						HitObject = HitInfo.transform;
						InteractionExecute();
					}
				}
			}else if(HitTag == "Item"){
				InteractiveReticule();
				if(Input.GetMouseButtonDown(1)){
					Distance = (ThisTransformPos - HitInfo.point).sqrMagnitude;
					if(Distance < InteractionSqr){
						HitObject = HitInfo.transform;
						AddToInventory();
					}
				}
			}else{
				DefaultReticule();
			}
		}
		if(DisplayInteractDebug) Debug.DrawLine(CameraTarget3P.position, HitInfo.point, Color.red);
	}
	void ActivatorExecute(){
		((FX_Activator)HitObject.GetComponent(typeof(FX_Activator))).ToggleActive();
	}
	void DoorExecute(){
		// A door with a linked activator is handled only through that activator, and only when its
		// ActStyle is Passive; without one the door's own DoorManagerUser runs.
		GameObject DoorA = ((FX_Door)HitObject.GetComponent(typeof(FX_Door))).Activator;
		if(DoorA != null){
			if(((FX_Activator)DoorA.GetComponent(typeof(FX_Activator))).ActStyle == actStyle.Passive) ((FX_Activator)DoorA.GetComponent(typeof(FX_Activator))).TogglePassive();
		}else{
			((FX_Door)HitObject.GetComponent(typeof(FX_Door))).DoorManagerUser();
		}
	}
	void InteractionExecute(){
		((FX_Object_Properties)HitObject.GetComponent(typeof(FX_Object_Properties))).Interactive();
	}
	void InteractiveReticule(){
		// The GUITexture reticule exists only for the two action styles, so this relies on both
		// ordering before Third_Person_RPG. Beyond InteractionSqr the colour is ReticuleColorDI
		// while still within StartIntSqr and ReticuleColorD further out; within reach it is
		// ReticuleColorI.
		if(ControllerStyle < controllerStyle.Third_Person_RPG){
			if(Distance > InteractionSqr){
				if(Distance < StartIntSqr){
					ReticuleActive.color = ReticuleColorDI;
				}else{
					ReticuleActive.color = ReticuleColorD;
				}
			}else{
				ReticuleActive.color = ReticuleColorI;
			}
		}
		// The texture changes only with the Replace_Texture option, while cursor styles swap
		// CursorActive unconditionally. Ladder reuses the Interactive texture, and other tags
		// leave the texture as it is.
		if(HitTag == "Activator"){
			if(ControllerStyle < controllerStyle.Third_Person_RPG){
				if(ReticuleOpt == reticuleOpt.Replace_Texture){
					if(ReticuleIntA != null && ReticuleActive != ReticuleIntA){
						ReticuleActive.texture = ReticuleIntA;
					}
				}
			}else{
				CursorActive = ReticuleIntA;
			}
		}else if(HitTag == "Door"){
			if(ControllerStyle < controllerStyle.Third_Person_RPG){
				if(ReticuleOpt == reticuleOpt.Replace_Texture){
					if(ReticuleIntD != null && ReticuleActive != ReticuleIntD){
						ReticuleActive.texture = ReticuleIntD;
					}
				}
			}else{
				CursorActive = ReticuleIntD;
			}
		}else if(HitTag == "Interactive"){
			if(ControllerStyle < controllerStyle.Third_Person_RPG){
				if(ReticuleOpt == reticuleOpt.Replace_Texture){
					if(ReticuleIntI != null && ReticuleActive != ReticuleIntI){
						ReticuleActive.texture = ReticuleIntI;
					}
				}
			}else{
				CursorActive = ReticuleIntI;
			}
		}else if(HitTag == "Ladder"){
			if(ControllerStyle < controllerStyle.Third_Person_RPG){
				if(ReticuleOpt == reticuleOpt.Replace_Texture){
					if(ReticuleIntI != null && ReticuleActive != ReticuleIntI){
						ReticuleActive.texture = ReticuleIntI;
					}
				}
			}else{
				CursorActive = ReticuleIntI;
			}
		}
	}
	void DefaultReticule(){
		if(ControllerStyle < controllerStyle.Third_Person_RPG){
			// Restores the default texture and colour on every call.
			if(ReticuleActive != ReticuleDefault) ReticuleActive.texture = ReticuleDefault;
			ReticuleActive.color = ReticuleColorD;
		}else{
			CursorActive = ReticuleDefault;
		}
	}
	void OnGUI(){
		if(ControllerStyle >= controllerStyle.Third_Person_RPG){
			// Cursor styles draw CursorActive as a 32-pixel square centred on the mouse; GUI
			// coordinates start at the top left, unlike Input.mousePosition.
			GUI.DrawTexture(new Rect(Event.current.mousePosition.x - 16, Event.current.mousePosition.y - 16, 32, 32), CursorActive);
		}
	}
	void OnTriggerEnter(Collider other){
		// Only the first overlapping ladder is kept as ClimbSurface until it is cleared on exit.
		// Entering a ladder or water drops the secondary offset.
		if(other.CompareTag("Ladder")){
			if(ClimbSurface == null) ClimbSurface = other.collider.transform;
			if(ControllerStyle == controllerStyle.Third_Person_Action && AllowSecOffsets) EnableSecondaryOffset = false;
			LastPoseState = poseState.Climbing;
		}
		if(other.CompareTag("WaterSurface")){
			WaterSurface = true;
			// The surface height is the trigger's transform y, so its pivot must sit at the water
			// line.
			WaterSurfaceL = other.transform.position.y;
			if(AllowSecOffsets) EnableSecondaryOffset = false;
		}
	}
	void OnTriggerStay(Collider other){
		if(other.CompareTag("Water")){
			// Runs each physics step inside Water, holding the swim pose and zeroing vertical
			// velocity so fall speed is not carried in.
			Swimming = true;
			LastPoseState = poseState.Swimming;
			MoveVector.y = 0;
			if(AllowSecOffsets) EnableSecondaryOffset = false;
		}
	}
	void OnTriggerExit(Collider other){
		if(other.CompareTag("Ladder")){
			// Leaving a ladder goes straight to Standing, even in mid-air; SetPoseState switches
			// to Falling once descent passes 7 units per second.
			ClimbSurface = null;
			LastPoseState = poseState.Standing;
		}
		if(other.CompareTag("WaterSurface")){
			WaterSurface = false;
			// Leaving the surface returns a swimming player to standing once grounded.
			if(LastPoseState == poseState.Swimming && IsGrounded) LastPoseState = poseState.Standing;
		}
		if(other.CompareTag("Water")){
			// Leaving Water clears Swimming but keeps the swim pose until the WaterSurface exit or
			// pose input changes it.
			Swimming = false;
		}
	}
	void AddToInventory(){
	}
}
