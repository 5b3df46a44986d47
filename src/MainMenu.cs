/*
 * Draws the title menu and an options panel with immediate-mode GUI, switching between them
 * through the pauseEnabled and settingsEnabled flags so that one panel shows at a time. Start must
 * run first: it resets finalScore, restores normal time scale, loads the saved volume and shows
 * the cursor. The options panel changes quality level, resolution and listener volume at once, and
 * writes the volume to PlayerPrefs only when Back is pressed.
 */
using UnityEngine;

[System.Serializable]

public class MainMenu : MonoBehaviour {

public string mainMenuSceneName;
public Font pauseMenuFont;
public GUISkin guiStyle;	
public GUISkin resolStyle;	

private bool pauseEnabled;
private bool saveEnabled;
private bool settingsEnabled;
/// <summary>
/// Volume as a percentage from 0 to 100; the listener receives it divided by 100, so 55 becomes
/// 0.55.
/// </summary>
private float soundVolume = 55.0f;
private bool showGraphicsDropDown = false;

public void  Start (){

 PlayerPrefs.SetInt("finalScore", 0 ); 

pauseEnabled = true;
// Sets normal game speed, since Unity keeps the time scale across scene loads.
Time.timeScale = 1;

 // Falls back to the field's 55 when no volume has been saved.
 soundVolume = PlayerPrefs.GetFloat("AudioVolum", soundVolume ); 
 
 Screen.showCursor = true; 
}

public void  OnGUI (){

GUI.skin = guiStyle;
// Assigns the font into the skin's box and button styles on every call, so it changes the guiStyle
// skin asset itself.
GUI.skin.box.font = pauseMenuFont;
GUI.skin.button.font = pauseMenuFont;

if (pauseEnabled) {
GUI.Box(new Rect(Screen.width/2-175,Screen.height/2-150,350,450)," ");
GUI.Box(new Rect(Screen.width/2-175,Screen.height/2-150,350,450)," ");

if (GUI.Button(new Rect(Screen.width/2-125, Screen.height/2-100, 250, 50), "N E W   G A M E")) {
Application.LoadLevel("Level001");
}

// GUI.Button is evaluated before the flag test, so the button is still drawn; a press hides the
// menu, and the settings block below draws in the same call.
if (GUI.Button(new Rect(Screen.width/2-125, Screen.height/2, 250, 50), "O P T I O N S") && pauseEnabled == true)
{
pauseEnabled = false; settingsEnabled = true;
}
if(GUI.Button(new Rect(Screen.width/2-125, Screen.height/2+100, 250, 50), "H E L P")) {
Application.LoadLevel("Help");
}
	
if (GUI.Button(new Rect(Screen.width/2-125, Screen.height/2+200, 250, 50),"Q U I T   G A M E" )){
Application.Quit();}
}

if (settingsEnabled) {
GUI.Box(new Rect(Screen.width/2-200,Screen.height/2-120,400,450), "O P T I O N S");

GUI.Box(new Rect(Screen.width/2-175,Screen.height/2-100,120,320), "Settings");
        if(GUI.Button(new Rect(Screen.width/2-165,Screen.height/2-80, 100, 40), "Fastest")) QualitySettings.currentLevel = QualityLevel.Fastest;
        if(GUI.Button(new Rect(Screen.width/2-165,Screen.height/2-30, 100, 40), "Fast")) QualitySettings.currentLevel = QualityLevel.Fast; 
        if(GUI.Button(new Rect(Screen.width/2-165,Screen.height/2+20, 100, 40), "Simple")) QualitySettings.currentLevel = QualityLevel.Simple;
		if(GUI.Button(new Rect(Screen.width/2-165,Screen.height/2+70, 100, 40), "Good")) QualitySettings.currentLevel = QualityLevel.Good; 
		if(GUI.Button(new Rect(Screen.width/2-165,Screen.height/2+120, 100, 40), "Beautiful")) QualitySettings.currentLevel = QualityLevel.Beautiful; 
		if(GUI.Button(new Rect(Screen.width/2-165,Screen.height/2+170, 100, 40), "Fantastic")) QualitySettings.currentLevel = QualityLevel.Fantastic; 

GUI.Box(new Rect(Screen.width/2-45,Screen.height/2-100,220,120), "F u l l s c r e e n");
// resolStyle applies only to the resolution buttons; guiStyle is restored before the next box is
// drawn.
GUI.skin = resolStyle;
       if(GUI.Button(new Rect(Screen.width/2-35,Screen.height/2-80, 100, 40), "1024x768")) Screen.SetResolution (1024, 768, true ); 
        if(GUI.Button(new Rect(Screen.width/2-35,Screen.height/2-30, 100, 40), "1280x1024")) Screen.SetResolution (1280, 1024, true );
        if(GUI.Button(new Rect(Screen.width/2+65,Screen.height/2-80, 100, 40), "1920x1080")) Screen.SetResolution (1920, 1080, true );
		if(GUI.Button(new Rect(Screen.width/2+65,Screen.height/2-30, 100, 40), "1366x768")) Screen.SetResolution (1366, 768, true );
GUI.skin = guiStyle;

GUI.Box(new Rect(Screen.width/2-45,Screen.height/2+20,220,120), "W i n d o w");
GUI.skin = resolStyle;
	   if(GUI.Button(new Rect(Screen.width/2-35,Screen.height/2+40, 100, 40), "1024x768")) Screen.SetResolution (1024, 768, false ); 
        if(GUI.Button(new Rect(Screen.width/2-35,Screen.height/2+90, 100, 40), "1280x1024")) Screen.SetResolution (1280, 1024, false );
        if(GUI.Button(new Rect(Screen.width/2+65,Screen.height/2+40, 100, 40), "1920x1080")) Screen.SetResolution (1920, 1080, false );
		if(GUI.Button(new Rect(Screen.width/2+65,Screen.height/2+90, 100, 40), "1366x768")) Screen.SetResolution (1366, 768, false ); 

GUI.skin = guiStyle;
GUI.Box(new Rect(Screen.width/2-45,Screen.height/2+150,220,70), "S o u n d   v o l u m e");
		// RepeatButton returns true on every GUI pass while held, so the volume climbs one step
		// per pass; the bound is checked before the step, so 99 becomes 100 and then stops.
		if (GUI.RepeatButton(new Rect((Screen.width/2)+125, Screen.height/2+180, 40,20), "+") && soundVolume <100) { 
soundVolume = soundVolume+1; AudioListener.volume = soundVolume/100;}
		if (GUI.RepeatButton(new Rect((Screen.width/2)-35, Screen.height/2+180, 40,20), "-") && soundVolume >0) { 
soundVolume = soundVolume-1; AudioListener.volume = soundVolume/100;}
		GUI.Box(new Rect((Screen.width/2)+5, Screen.height/2+180,120,25), soundVolume+"%");
	
  if (GUI.Button(new Rect(Screen.width/2-125, Screen.height/2+250, 250, 50), "B A C K") && settingsEnabled == true )
{
// Saving only on Back means volume changes are stored once per visit to the options panel rather
// than on every step.
settingsEnabled = false; pauseEnabled = true; PlayerPrefs.SetFloat("AudioVolum", soundVolume );	
}

}	
}
}
