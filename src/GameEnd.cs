/*
 * Shows the end-of-game screen: Awake reads the language flag and the 0 to 100 volume from
 * PlayerPrefs and sets the global listener volume, Start shows the cursor, and OnGUI draws a
 * thank-you box and a button that loads MainMenu, in English or Russian.
 */
using UnityEngine;

[System.Serializable]
public class GameEnd : MonoBehaviour {
	public GUISkin guiGE;
	bool LangSelectENG = true;
	public Font pauseMenuFont;
	public Font pauseMenuFontRus;
	float soundVolume = 55;

	public virtual void Awake () {
		// A missing key is written as 1, so English is the default; stored values other than 0 and
		// 1 leave English selected.
		if(PlayerPrefs.HasKey("LangEng"))
		{
		if(PlayerPrefs.GetInt("LangEng") == 1)
			LangSelectENG = true;
		if(PlayerPrefs.GetInt("LangEng") == 0)
			LangSelectENG = false;
		} else PlayerPrefs.SetInt("LangEng",1);
	
	// Read as a float, as the main menu stores it.
	soundVolume = PlayerPrefs.GetFloat("AudioVolum", soundVolume);
     
	
	AudioListener.volume = soundVolume/100;
	}

	public virtual void Start () {
		Screen.showCursor = true;
	}

	public virtual void OnGUI () {

		GUI.skin = guiGE;
		
		if(LangSelectENG == true)
		{
		GUI.skin.box.font = pauseMenuFont;
		GUI.Box(new Rect(Screen.width/2-250, Screen.height/2-100, 500, 450), "Congratulation!!! \nand Thanks for playing!");
			
		if(GUI.Button(new Rect(Screen.width/2-100, Screen.height/2+65, 200, 40), "M A I N   M E N U")) {
			Application.LoadLevel("MainMenu");	
		}
		}
		else
		{
		GUI.skin.box.font = pauseMenuFontRus;
		GUI.Box(new Rect(Screen.width/2-350, Screen.height/2-100, 700, 450), "П о б е д а!!! \n\nС п а с и б о   з а   и г р у !");
			
		if(GUI.Button(new Rect(Screen.width/2-100, Screen.height/2+65, 200, 40), "Главное Меню")) {
			Application.LoadLevel("MainMenu");	
		}
		}
	}
}
