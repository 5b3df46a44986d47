/*
 * A Player-tagged collider entering the trigger adds five shared weapon clips, plays picSound
 * there, and destroys this pickup.
 */
using UnityEngine;

[System.Serializable]
public class AmmoPic : MonoBehaviour {
	
	public AudioClip picSound;
	
	public virtual void OnTriggerEnter ( Collider other  ){
		if ( other.tag == "Player"  ) {
			FX_Weapon_Linecast.ClipCount += 5;
			AudioSource.PlayClipAtPoint ( picSound, transform.position );
			Destroy(this.gameObject);
		}
	}
	
}
