/*
 * Draws the title-screen menu with Unity's immediate-mode GUI and keeps the player's language and
 * sound volume in PlayerPrefs. Awake reads the "LangEng" flag (1 English, 0 Russian) and the
 * "AudioVolum" percentage. Start resets time and the cursor and sets the title text. OnGUI then
 * redraws every pass from two booleans that pick the main panel or the options panel. The English
 * and Russian branches draw the same layout with different skins and labels; switching language
 * writes the flag at once, so the next pass draws the other branch. Volume applies live but is
 * stored only when Back is pressed.
 */
using UnityEngine;

public class MainMenu1 : MonoBehaviour {
public string mainMenuSceneName;
public Font pauseMenuFont; 
public Font pauseMenuFontRus; 
public GUISkin guiStyle;
public GUISkin guiStyleRus;
public GUISkin resolStyle;
public GUIText textGUI;

/// <summary>
/// True while the main panel (New Game, Options, Help, Quit) is shown; it and settingsEnabled are
/// flipped as a pair, so after Start exactly one of them is true.
/// </summary>
private bool pauseEnabled;
private bool saveEnabled;
private bool settingsEnabled;
/// <summary>
/// Mirrors the stored "LangEng" key: true draws the English branch of OnGUI, false the Russian one.
/// </summary>
private bool LangSelectENG = true;
/// <summary>
/// Volume as a percentage from 0 to 100; the listener gets it divided by 100, so the default 55
/// becomes 0.55.
/// </summary>
private float soundVolume = 55;
private bool showGraphicsDropDown;

void Awake()

{
// A missing key is created as English (1), and PauseMenu reads the same key; a stored value other
// than 0 or 1 leaves the field at its English default.
if(PlayerPrefs.HasKey("LangEng")){
	if(PlayerPrefs.GetInt("LangEng") == 1)
		LangSelectENG = true;
	if(PlayerPrefs.GetInt("LangEng") == 0)
		LangSelectENG = false;
}else
PlayerPrefs.SetInt ("LangEng", 1);

// Falls back to the field's current 55 when nothing was saved; AudioListener.volume is static, so
// this level applies to all audio, not just this object.
soundVolume = PlayerPrefs.GetFloat ("AudioVolum", soundVolume);
AudioListener.volume = soundVolume/100;
}

void Start()
{
// Time.timeScale and the cursor survive scene loads, so a scene left paused with timeScale 0 and a
// hidden cursor would otherwise stay that way here.
pauseEnabled = true;
Time.timeScale = 1;
Screen.showCursor = true;

if(LangSelectENG == true){
	textGUI.text = "Nightmare shooteR";
	textGUI.font = pauseMenuFont;
}

if (LangSelectENG == false){
	textGUI.text = "Кошмарный Шутер";
	textGUI.font = pauseMenuFontRus;
}
}


void OnGUI()
{
// Set before the language skin is assigned, so it changes the text field font of whichever skin is
// current at this point.
GUI.skin.textField.fontSize = 19;
if(LangSelectENG){
// Setting GUI.skin.button.fontSize after assigning a GUISkin asset edits that asset's button
// style, so a size set anywhere in this method stays in effect for later buttons until another
// line changes it.
GUI.skin = guiStyle;
if(pauseEnabled == true){
GUI.skin.button.fontSize = 19;

// Rects are offsets from the screen centre using integer halves; on 1920x1080 the centre is (960,
// 540), so this box spans x 785 to 1135 and y 420 to 740.
GUI.Box (new Rect (Screen.width/2 - 175, Screen.height/2 - 120, 350, 320), " ");
GUI.Box (new Rect (Screen.width/2 - 175, Screen.height/2 - 120, 350, 320), " ");


// GUI.Button is true only on the pass that handles the click, so the scene load runs once per
// click.
if(GUI.Button(new Rect(Screen.width/2 - 125, Screen.height/2 - 90, 250, 50), "N E W   G A M E"))
Application.LoadLevel("Level001");
				

// Flipping the pair here means the settings block below is already drawn in this same OnGUI call,
// and the main panel is gone from the next one.
if(GUI.Button(new Rect(Screen.width/2 - 125, Screen.height/2 - 20, 250, 50), "O P T I O N S") && pauseEnabled == true)
	{
	pauseEnabled = false;
	settingsEnabled = true;
	}

if(GUI.Button(new Rect(Screen.width/2 - 125, Screen.height/2 + 50, 250, 50), "H E L P"))
Application.LoadLevel("Help");

if(GUI.Button(new Rect(Screen.width/2 - 125,  Screen.height/2 + 120, 250, 50), "Q U I T   G A M E"))
Application.Quit();
}



if(settingsEnabled == true)
	{
	GUI.Box(new Rect (Screen.width/2 - 200, Screen.height/2 - 140, 400, 500), "O P T I O N S");
	GUI.Box (new Rect (Screen.width/2 - 175, Screen.height/2 - 100, 120, 340), "Settings");
	GUI.skin.button.fontSize = 14;
	// Each quality button applies its level immediately; nothing in this method stores it.
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 - 70, 100, 40), "Fastest"))
	QualitySettings.currentLevel  = QualityLevel.Fastest;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 - 20, 100, 40), "Fast"))
	QualitySettings.currentLevel = QualityLevel.Fast;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 + 30, 100, 40), "Simple"))
	QualitySettings.currentLevel = QualityLevel.Simple;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 + 80, 100, 40), "Good"))
	QualitySettings.currentLevel = QualityLevel.Good;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 + 130, 100, 40), "Beautiful"))
	QualitySettings.currentLevel = QualityLevel.Beautiful;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 + 180, 100, 40), "Fantastic"))
	QualitySettings.currentLevel  = QualityLevel.Fantastic;
	
	//ЭкранНастройки
	GUI.Box(new Rect(Screen.width/2 - 45, Screen.height/2 - 100, 220, 120), "Fullscreen");
	// Resolution buttons use resolStyle with a 16-point font; guiStyle is put back before each
	// later box title and resolStyle again for its buttons.
	GUI.skin = resolStyle;
	GUI.skin.button.fontSize = 16;
	
	// The third argument selects fullscreen: these four request fullscreen at the given size, and
	// the four under Window pass false for windowed mode.
	if(GUI.Button(new Rect(Screen.width/2 - 35, Screen.height/2 - 70, 100, 40), "1024x768"))
	Screen.SetResolution (1024, 768, true);
	
	if(GUI.Button(new Rect(Screen.width/2 - 35, Screen.height/2 - 30, 100, 40), "1280x1024" ))
	Screen.SetResolution (1280, 1024, true);
	
	if(GUI.Button(new Rect(Screen.width/2 + 65, Screen.height/2 - 70, 100, 40), "1920x1080"))
	Screen.SetResolution (1920, 1080, true);
	
	if(GUI.Button(new Rect(Screen.width/2 + 65, Screen.height/2 - 30, 100, 40), "1280x720"))
	Screen.SetResolution (1280, 720, true);
	
	GUI.skin = guiStyle;
	GUI.Box(new Rect(Screen.width/2 - 45, Screen.height/2 + 20, 220, 120), "Window");
	GUI.skin = resolStyle;
	
	if(GUI.Button(new Rect(Screen.width/2 - 35, Screen.height/2 + 50, 100, 40), "1024x768"))
	Screen.SetResolution (1024, 768, false);
	
	if(GUI.Button(new Rect(Screen.width/2 - 35, Screen.height/2 + 90, 100, 40), "1280x1024" ))
	Screen.SetResolution (1280, 1024, false);
	
	if(GUI.Button(new Rect(Screen.width/2 + 65, Screen.height/2 + 50, 100, 40), "1920x1080" ))
	Screen.SetResolution (1920, 1080, false);
	
	if(GUI.Button(new Rect(Screen.width/2 + 65, Screen.height/2 + 90, 100, 40), "1280x720"))
	Screen.SetResolution (1280, 720, false);
	
	GUI.skin = guiStyle;
	GUI.Box(new Rect(Screen.width/2 - 45, Screen.height/2 + 150, 220, 90), "Sound volume");
	
	// RepeatButton stays true on every pass while held, so holding + raises the volume by 1 per
	// pass; checking below 100 before adding caps it exactly, e.g. 99 becomes 100 and then stops.
	if(GUI.RepeatButton(new Rect(Screen.width/2 + 125, Screen.height/2 + 190, 40, 30), "+" ))
	if(soundVolume < 100){
	soundVolume += 1;
	AudioListener.volume = soundVolume/100;}
	
	if(GUI.RepeatButton(new Rect(Screen.width/2 - 35, Screen.height/2 + 190, 40, 30), "-" ))
	if(soundVolume > 0){
	soundVolume -=1;
	AudioListener.volume = soundVolume/100;}
	
	// Shows the float as text, e.g. "55%".
	GUI.Box(new Rect(Screen.width/2 + 5,  Screen.height/2 + 185, 120, 40), soundVolume + "%");
	// This is the only place the volume is written, so a change made on this panel is saved only
	// when the player returns to the main panel.
	if(GUI.Button(new Rect(Screen.width/2 - 125,  Screen.height/2 + 290, 250, 50), "B A C K") && settingsEnabled == true)
		{
		settingsEnabled = false;
		pauseEnabled = true;
		PlayerPrefs.SetFloat("AudioVolum", soundVolume);
		}
		
		GUI.TextField(new Rect (Screen.width/2 - 180, Screen.height/2 + 250, 150, 35), " Language:");
		
		// Writes "LangEng" = 0 and updates the title at once; the rest of this pass still draws
		// English labels, and the next pass takes the Russian branch.
		if(GUI.Button(new Rect (Screen.width/2 + 80, Screen.height/2 + 250, 100, 35), "Р У С"))
			{
			LangSelectENG = false;
			GUI.skin.button.fontSize = 25;
			PlayerPrefs.SetInt("LangEng", 0);
			textGUI.text = "Кошмарный Шутер";
			textGUI.font = pauseMenuFontRus;
			}
			
		if(GUI.Button(new Rect (Screen.width/2 - 25, Screen.height/2 + 250, 100, 35), "E N G"))
			{
			}
	}

}else{//else языка
// Same rects and actions as the English branch, with guiStyleRus for every element and button
// fonts of 25 on the main panel and 20 for Back.
GUI.skin = guiStyleRus;
if(pauseEnabled == true){

GUI.skin.button.fontSize = 25;
GUI.Box (new Rect (Screen.width/2 - 175, Screen.height/2 - 120, 350, 320), " ");
GUI.Box (new Rect (Screen.width/2 - 175, Screen.height/2 - 120, 350, 320), " ");


if(GUI.Button(new Rect(Screen.width/2 - 125, Screen.height/2 - 90, 250, 50), "Новая игра"))
Application.LoadLevel("Level001");
				

if(GUI.Button(new Rect(Screen.width/2 - 125, Screen.height/2 - 20, 250, 50), "Настройки") && pauseEnabled == true)
	{
	pauseEnabled = false;
	settingsEnabled = true;
	}

if(GUI.Button(new Rect(Screen.width/2 - 125, Screen.height/2 + 50, 250, 50), "Управление"))
Application.LoadLevel("Help");

if(GUI.Button(new Rect(Screen.width/2 - 125,  Screen.height/2 + 120, 250, 50), "Выход"))
Application.Quit();
}



if(settingsEnabled == true)
	{
	GUI.Box(new Rect (Screen.width/2 - 200, Screen.height/2 - 140, 400, 500), "Настройки");
	GUI.Box (new Rect (Screen.width/2 - 175, Screen.height/2 - 100, 120, 340), "Качество");
	GUI.skin.button.fontSize = 14;
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 - 70, 100, 40), "Минимум"))
	QualitySettings.currentLevel  = QualityLevel.Fastest;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 - 20, 100, 40), "Быстрые"))
	QualitySettings.currentLevel = QualityLevel.Fast;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 + 30, 100, 40), "Простые"))
	QualitySettings.currentLevel = QualityLevel.Simple;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 + 80, 100, 40), "Хорошие"))
	QualitySettings.currentLevel = QualityLevel.Good;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 + 130, 100, 40), "Отличные"))
	QualitySettings.currentLevel = QualityLevel.Beautiful;
	
	if(GUI.Button(new Rect(Screen.width/2 - 165, Screen.height/2 + 180, 100, 40), "Лучшие"))
	QualitySettings.currentLevel  = QualityLevel.Fantastic;
	
	//ЭкранНастройки
	GUI.Box(new Rect(Screen.width/2 - 45, Screen.height/2 - 100, 220, 120), "Полноэкранный");
	// The resolution buttons here keep guiStyleRus, where the English branch switches to
	// resolStyle.
	GUI.skin = guiStyleRus;
	GUI.skin.button.fontSize = 16;
	
	if(GUI.Button(new Rect(Screen.width/2 - 35, Screen.height/2 - 70, 100, 40), "1024x768"))
	Screen.SetResolution (1024, 768, true);
	
	if(GUI.Button(new Rect(Screen.width/2 - 35, Screen.height/2 - 30, 100, 40), "1280x1024" ))
	Screen.SetResolution (1280, 1024, true);
	
	if(GUI.Button(new Rect(Screen.width/2 + 65, Screen.height/2 - 70, 100, 40), "1920x1080"))
	Screen.SetResolution (1920, 1080, true);
	
	if(GUI.Button(new Rect(Screen.width/2 + 65, Screen.height/2 - 30, 100, 40), "1280x720"))
	Screen.SetResolution (1280, 720, true);
	
	GUI.Box(new Rect(Screen.width/2 - 45, Screen.height/2 + 20, 220, 120), "Оконный режим");
	
	if(GUI.Button(new Rect(Screen.width/2 - 35, Screen.height/2 + 50, 100, 40), "1024x768"))
	Screen.SetResolution (1024, 768, false);
	
	if(GUI.Button(new Rect(Screen.width/2 - 35, Screen.height/2 + 90, 100, 40), "1280x1024" ))
	Screen.SetResolution (1280, 1024, false);
	
	if(GUI.Button(new Rect(Screen.width/2 + 65, Screen.height/2 + 50, 100, 40), "1920x1080" ))
	Screen.SetResolution (1920, 1080, false);
	
	if(GUI.Button(new Rect(Screen.width/2 + 65, Screen.height/2 + 90, 100, 40), "1280x720"))
	Screen.SetResolution (1280, 720, false);
	
	GUI.Box(new Rect(Screen.width/2 - 45, Screen.height/2 + 150, 220, 90), "Громкость звука");
	
	if(GUI.RepeatButton(new Rect(Screen.width/2 + 125, Screen.height/2 + 190, 40, 30), "+" ))
	if(soundVolume < 100){
	soundVolume += 1;
	AudioListener.volume = soundVolume/100;}
	
	if(GUI.RepeatButton(new Rect(Screen.width/2 - 35, Screen.height/2 + 190, 40, 30), "-" ))
	if(soundVolume > 0){
	soundVolume -=1;
	AudioListener.volume = soundVolume/100;}
	
	GUI.Box(new Rect(Screen.width/2 + 5,  Screen.height/2 + 185, 120, 40), soundVolume + "%");
	GUI.skin.button.fontSize = 20;
	if(GUI.Button(new Rect(Screen.width/2 - 125,  Screen.height/2 + 290, 250, 50), "Назад") && settingsEnabled == true)
		{
		settingsEnabled = false;
		pauseEnabled = true;
		PlayerPrefs.SetFloat("AudioVolum", soundVolume);
		}
		
		GUI.TextField(new Rect (Screen.width/2 - 180, Screen.height/2 + 250, 150, 35), "  Язык:");
		
		if(GUI.Button(new Rect (Screen.width/2 + 80, Screen.height/2 + 250, 100, 35), "Р У С"))
			{
			}
			
		// Mirror of the Russian switch: writes 1, restores the English title and font, and the
		// English branch draws from the next pass.
		if(GUI.Button(new Rect (Screen.width/2 - 25, Screen.height/2 + 250, 100, 35), "E N G"))
			{
			LangSelectENG = true;
			GUI.skin.button.fontSize = 19;
			PlayerPrefs.SetInt("LangEng", 1);
			textGUI.text = "Nightmare shooteR";
			textGUI.font = pauseMenuFont;
			}
	}

}//if языка
}




}
