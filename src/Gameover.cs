/*
 * Shows the game-over screen: Awake takes the language flag and volume from PlayerPrefs, setting
 * the global listener volume, Start shows the cursor, and OnGUI draws a title box and one button
 * that loads MainMenu, with English or Russian text and font.
 */
using UnityEngine;

[System.Serializable]
public class Gameover : MonoBehaviour {
    public GUISkin guiGO;
	bool LangSelectENG = true;
	public Font pauseMenuFont;
	public Font pauseMenuFontRus;
	float soundVolume = 55;

    public virtual void Awake () {
		// A first run stores 1, keeping English.
		if(PlayerPrefs.HasKey("LangEng"))
		{
		if(PlayerPrefs.GetInt("LangEng") == 1)
			LangSelectENG = true;
		if(PlayerPrefs.GetInt("LangEng") == 0)
			LangSelectENG = false;
		} else PlayerPrefs.SetInt("LangEng",1);
	
	// Read as a float, as the main menu stores it.
	soundVolume = PlayerPrefs.GetFloat("AudioVolum", soundVolume);
     
	
	// With no stored volume the default 55 gives a listener volume of 0.55.
	AudioListener.volume = soundVolume/100;
	}

	public virtual void Start () {
		Screen.showCursor = true;
	}

	public virtual void OnGUI () {

		GUI.skin = guiGO;
		
		if(LangSelectENG == true)
		{
		GUI.skin.box.font = pauseMenuFont;
		GUI.Box(new Rect(Screen.width/2-225, Screen.height/2-150, 450, 150), "G A M E   O V E R");
			
		if(GUI.Button(new Rect(Screen.width/2-50, Screen.height/2-50, 100, 40), "OK")) {
			Application.LoadLevel("MainMenu");	
		}
		}
		else
		{
		GUI.skin.box.font = pauseMenuFontRus;
		GUI.Box(new Rect(Screen.width/2-225, Screen.height/2-150, 450, 150), "И Г Р А   О К О Н Ч Е Н А");
			
		if(GUI.Button(new Rect(Screen.width/2-50, Screen.height/2-50, 100, 40), "ВЫХОД")) {
			Application.LoadLevel("MainMenu");	
		}
		}
    }
}
