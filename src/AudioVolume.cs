using UnityEngine;

[System.Serializable]
public class AudioVolume : MonoBehaviour {
	
	public float soundVolume = 100;
	
	public virtual void Start () {
	// Stored as a float on a 0 to 100 scale; the AudioSource wants 0 to 1.
	soundVolume = PlayerPrefs.GetFloat("AudioVolum", soundVolume);
	
	audio.volume = soundVolume/100;
	}
}
