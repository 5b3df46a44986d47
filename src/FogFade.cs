/*
 * Sets black fog at density -0.1 and raises it 0.001 per frame, loading MainMenu after about 400
 * frames.
 */
using UnityEngine;

[System.Serializable]
public class FogFade : MonoBehaviour {
	
	public virtual void Start () {
		RenderSettings.fogDensity = -0.1f;
		RenderSettings.fogColor = Color.black;
	}
	
	public virtual void Update () {
		RenderSettings.fogDensity += 0.001f;
		if (RenderSettings.fogDensity > 0.3f){
			Application.LoadLevel("MainMenu");
		}
	}
}
