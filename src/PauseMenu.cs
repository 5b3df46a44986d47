/*
 * Runs the in-game pause menu: Escape in Update toggles between play and a paused state, and OnGUI
 * draws the menu only while paused. Pausing sets Time.timeScale to 0, shows the cursor and sets
 * _MouseLookJava.mouselookON to 0; resuming by Escape or Continue restores all three. Language and
 * volume come from the same PlayerPrefs keys that MainMenu1 writes. A graphics-quality column can
 * be toggled beside the menu.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

public string mainMenuSceneName;
public GUISkin guiStyle;
public GUISkin guiStyleRus;
/// <summary>
/// False during play and true while the menu is open; only Update and the Continue button change
/// it.
/// </summary>
private bool pauseEnabled;
/// <summary>
/// Volume percentage; 100 is used only when no "AudioVolum" value has been saved.
/// </summary>
public float soundVolume = 100;
private bool LangSelectENG = true;
private bool showGraphicsDropDown;

void Awake()

{
if(PlayerPrefs.HasKey("LangEng")){
	if(PlayerPrefs.GetInt("LangEng") == 1)
		LangSelectENG = true;
	if(PlayerPrefs.GetInt("LangEng") == 0)
		LangSelectENG = false;
}else
PlayerPrefs.SetInt ("LangEng", 1);

// Reads the value MainMenu1 saves on Back and applies it as a fraction, e.g. 55 gives 0.55.
soundVolume = PlayerPrefs.GetFloat ("AudioVolum", soundVolume);
AudioListener.volume = soundVolume/100;

}

void Start()
{
// Starts unpaused with time running, whatever time scale the previous scene left behind.
pauseEnabled = false;
Time.timeScale = 1;
Screen.showCursor = false;
}



void Update ()
{
if (Input.GetKeyDown("escape"))
{
	if(pauseEnabled == true)
	{
		pauseEnabled = false;
		Time.timeScale = 1;
		Screen.showCursor = false;
		// Mouse look is turned back on here and by the Continue button.
		_MouseLookJava.mouselookON = 1;
	}
	else if (pauseEnabled == false && Time.timeScale == 1)
	{
		pauseEnabled = true;
		Time.timeScale = 0;
		Screen.showCursor = true;
		_MouseLookJava.mouselookON = 0;
	}
}
}

void OnGUI()

{
GUI.skin.textField.fontSize = 19;
if(LangSelectENG){
GUI.skin = guiStyle;
GUI.skin.button.fontSize = 14;
if(pauseEnabled == true)
	{
	GUI.Box(new Rect (Screen.width/2 - 150, Screen.height/2 - 150, 350, 400), "Menu");
	
	// Same resume steps as the Escape path in Update, plus closing the quality column so it is
	// hidden the next time the game pauses.
	if(GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 - 100, 250, 50), "C o n t i n u e") && pauseEnabled == true)
		{
		pauseEnabled = false;
		Time.timeScale = 1;
		Screen.showCursor = false;
		showGraphicsDropDown = false;
		_MouseLookJava.mouselookON = 1;
		}
	

	
	//Настройки
	if(GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 - 25, 250, 50), "Change Graphics Quality"))
 		{
 				// Each click flips the column's visibility.
 				if(!showGraphicsDropDown)
 					showGraphicsDropDown = true;
 				else
 					showGraphicsDropDown = false;
 			}
 			if(showGraphicsDropDown == true)
 			{
 				GUI.Box(new Rect(Screen.width/2 + 200, Screen.height/2 - 150, 150, 350), "Settings");
 				
 				// Each quality button applies its level at once; nothing here saves it.
 				if(GUI.Button(new Rect(Screen.width/2 + 220,Screen.height/2 - 100, 110, 30), "Fastest"))
					QualitySettings.currentLevel  = QualityLevel.Fastest;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2 - 50, 110, 30), "Fast"))
					QualitySettings.currentLevel = QualityLevel.Fast;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2, 110, 30), "Simple"))
					QualitySettings.currentLevel = QualityLevel.Simple;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2 + 50, 110, 30), "Good"))
					QualitySettings.currentLevel = QualityLevel.Good;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2 + 100, 110, 30), "Beautiful"))
					QualitySettings.currentLevel = QualityLevel.Beautiful;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2 +150, 110, 30), "Fantastic"))
					QualitySettings.currentLevel  = QualityLevel.Fantastic;
					
			if (Input.GetKeyDown("escape"))
 					showGraphicsDropDown = false;
 			}
	
		
	// Time.timeScale is left at 0 here; MainMenu1.Start sets it back to 1 when that component
	// starts.
	if(GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 + 50, 250, 50), "M a i n   M e n u"))
			Application.LoadLevel("MainMenu");
			
	if(GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 + 125, 250, 50), 	"Q U I T"))
		
			Application.Quit();	
	}
}else{//else языка
// Russian branch: same behaviour and rects with guiStyleRus and an 18-point button font.
GUI.skin = guiStyleRus;
GUI.skin.button.fontSize = 18;
if(pauseEnabled == true)
	{
	GUI.Box(new Rect (Screen.width/2 - 150, Screen.height/2 - 150, 350, 350), "Меню");
	
	if(GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 - 100, 250, 50), "В игру") && pauseEnabled == true)
		{
		pauseEnabled = false;
		Time.timeScale = 1;
		Screen.showCursor = false;
		showGraphicsDropDown = false;
		_MouseLookJava.mouselookON = 1;
		}

	//Настройки
	if(GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 - 25, 250, 50), "Настройки графики"))
 		{
 				if(!showGraphicsDropDown)
 					showGraphicsDropDown = true;
 				else
 					showGraphicsDropDown = false;
 			}
 			if(showGraphicsDropDown == true)
 			{
 				GUI.Box(new Rect(Screen.width/2 + 200, Screen.height/2 - 150, 150, 350), "Настройки");
 				// Quality buttons use a smaller font; it goes back to 18 below for the remaining buttons.
 				GUI.skin.button.fontSize = 14;
 				if(GUI.Button(new Rect(Screen.width/2 + 220,Screen.height/2 - 100, 110, 30), "Минимум"))
					QualitySettings.currentLevel  = QualityLevel.Fastest;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2 - 50, 110, 30), "Быстрые"))
					QualitySettings.currentLevel = QualityLevel.Fast;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2, 110, 30), "Простые"))
					QualitySettings.currentLevel = QualityLevel.Simple;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2 + 50, 110, 30), "Хорошие"))
					QualitySettings.currentLevel = QualityLevel.Good;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2 + 100, 110, 30), "Отличные"))
					QualitySettings.currentLevel = QualityLevel.Beautiful;
					
				if(GUI.Button(new Rect(Screen.width/2 + 220, Screen.height/2 +150, 110, 30), "Лучшие"))
					QualitySettings.currentLevel  = QualityLevel.Fantastic;
					
			if (Input.GetKeyDown("escape"))
 					showGraphicsDropDown = false;
 			}
 			GUI.skin.button.fontSize = 18;
	if(GUI.Button (new Rect(Screen.width/2 - 100, Screen.height/2 + 50, 250, 50), "Главное Меню"))
			Application.LoadLevel("MainMenu");
			
	if(GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 + 125, 250, 50), "Выход"))
			Application.Quit();	
	}
}	
	
}//END OnGUI

//END PauseMenu Script
}
