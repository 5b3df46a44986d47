/*
 * These tests play the menu, help, game-over, end and pause screens as a user would. A test opens
 * a scene, clicks GUI controls found by their drawn text or holds keys for some frames. It then
 * asserts on the scene loaded, screen, quality and audio settings, saved PlayerPrefs and drawn
 * texts. The last test instead feeds typed command lines to Commands.Run and checks what they
 * print.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
	[Fact]
	public void NewGameLoadsLevel001AtTheEndOfTheFrame()
	{
		Open("MainMenu");
		Assert.Equal("Nightmare shooteR", Get<GUIText>("Title").text);
		// The click is done by hand: the mouse goes one pixel inside the button's top-left corner,
		// and the GUI's top-down y is turned into the screen's bottom-up y.
		var r = GUI.Controls.Find(c => c.text == "N E W   G A M E").rect;
		Input.mousePosition = new Vector3(r.x + 1, Screen.height - r.y - 1, 0);
		Input.Press(KeyCode.Mouse0);
		// The button is still down after a single frame when the scene is checked, so the load
		// must finish within that frame.
		Frames(1);
		Input.Release(KeyCode.Mouse0);
		Assert.Equal("Level001", Engine.Scene);
		Assert.True(Find("Main Menu") == null);
		Assert.NotNull(Find("Player"));
	}

	[Fact]
	public void OptionsSetQualityAndResolutionWithoutPressingTheButtonUnderOptions()
	{
		Open("MainMenu");
		Click("O P T I O N S");
		Assert.True(Drawn("Fantastic"));
		Assert.Equal(1024, Screen.width);
		Click("Fantastic");
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
		// Two controls read "1280x720" and two read "1024x768". The asserts show that the second
		// one gives a window and the first one gives full screen.
		Click("1280x720", 2);
		Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
		Click("1024x768", 1);
		Assert.Equal((1024, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void VolumeStepsWithinZeroToHundredAndBackSavesItToTheFile()
	{
		Open("MainMenu");
		Click("O P T I O N S");
		// Holding + for 60 frames would pass 100%, yet the volume stops at 1. Three frames of -
		// then give 0.97, one hundredth per frame held.
		Click("+", frames: 60);
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Drawn("100%"));
		Click("-", frames: 3);
		Assert.Equal(0.97f, AudioListener.volume, 3);
		Click("B A C K");
		Assert.True(Drawn("N E W   G A M E"));
		// Reloading the settings file proves that Back wrote the volume to disk, stored as a
		// percentage.
		PlayerPrefs.Load(PlayerPrefs.FilePath);
		Assert.Equal(97f, PlayerPrefs.GetFloat("AudioVolum"));
	}

	[Fact]
	public void LanguageSwitchIsSavedAndRetitlesTheMenu()
	{
		Open("MainMenu");
		Click("O P T I O N S");
		Click("Р У С");
		Assert.Equal("Кошмарный Шутер", Get<GUIText>("Title").text);
		Assert.Equal(0, PlayerPrefs.GetInt("LangEng"));
		Assert.True(Drawn("Назад"));
		// Reopening the menu shows that the Russian choice outlives a scene load.
		Open("MainMenu");
		Assert.True(Drawn("Новая игра"));
		Click("Настройки");
		Click("E N G");
		Assert.Equal(1, PlayerPrefs.GetInt("LangEng"));
		Assert.Equal("Nightmare shooteR", Get<GUIText>("Title").text);
	}

	[Fact]
	public void HelpAndQuitButtons()
	{
		Open("MainMenu");
		Click("H E L P");
		Assert.Equal("Help", Engine.Scene);
		Open("MainMenu");
		Click("Q U I T   G A M E");
		Assert.True(Engine.Quit);
		// Quitting must log exactly one whole line reading quit.
		Assert.Equal(1, Count("quit"));
	}

	[Fact]
	public void GameManagerHidesAndLocksTheCursorAsSet()
	{
		Open("MainMenu");
		Assert.True(Screen.showCursor);
		var manager = Get<FX_Game_Mgr>("Game Manager");
		manager.HideCursor = manager.LockCursor = true;
		// The manager's flags take effect on the next frame, and turning them off gives the cursor
		// back.
		Frames(1);
		Assert.False(Screen.showCursor);
		Assert.True(Screen.lockCursor);
		manager.HideCursor = manager.LockCursor = false;
		Frames(1);
		Assert.True(Screen.showCursor);
		Assert.False(Screen.lockCursor);
	}
}

public class ScreenTests : Play
{
	[Fact]
	public void HelpShowsTheControlsInTheSavedLanguageAndReturns()
	{
		Open("Help");
		Assert.Contains(GUI.Controls, c => c.text.Contains("WASD - Movement"));
		// Each test starts from a fresh settings file, so Help shows English until LangEng is set
		// to 0.
		PlayerPrefs.SetInt("LangEng", 0);
		Open("Help");
		Assert.Contains(GUI.Controls, c => c.text.Contains("W A S D - Движение"));
		Click("Назад");
		Assert.Equal("MainMenu", Engine.Scene);
	}

	[Fact]
	public void GameOverSaysSoInTheSavedLanguageAndGoesBackToTheMenu()
	{
		Open("GameOver");
		Assert.Equal(0.55f, AudioListener.volume);
		Assert.True(Drawn("G A M E   O V E R"));
		PlayerPrefs.SetInt("LangEng", 0);
		Open("GameOver");
		Assert.True(Drawn("И Г Р А   О К О Н Ч Е Н А"));
		Click("ВЫХОД");
		Assert.Equal("MainMenu", Engine.Scene);
	}

	[Fact]
	public void GameEndThickensTheFogThenLoadsTheMenuByItself()
	{
		Open("LevelEnd");
		// With no saved volume the screen sets 0.55. Once AudioVolum is saved as 80, it uses 80 /
		// 100 = 0.8.
		Assert.Equal(0.55f, AudioListener.volume);
		PlayerPrefs.SetFloat("AudioVolum", 80);
		Open("LevelEnd");
		Assert.Equal(0.8f, AudioListener.volume);
		Assert.True(Drawn("Congratulation!!! \nand Thanks for playing!"));
		// With no input, the fog must grow within 10 frames and the menu must load within 400
		// more.
		float fog = RenderSettings.fogDensity;
		Frames(10);
		Assert.True(RenderSettings.fogDensity > fog);
		Frames(400);
		Assert.Equal("MainMenu", Engine.Scene);
		Open("LevelEnd");
		Click("M A I N   M E N U");
		Assert.Equal("MainMenu", Engine.Scene);
	}
}

public class PauseMenuTests : Play
{
	[Fact]
	public void EscapePausesAndResumes()
	{
		Open("Level001");
		Assert.False(Screen.showCursor);
		// Escape pauses: time stops, the cursor returns and mouse look is switched off. A second
		// press undoes all three.
		Key(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor);
		Assert.Equal(0, _MouseLookJava.mouselookON);
		Assert.True(Drawn("C o n t i n u e"));
		Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, _MouseLookJava.mouselookON);
		Assert.False(Drawn("C o n t i n u e"));
	}

	[Fact]
	public void ContinueResumesTimeAndMouseLook()
	{
		Open("Level001");
		Key(KeyCode.Escape);
		Click("C o n t i n u e");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Screen.showCursor);
		// After Continue, mouse input must turn the Flashlight's look script again once the settle
		// frames pass.
		Look(0, 1);
		Assert.Equal(15f, Get<_MouseLookJava>("Flashlight").rotationY);
	}

	[Fact]
	public void QualityListMainMenuAndQuit()
	{
		Open("Level001");
		Key(KeyCode.Escape);
		Click("Change Graphics Quality");
		Click("Fastest");
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Click("Change Graphics Quality");
		Assert.False(Drawn("Fastest"));
		Click("M a i n   M e n u");
		Assert.Equal("MainMenu", Engine.Scene);
		// Leaving through the main menu must undo the pause's zero time scale.
		Assert.Equal(1, Time.timeScale);
		Open("Level001");
		Key(KeyCode.Escape);
		Click("Q U I T");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void TextsFollowTheSavedLanguage()
	{
		PlayerPrefs.SetInt("LangEng", 0);
		Open("Level001");
		Key(KeyCode.Escape);
		Click("В игру");
		Assert.Equal(1, _MouseLookJava.mouselookON);
		Key(KeyCode.Escape);
		Click("Главное Меню");
		Assert.Equal("MainMenu", Engine.Scene);
	}
}

public class StartTests : Play
{
	[Fact]
	public void TheReadmeSessionGoesFromTheMenuIntoTheLevelFiresAndPauses()
	{
		// Console and engine output go to one writer, so everything the commands print is
		// captured. The finally block restores the console even if a command throws.
		var console = Console.Out;
		var shown = new StringWriter();
		Console.SetOut(shown);
		Engine.Output = shown;
		try
		{
			Engine.Open("MainMenu");
			foreach (var line in new[] { "wait 1", "click new game", "wait 5", "key mouse 0", "key escape", "show Player" })
				Commands.Run(line);
		}
		finally { Console.SetOut(console); }
		string text = shown.ToString();
		Assert.Contains("scene Level001", text);
		Assert.Contains("sound Shot", text);
		Assert.Contains("Button \"C o n t i n u e\"", text);
		Assert.Contains("Player active=True position=(0.0, 1.0, 0.0)", text);
	}
}
