/*
 * Drives a spawned effect object that plays an optional sound in Awake and is destroyed
 * EffectDuration seconds after Update schedules it. As a simulated projectile, it first raycasts
 * ahead to find how far it may fly. Each frame it then moves forward at ProjectileSpeed, subtracts
 * the step from that distance, and destroys itself once the distance is used up.
 */
using UnityEngine;

[System.Serializable]
public class FX_SFX : MonoBehaviour {


	// --------------------------------
	// 	SPECIFICATIONS
	// --------------------------------

	Transform ThisTransform;
	public specialEffectType SpecialEffectType;

	public float EffectDuration = 1;
	public float ProjectileSpeed = 300;
	float DistanceMax = 10000;

	public bool PlaySoundEffect = false;
	public AudioClip SoundEffect;
	
	// --------------------------------
	// 	START
	// --------------------------------
	public virtual void  Awake (){
		ThisTransform = transform;

		if (SpecialEffectType == specialEffectType.SimulatedProjectile) {
			RaycastHit Hit = new RaycastHit();
			
			// The ray spans the full possible flight, e.g. speed 300 for 1 second gives 300 units;
			// a hit cuts the flight to the hit distance, otherwise the 10000 default stands.
			if (Physics.Raycast(ThisTransform.position, ThisTransform.TransformDirection(Vector3.forward), out Hit, ProjectileSpeed * EffectDuration))
				DistanceMax = Hit.distance;
		}

		if (PlaySoundEffect && SoundEffect != null)
			audio.PlayOneShot (SoundEffect);
	}
	
	// --------------------------------
	// 	UPDATE
	// --------------------------------
	public virtual void  Update (){
		switch(SpecialEffectType){
		case specialEffectType.SFX:
			E_SFX();
			break;
			
		case specialEffectType.SimulatedProjectile:
			E_Projectile();
			break;
		}
		
		Destroy(gameObject, EffectDuration);
	}
	
	// ------------------------------------------------
	// 	SFX
	// ------------------------------------------------
	// Handles the special effect obect settings.
	public virtual void  E_SFX (){
	}
	
	// ------------------------------------------------
	// 	PROJECTILE
	// ------------------------------------------------
	// Handles the special effect obect settings.
	public virtual void  E_Projectile (){
		
		ThisTransform.position += ThisTransform.forward * ProjectileSpeed * Time.deltaTime;
		
		// For example, a hit at 150 units with speed 300 ends the flight after about half a
		// second.
		DistanceMax -= ProjectileSpeed * Time.deltaTime;
		
		if (DistanceMax <= 0)
			Destroy (gameObject);
	}

	// ------------------------------------------------
	// 	MAIN
	// ------------------------------------------------	
	public virtual void  Main (){}
}
