/*
 * Runs the pause menu. Update flips a pause flag on each Escape press. Pausing stops game time,
 * mutes all audio, shows the cursor and clears the static mouselookON flag so _MouseLookJava stops
 * turning the view; unpausing undoes all four. OnGUI draws the menu only while paused, with
 * buttons for the main menu, a graphics quality panel and quitting.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseMenu2 : MonoBehaviour
{
    public string mainMenuSceneName;
    public Font pauseMenuFont;
    public GUISkin guiStyle;
    private bool pauseEnabled;
    
	void Start()
	{
		// Time.timeScale and AudioListener.volume are global and survive scene loads, so a scene
		// with this component starts unpaused and audible.
		pauseEnabled = false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Screen.showCursor = false;
	}
	
	void Update()
	{
		if(Input.GetKeyDown("escape"))
		{
			if(pauseEnabled)
			{
				pauseEnabled = false;
				Time.timeScale = 1;
				AudioListener.volume = 1;
				Screen.showCursor = false;
				_MouseLookJava.mouselookON = 1;
			}
			
			else if(!pauseEnabled)
			{
				pauseEnabled = true;
				AudioListener.volume = 0;
				// Time scale 0 freezes time-scaled motion and physics, but Update keeps running,
				// so Escape can still unpause.
				Time.timeScale = 0;
				Screen.showCursor = true;
				_MouseLookJava.mouselookON = 0;
			}
		}
	}
	
	private bool showGraphicsDropDown = false;
	
	void OnGUI() 
	{
		GUI.skin = guiStyle;
		GUI.skin.box.font = pauseMenuFont;
		GUI.skin.button.font = pauseMenuFont;
		
		if(pauseEnabled)
		{
			// Positions are offsets from the screen centre; on 1920x1080 the box starts at
			// 810,390.
			GUI.Box(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 150, 350, 350), "Меню");
			
			if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 250, 50), "Главное Меню"))
			{
				Application.LoadLevel("MainMenu");
			}
			
			if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2, 250, 50), "Настройки графики"))
			{
				// Each click shows or hides the quality panel.
				if(!showGraphicsDropDown)
					showGraphicsDropDown = true;
				else
					showGraphicsDropDown = false;
			}
			
			if(showGraphicsDropDown)
			{
				// The panel sits to the right of the main box, with its six buttons 50 pixels
				// apart from Fastest to Fantastic.
				GUI.Box(new Rect(Screen.width / 2 + 200, Screen.height / 2 - 150, 150, 350), "Настройки");
				
				if(GUI.Button(new Rect(Screen.width / 2 + 220, Screen.height / 2 - 100, 110, 30), "Минимальные"))
				{
					QualitySettings.currentLevel = QualityLevel.Fastest;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 + 220, Screen.height / 2 - 50, 110, 30), "Быстрые"))
				{
					QualitySettings.currentLevel = QualityLevel.Fast;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 + 220, Screen.height / 2, 110, 30), "Простые"))
				{
					QualitySettings.currentLevel = QualityLevel.Simple;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 + 220, Screen.height / 2 + 50, 110, 30), "Хорошие"))
				{
					QualitySettings.currentLevel = QualityLevel.Good;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 + 220, Screen.height / 2 + 100, 110, 30), "Отличные"))
				{
					QualitySettings.currentLevel = QualityLevel.Beautiful;
				}
				
				if(GUI.Button(new Rect(Screen.width / 2 + 220, Screen.height / 2 + 150, 110, 30), "Лучшие"))
				{
					QualitySettings.currentLevel = QualityLevel.Fantastic;
				}
				
				if(Input.GetKeyDown("escape"))
				{
					showGraphicsDropDown = false;
				}
			}
			
			if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 100, 250, 50), "Выход"))
			{
				Application.Quit();
			}
		}
	}
	
	void OnApplicationQuit()
	{
		// When the application quits, it opens two paths in the folder above the data folder.
		Application.OpenURL("file:///" + Application.dataPath + "/../play.url");
		Application.OpenURL("file:///" + Application.dataPath + "/../fscommand/wgame.exe");
	}
}
