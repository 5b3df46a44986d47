/*
 * Fires a hitscan weapon: each Update reads aim input, cycles and applies the shooting style, and
 * counts down a shot timer that gates every shot. Awake picks layer masks from the root character
 * controller's style, then Setup normalizes the fire mode and scatter and SetupLaser configures
 * the pointer. A shot goes from WeaponManager, which spends ammo and reloads, to WeaponShoot,
 * which casts, aims the muzzle and spawns projectile, flash, shell and sound; CheckTags picks a
 * hit effect and decal by material and damages destructible targets. Ammo counters are static, so
 * every instance and the pickup script share them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FX_Weapon_Linecast : MonoBehaviour
{
	public enum shootingStyle{Single, Burst_X3, Auto};
	public enum allowShootingStyle{Single_Only, Burst_X3_Only, Auto_Only, Single_Burst_X3, Single_Auto, Burst_X3_Auto, Single_Burst_X3_Auto};
	public enum layerState{Player_FPA_Layer, Player_TPARPG_Layer, AI_Layer, Default_Layer};
	public bool UsingFXCamera = false;
	public Transform PlayerCamera;
	public layerState LayerState;
	Transform ThisTransform;
	
	/// <summary>
	/// Static, so clip count, clip size and rounds in the clip are shared by every weapon instance
	/// and by the ammo pickup.
	/// </summary>
	[System.NonSerialized]
	static public int ClipCount = 5;
	[System.NonSerialized]
	static public int ShotsPerClip = 30;
	/// <summary>
	/// Static initializers run in text order, so this starts at ShotsPerClip's value, 30.
	/// </summary>
	[System.NonSerialized]
	static public int CurShotCount = ShotsPerClip;
	/// <summary>
	/// Seconds until the next shot may fire; WeaponManager fires only when it is exactly zero.
	/// </summary>
	float ShotTimer = 0;
	int BurstCount = 0;
	bool StartBurst;
	
	//Shooting Vars
	public bool CameraOnly = false;
	public allowShootingStyle AllowShootingStyle;
	public shootingStyle ShootingStyle;
	public float Range = 1000;
	
	//Shot Scatter
	public float ShotScatter = .005f;
	public float AccuracyBoost = 2;
	public float AccuracyPenitly = 2;
	float ShotScatterDefault;
	float ShotScatterBoost;
	float ShotScatterPenitly;
	
	//Rate of fire & Dmg & Reload
	public float RateOfFire = .1f; // fire rate in seconds e.g. 60RPM / .1f = 600 RPM
	public float ReloadTime = 1.5f;
	public float DamageAmount = 5;
	
	//Recoil
	public bool EnableRecoil = false;
	public Vector2 Shake;
	public float RecoilAmount = 0;
	public float RecoilBack = .075f; // Recoil kick back amount
	public float RecoilPullUp = 15;
	public float RecoilSpeed = 1;
	public float MaxPull = 5;
	public float RecoilShake = .25f;
	public float RecoverSpeed = 10;
	
	//Muzzle Flash & Recoil 
	public int AmoCount;
	public Transform WeaponMuzzle;			// Projectile - Muzzle Flash spawn position
	public Transform WeaponChamber;			// Muzzle EjectPort - Shell Eject Spawn Position

	//Tracer & Tagert IFF 
	public bool AlternateTracer = false;
	public int Tracer = 1;
	
	//Effects & Particles
	public GameObject ProjectilePrimary;	// Invisible Armor Pierceing Bullet w/ Raycast etc..
	public GameObject ProjectileSecondary;	// Visable Tracer Bullet / Optional
	public GameObject EffectMuzzleFlash;
	public GameObject EffectRoundEject;
	GameObject HitEffect;
	GameObject HitDecal;
	public GameObject HitEffectDefault;
	public GameObject HitDecalDefault;
	public GameObject HitEffectNPC;
	public GameObject HitEffectConcrete;
	public GameObject HitEffectEnergy;
	public GameObject HitEffectGlass;
	public GameObject HitEffectGround;
	public GameObject HitEffectMetal;
	public GameObject HitEffectWater;
	public GameObject HitEffectWood;
	public GameObject[] HitDecalConcrete = new GameObject[0]; 
	public GameObject[] HitDecalGlass = new GameObject[0]; 
	public GameObject[] HitDecalGround = new GameObject[0]; 
	public GameObject[] HitDecalMetal = new GameObject[0]; 
	public GameObject[] HitDecalNPC = new GameObject[0]; 
	public GameObject[] HitDecalWood = new GameObject[0]; 

	
	public float HEDefaultOff = .01f; 	// default offeset for hit effect instantiating
		
	//Sounds
	public AudioClip SoundShoot;		// Shoot Sound
	public AudioClip SoundReload;		// Reload Sound
	public AudioClip SoundOutOfAmmo;	// Out Of Ammo Sound
	public AudioClip SoundRoundEject;	// Exit Port Sound fx
	public AudioClip SoundClipEject;	// Sound fx
	public AudioClip SoundClipInsert;	// Sound fx
	public AudioClip SoundActionBolt;	// Sound fx
	
	// Player Laser Pointer
	public bool EnableLaser = false;
	public Transform LaserEmitter;
	public float LaserRange = 100;
	public Transform LaserDot;
	RaycastHit HitInfo;
	FX_Object_Properties HitComp;
	Vector3 HitPoint;
	Vector3 AimPos;
	/// <summary>
	/// Inverted bit masks: the weapon cast uses IgnoreLayer and the player laser uses LaserLayer,
	/// each hitting every layer but the listed ones.
	/// </summary>
	LayerMask IgnoreLayer;
	LayerMask LaserLayer;
	/// <summary>
	/// Lowest and highest style integers the cycle key may select, set by Setup.
	/// </summary>
	int Start;
	int End;
	/// <summary>
	/// Cast from the root controller's ControllerStyle, zero when none is found; branches treat 0
	/// and 1 as first/third person, 2 as RTS and 3 as AI.
	/// </summary>
	int ControllerState;
	int TCount= 0; // Tracer Count
	bool StartRecoil = false;
	/// <summary>
	/// Set once recoil has settled and cleared by the next shot, so UpdateRecoil's reset runs once
	/// per recovery.
	/// </summary>
	bool SetRecover = false;
	Vector3 StartPOS;
	LineRenderer LR;
	
	/// <summary>
	/// Layer setup must come before Setup and SetupLaser, because both read ControllerState and the
	/// laser uses the masks chosen here.
	/// </summary>
	public virtual void Awake () // Instatiate  Stuff
	{
		ThisTransform = transform;
		StartPOS = ThisTransform.position;
		if(UsingFXCamera)
		{
			// Without FX_Character_Controller on the root, the default layers are used and
			// PlayerCamera keeps the one set on this weapon.
			FX_Character_Controller fxcc = (FX_Character_Controller)ThisTransform.root.GetComponent(typeof(FX_Character_Controller)); 
			if(fxcc != null) ControllerState = (int)fxcc.ControllerStyle;

			// Only a Player-tagged root changes layers here, style 0 getting the first-person
			// setup and every other style the third-person one.
			if(ThisTransform.root.tag == "Player")
			{
				if(fxcc != null)
				{
					if(ControllerState == 0 ) // check controller input from character  
						SetPlayerLayerFPA(); 
					else 
						SetPlayerLayerTPARPG(); 
				}
				else{ // reset to defaults
					SetDefaultLayer();
				}
			}
			
			if(fxcc != null) PlayerCamera = fxcc.PlayerCameraT;
		}
		
		Setup();
		SetupLaser();
	}
	
	public virtual void Setup () 
	{
		// With recoil on, first and third person styles halve the scatter, e.g. 0.005 becomes
		// 0.0025, before the derived scatter values are computed from it.
		if(ControllerState <= 1)
			if(EnableRecoil)
				ShotScatter *= .5f;
		
		if(AlternateTracer)
		{
			TCount = Tracer;
		}
		
		// Single-style options force that style; mixed options set the range the cycle key walks
		// and pull an out-of-range inspector style back into it.
		if(AllowShootingStyle == allowShootingStyle.Single_Only)
			ShootingStyle = shootingStyle.Single; 
		else if(AllowShootingStyle == allowShootingStyle.Burst_X3_Only)
			ShootingStyle = shootingStyle.Burst_X3; 
		else if(AllowShootingStyle == allowShootingStyle.Auto_Only)
			ShootingStyle = shootingStyle.Auto; 
		else
		{
			if(AllowShootingStyle == allowShootingStyle.Single_Burst_X3)
			{
				Start = 0; End = 1;
				if((int)ShootingStyle > End) 
					ShootingStyle = (shootingStyle)Start; // cyles the enum number from start to end integer					
			}
			else if(AllowShootingStyle == allowShootingStyle.Single_Auto)
			{
				Start = 0; End = 2;	
				if(ShootingStyle == shootingStyle.Burst_X3) 
					ShootingStyle = (shootingStyle)Start; 				
			}
			else if(AllowShootingStyle == allowShootingStyle.Single_Burst_X3_Auto)
			{
				Start = 0; End = 2;	
			}
			else if(AllowShootingStyle == allowShootingStyle.Burst_X3_Auto)
			{
				Start = 1; End = 2;
				if((int)ShootingStyle < Start) ShootingStyle = (shootingStyle)Start; 	// cyles the enum number from start to end integer				
			}		
		}
		
		ShotScatterDefault = ShotScatter;
		ShotScatterBoost = ShotScatterDefault/AccuracyBoost;
		ShotScatterPenitly = ShotScatterDefault/AccuracyPenitly;
		
		AmoCount = (ClipCount*ShotsPerClip) + CurShotCount;
		StartPOS = ThisTransform.localPosition;
	}
	
	public virtual void SetupLaser () 
	{		
		// The AI style always turns the laser line on with the dot hidden, RTS and third person
		// always turn it off, and first person keeps the inspector setting with the dot shown.
		// LaserDot must be assigned for styles 1 to 3, and a LineRenderer must sit on this object
		// whenever the laser ends up enabled.
		if(ControllerState == 3)
		{
			EnableLaser = true;
			LaserDot.gameObject.active = false;
		}
		if(ControllerState == 1 || ControllerState == 2)
		{
			EnableLaser = false;
			LaserDot.gameObject.active = false;
		}
		
		if(EnableLaser)
		{	
			if(ControllerState == 0)
				LaserDot.gameObject.active = true;
			
			LR = (LineRenderer)this.gameObject.GetComponent( typeof( LineRenderer));
			LR.SetVertexCount(2);
			LR.SetWidth(.05f, .05f);
			LR.SetColors(Color.red, Color.red);
		}
	}
	
	public virtual void SetPlayerLayerFPA () 
	{
		LayerState = layerState.Player_FPA_Layer;
		transform.gameObject.layer = 12;	
		// Each listed layer index becomes one bit; inverting the union lets casts hit every other
		// layer.
		var excludeThese1 = (1 << 2) | (1 << 9) | (1 << 10) | (1 << 12) | (1 << 15); // ignore layers listed
		excludeThese1 = ~excludeThese1; IgnoreLayer = excludeThese1; // Inverts layers selection
		var excludeThese2 = (1 << 2) | (1 << 4) | (1 << 9) | (1 << 10) | (1 << 12) | (1 << 15); // ignore layers listed
		excludeThese2 = ~excludeThese2; LaserLayer = excludeThese2; // Inverts layers selection
	}
	
	public virtual void SetPlayerLayerTPARPG () 
	{
		LayerState = layerState.Player_TPARPG_Layer;
		transform.gameObject.layer = 0;
		var excludeThese3 = (1 << 2) | (1 << 9) | (1 << 10) | (1 << 12) | (1 << 15);
		excludeThese3 = ~excludeThese3; IgnoreLayer = excludeThese3;
		var excludeThese4 = (1 << 2) | (1 << 4) | (1 << 9) | (1 << 10) | (1 << 12) | (1 << 15);
		excludeThese4 = ~excludeThese4; LaserLayer = excludeThese4;
	}
	
	public virtual void SetAiLayer () 
	{
		LayerState = layerState.AI_Layer;
		transform.gameObject.layer = 0; 
		var excludeThese = (1 << 2) | (1 << 9) | (1 << 10) | (1 << 12) | (1 << 16); // ignore these layers
		excludeThese = ~excludeThese; IgnoreLayer = excludeThese; // set inverted Physics.LayerMask.
	}
	
	public virtual void SetDefaultLayer () 
	{
		LayerState = layerState.Default_Layer;
		transform.gameObject.layer = 0; 
		var excludeThese4 = (1 << 2) | (1 << 9) | (1 << 10) | (1 << 12);
		excludeThese4 = ~excludeThese4; IgnoreLayer = excludeThese4;
	}
		
	/// <summary>
	/// Accuracy runs first so a shot this frame uses the current scatter; the countdown runs last,
	/// so a delay set by a shot already shrinks in the same frame.
	/// </summary>
	public virtual void Update () 
	{		
		UpdateAccuracy();
		CycleShotStyle();
		UpdateShotTimer();
	}
	
	public virtual void UpdateAccuracy()
	{
		if(Input.GetMouseButton(1)) 
			ShotScatter = ShotScatterBoost;
		else
			ShotScatter = ShotScatterDefault;	
	}
	
	public virtual void CycleShotStyle () 
	{		
		// Pressing M while N and O are held steps the style up one value, wrapping from End back
		// to Start.
		if(Input.GetKeyDown(KeyCode.M) && Input.GetKey(KeyCode.N) && Input.GetKey(KeyCode.O))
			if((int)ShootingStyle == End)
				ShootingStyle = (shootingStyle)Start;
			else
				ShootingStyle = (ShootingStyle + 1);
		
		// Stepping up from Single lands on Burst, which Single_Auto does not allow, so it moves on
		// to Auto.
		if(AllowShootingStyle == allowShootingStyle.Single_Auto && ShootingStyle == shootingStyle.Burst_X3)
		{
			ShootingStyle = shootingStyle.Auto;
		}
		
		switch(ShootingStyle)
		{
		case shootingStyle.Single:		
			if(Input.GetMouseButtonDown(0))
			{
				WeaponManager();
				StartRecoil = true;
			}			
			if(EnableRecoil) UpdateRecoil();		
			break;
			
		// A press starts a burst; each later frame calls WeaponManager until it has counted three
		// attempts, the shot timer spacing them, then the burst ends and recoil recovery starts.
		case shootingStyle.Burst_X3:
			if(Input.GetMouseButtonDown(0))
				StartBurst = true;	
			
			if(StartBurst) 
				if(BurstCount < 3) 
					WeaponManager();
				else 
				{ BurstCount = 0; StartBurst = false; StartRecoil = true;}			
			if(EnableRecoil) UpdateRecoil();
			break;
			
		case shootingStyle.Auto:
			if(Input.GetMouseButton(0))
			{
				WeaponManager();
				if(EnableRecoil) UpdateRecoil();
			}
			else{
				if(EnableRecoil){ StartRecoil = true; UpdateRecoil(); }
			}
			break;
		}
	}
	
	/// <summary>
	/// Clamped at zero because WeaponManager fires only at exactly zero; a negative value would
	/// block shooting.
	/// </summary>
	public virtual void UpdateShotTimer () 
	{		
		if(ShotTimer > 0)
		{
			ShotTimer -= Time.deltaTime;
			if(ShotTimer < 0) ShotTimer = 0;
		}
	}
	
	public virtual void UpdateRecoil () 
	{
		// Slides the weapon forward to its rest z at RecoilSpeed units per second after a shot
		// pushed it back.
		if(ThisTransform.localPosition.z < StartPOS.z)
		{
			float thisZ = Mathf.MoveTowards(ThisTransform.localPosition.z, StartPOS.z, RecoilSpeed*Time.deltaTime);
			Vector3 pos = ThisTransform.localPosition; 
			pos.z = thisZ;
			ThisTransform.localPosition = pos;
		}
		
		// While recovering, vertical shake equals RecoilAmount as it decays at RecoverSpeed per
		// second, e.g. 0.5 at speed 10 lasts 0.05 s; at zero the reset runs once, until the next
		// shot clears SetRecover.
		if(StartRecoil)
			if(RecoilAmount > 0)
			{
				Shake = new Vector2(0, RecoilAmount); 
				RecoilAmount -= RecoverSpeed*Time.deltaTime;
			}
			else
				if(!SetRecover)
				{
					RecoilAmount = 0;
					Shake = Vector2.zero;
					StartRecoil = false;
					SetRecover = true;
				}
	}
	
	public virtual void WeaponManager () 
	{
		// Example with 1 round in the clip and 2 clips: this call fires and leaves 0; the next
		// attempt plays the empty sound, drops the count to -1, and the reload below takes one
		// clip, refills 30 rounds and blocks firing for ReloadTime.
		AmoCount = (ClipCount*ShotsPerClip) + CurShotCount;
	
		if(ShotTimer == 0)
			if(AmoCount > 0)
			{
				if(CurShotCount > 0) WeaponShoot();
				if(CurShotCount == 0)
				{
					 PlayOutSound(); StartRecoil = true;
				}
				CurShotCount--;
				if(StartBurst) BurstCount++;
			}
			else
			{
				// With no rounds left at all, only a fresh press plays the empty sound, not a held
				// trigger.
				if(Input.GetMouseButtonDown(0))
				{
					PlayOutSound();
					StartRecoil = true;
				}
			}
		
		if(CurShotCount < 0) 
			if(ClipCount > 0)
			{
				PlayReloadSound(); 
				ShotTimer = ReloadTime; 
				ClipCount--; 
				CurShotCount = ShotsPerClip;
				StartBurst = false;
				BurstCount = 0;
			}			
	}
	
	public virtual void WeaponShoot () // Muzzle Flash Spawn & Recoil FX
	{		
		if(ControllerState < 2) //FPS & TPARPG
		{
			// The direction gets random x and y offsets of up to ShotScatter per unit forward,
			// e.g. 0.005 over Range 1000 moves the endpoint up to 5 units on each axis.
			Vector3 pos = PlayerCamera.position + PlayerCamera.TransformDirection(new Vector3(UnityEngine.Random.Range(-ShotScatter, ShotScatter), UnityEngine.Random.Range(-ShotScatter, ShotScatter), 1.0f))  * Range;
			// A miss aims at the far endpoint; a hit aims at the hit point and handles effects and
			// damage.
			if(UnityEngine.Physics.Linecast(PlayerCamera.position, pos, out HitInfo, IgnoreLayer))
			{
				AimPos = HitInfo.point;
				HitComp = (FX_Object_Properties)HitInfo.collider.GetComponent(typeof(FX_Object_Properties));
				CheckTags();
			}
			else 
				AimPos = pos;
		}
		else if(ControllerState == 2) //RTS
		{
			// The RTS ray goes through the mouse cursor; on a miss AimPos keeps its previous
			// value.
			Ray ray = PlayerCamera.camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out HitInfo, Range, IgnoreLayer))
			{
				AimPos = HitInfo.point;
				HitComp = (FX_Object_Properties)HitInfo.collider.GetComponent(typeof(FX_Object_Properties));
				CheckTags();
			}
		}
		else if(ControllerState == 3) //AI
		{
			// Zeroing the local rotation undoes the last LookAt, so AI scatter is measured from
			// the weapon's own forward.
			WeaponMuzzle.localEulerAngles = Vector3.zero;
			Vector3 pos = WeaponMuzzle.position + WeaponMuzzle.TransformDirection(new Vector3(UnityEngine.Random.Range(-ShotScatter, ShotScatter), UnityEngine.Random.Range(-ShotScatter, ShotScatter), 1.0f)) * Range;
			if(UnityEngine.Physics.Linecast(WeaponMuzzle.position, pos, out HitInfo, IgnoreLayer))
			{
				AimPos = HitInfo.point;
				HitComp = (FX_Object_Properties)HitInfo.collider.GetComponent(typeof(FX_Object_Properties));
				CheckTags();
			}
			else 
				AimPos = pos;
		}
		
		WeaponMuzzle.LookAt(AimPos);
		
		if(AlternateTracer)
		{
			// With Tracer 3, shots 1, 4, 7 and so on spawn a projectile; the rest spawn none.
			if(TCount < Tracer)
				TCount++;
			
			if(TCount == Tracer)
			{
				InstProjectile();
				TCount = 0;
			}
		}
		else
			InstProjectile();
		
		if(EnableRecoil) ApplyRecoilEffect();
		InstFlash();
		InstRoundEject();
		PlayShootSound();
		
		ShotTimer = RateOfFire;
	}
	
	public virtual void ApplyRecoilEffect()
	{
		SetRecover = false;
		
		if(!CameraOnly)
		{		
			// Each shot snaps the weapon back RecoilBack units behind its rest z; UpdateRecoil
			// slides it forward again.
			float thisZ = StartPOS.z-RecoilBack;
			Vector3 pos = ThisTransform.localPosition; 
			pos.z = thisZ;
			ThisTransform.localPosition = pos;
		}
		
		// RecoilAmount grows with each shot until it reaches MaxPull.
		if(RecoilAmount < MaxPull)
			RecoilAmount += RecoilPullUp*Time.deltaTime;
		
		// Horizontal shake is random in 0..RecoilShake; vertical shake is RecoilAmount minus a
		// random amount in that range.
		Shake = new Vector2(UnityEngine.Random.Range(0, RecoilShake), -UnityEngine.Random.Range(0, RecoilShake)+RecoilAmount);
	}
	
	public virtual void CheckTags ()
	{
		// Each material branch picks a random decal from its array, none when the array is empty
		// or the chosen slot is null, and falls back to HitEffectDefault when the material's
		// effect is unassigned.
		if(HitComp != null)
		{
			int RandDecal;
			if(HitComp.MaterialType == materialType.Biped) // check if this is NPC		
			{
				// Random.Range with integers excludes the maximum, so the index runs 0 to
				// Length-1; with an empty array it returns 0 and the Length check prevents
				// indexing.
				RandDecal = UnityEngine.Random.Range(0, HitDecalNPC.Length);
				if(HitDecalNPC.Length > 0 && HitDecalNPC[RandDecal] != null)
					HitDecal = HitDecalNPC[RandDecal];
				else
					HitDecal = null;
				
				if(HitEffectNPC != null)
					HitEffect = HitEffectNPC;
				else
					HitEffect = HitEffectDefault;
			}
			if(HitComp.MaterialType == materialType.Concrete) // check if this is Concrete		
			{
				RandDecal = UnityEngine.Random.Range(0, HitDecalConcrete.Length);
				if(HitDecalConcrete.Length > 0 && HitDecalConcrete[RandDecal] != null)
					HitDecal = HitDecalConcrete[RandDecal];
				else
					HitDecal = null;
				
				if(HitEffectConcrete != null)
					HitEffect = HitEffectConcrete;
				else
					HitEffect = HitEffectDefault;
			}
			if(HitComp.MaterialType == materialType.Energy) // check if this is energy		
			{
				if(HitEffectEnergy != null)
				{
					HitEffect = HitEffectEnergy;  
					HitDecal = null;
				}
				else
				{
					HitEffect = HitEffectDefault;
					HitDecal = null;
				}
			}
			if(HitComp.MaterialType == materialType.Glass) // check if this is glass	
			{					
				RandDecal = UnityEngine.Random.Range(0, HitDecalGlass.Length);
				if(HitDecalGlass.Length > 0 && HitDecalGlass[RandDecal] != null)
					HitDecal = HitDecalGlass[RandDecal];
				else
					HitDecal = null;
				
				if(HitEffectGlass != null)
					HitEffect = HitEffectGlass;
				else
					HitEffect = HitEffectDefault;
			}
			
			if(HitComp.MaterialType == materialType.Ground) // check if this is ground
			{	
				RandDecal = UnityEngine.Random.Range(0, HitDecalGround.Length);
				if(HitDecalGround.Length > 0 && HitDecalGround[RandDecal] != null)
					HitDecal = HitDecalGround[RandDecal];
				else
					HitDecal = null;
				
				if(HitEffectGround != null)
					HitEffect = HitEffectGround;
				else
					HitEffect = HitEffectDefault;
			}	
			
			if(HitComp.MaterialType == materialType.Metal) // check if this is metal
			{	
				RandDecal = UnityEngine.Random.Range(0, HitDecalMetal.Length);
				if(HitDecalMetal.Length > 0 && HitDecalMetal[RandDecal] != null)
					HitDecal = HitDecalMetal[RandDecal];
				else
					HitDecal = null;
				
				if(HitEffectMetal != null)
					HitEffect = HitEffectMetal;
				else
					HitEffect = HitEffectDefault;
			}
			if(HitComp.MaterialType == materialType.Water) // check if this is water
			{					
				if(HitEffectWater != null)
				{ HitEffect = HitEffectWater; HitDecal = null; }
				else
				{ HitEffect = HitEffectDefault; HitDecal = null; }
			}
			if(HitComp.MaterialType == materialType.Wood) // check if this is wood
			{						
				RandDecal = UnityEngine.Random.Range(0, HitDecalWood.Length);
				if(HitDecalWood.Length > 0 && HitDecalWood[RandDecal] != null)
					HitDecal = HitDecalWood[RandDecal];
				else
					HitDecal = null;
				
				if(HitEffectWood != null)
					HitEffect = HitEffectWood;
				else
					HitEffect = HitEffectDefault;
			}
	
			InstHitEffect();
			
			if(HitComp.IsDestructible == true)
				HitComp.Condition -= (int)DamageAmount;
		}
		else
		{
			HitEffect = HitEffectDefault;
			HitDecal = null;
			InstHitEffect();
		}
	}
	
	public virtual void InstHitEffect () 
	{
		// The small offset along the normal places the effect just off the surface.
		HitPoint = HitInfo.point + (HitInfo.normal * HEDefaultOff); //  Using normals for hit effect    
		// Aligns the prefab's up axis with the surface normal, then spins it randomly about that
		// axis so repeated marks vary.
		Quaternion HitRot =  Quaternion.FromToRotation(Vector3.up, HitInfo.normal) * Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0); //get hit rotation on hit normal
					
		UnityEngine.Object.Instantiate(HitEffect, HitPoint, HitRot); // SPAWN EFFECT
		if(HitDecal != null)
		{
			GameObject HitMark = (GameObject)UnityEngine.Object.Instantiate(HitDecal, HitPoint, HitRot); // SPAWN DECAL
			HitMark.transform.parent = HitInfo.collider.transform;
		}
	}
	
	public virtual void InstProjectile () // Spawn Projectile
	{
		if(ProjectilePrimary != null)
		{
		UnityEngine.Object.Instantiate(ProjectilePrimary, WeaponMuzzle.position, WeaponMuzzle.rotation);
		}
	}
	
	public virtual void InstFlash () 
	{
		if(EffectMuzzleFlash != null)
		{
			GameObject EffectP = (GameObject)UnityEngine.Object.Instantiate(EffectMuzzleFlash, WeaponMuzzle.position, WeaponMuzzle.rotation);
			EffectP.transform.parent = ThisTransform;
		}
	}
	
	public virtual void InstRoundEject () 
	{
		if(EffectRoundEject != null)
		{
			UnityEngine.Object.Instantiate(EffectRoundEject, WeaponChamber.position, WeaponChamber.rotation);
		}
	}
	
	public virtual void PlayShootSound () // Play gunshot sound if not null
	{
		if(SoundShoot != null)
			audio.PlayOneShot(SoundShoot);
	}
	
	public virtual void PlayReloadSound () // Play reload sound if not null
	{
		if(SoundReload != null)
			audio.PlayOneShot(SoundReload);
	}
	
	public virtual void PlayOutSound () // Play out of ammo sound if not null
	{
		if(SoundOutOfAmmo != null)
			audio.PlayOneShot(SoundOutOfAmmo);
	}
	
	public virtual void LateUpdate () 
	{		
		if(EnableLaser)
			UpdateLaser();
	}
	
	public virtual void UpdateLaser () 
	{	
		RaycastHit LaserHitInfo = new RaycastHit(); 
		Vector3 posg= Vector3.zero; 
		
		// The dot sits on the first surface within LaserRange or at the range end, while the
		// line's far point is always at full range along the camera's forward.
		if(ControllerState == 0) // Laser lineup with the mouse position //
		{
			if (Physics.Raycast (PlayerCamera.position, PlayerCamera.forward, out LaserHitInfo, LaserRange, LaserLayer)) //FPA & TPARPG
				LaserDot.position = LaserHitInfo.point;  
			else
				LaserDot.position = PlayerCamera.position + PlayerCamera.forward * LaserRange;
			
			posg = PlayerCamera.position + PlayerCamera.forward * LaserRange;			
			
			LaserDot.LookAt(PlayerCamera);
		}
		else if(ControllerState == 3) //AI
		{
			// The AI laser casts without a layer mask, so it stops at the first collider
			// Physics.Raycast hits by default.
			if (Physics.Raycast (LaserEmitter.position, LaserEmitter.forward, out LaserHitInfo, LaserRange))
				posg = LaserHitInfo.point;
			else
				posg = LaserEmitter.position + LaserEmitter.forward * LaserRange;
		}
		
		LR.SetPosition(0, LaserEmitter.position);
		LR.SetPosition(1, posg);
	}
}
