/*
 * Shows a controls help screen in English or Russian, chosen by the LangEng player preference that
 * Awake reads once before drawing begins; OnGUI then redraws the panel on every GUI event, and its
 * single button returns to the MainMenu scene.
 */
using UnityEngine;

[System.Serializable]

public class Help : MonoBehaviour {
public GUISkin guiHelp;
public GUISkin guiHelpRus;
bool LangSelectENG = true;

public void Awake() {
 // A missing key is stored as 1, so later loads see English; any stored value other than 0 or 1
 // leaves the English default in place.
 if ( PlayerPrefs.HasKey ("LangEng") ) {

if ( PlayerPrefs.GetInt("LangEng")==1 ){ LangSelectENG = true; }
if ( PlayerPrefs.GetInt("LangEng")==0 ){ LangSelectENG = false; }
} else { 
PlayerPrefs.SetInt("LangEng", 1 ); 
}

}

public void  OnGUI (){

if (LangSelectENG == true) {
GUI.skin = guiHelp;
GUI.Box(new Rect(Screen.width/2-175,Screen.height/2-150,350,450),"Help");
GUI.TextField(new Rect(Screen.width/2-155,Screen.height/2-120,310,320), "\nLeft click - Fire \n\nRight click - Zoom \n\nWASD - Movement \n\nLShift - Run \n\nCtrl - Crouch \n\nF/G - On/Off Flashlight");
if(GUI.Button(new Rect(Screen.width/2-75,Screen.height/2+240,150,40), "OK")){
   Application.LoadLevel("MainMenu");
}
}else
{
GUI.skin = guiHelpRus;
GUI.Box(new Rect(Screen.width/2-175,Screen.height/2-150,350,450),"Управление");
GUI.TextField(new Rect(Screen.width/2-155,Screen.height/2-120,310,350), "\nЛевая кл. мыши - \nАтака \n\nПравая кл. мыши - \nПриблизить \n\nW A S D - Движение \n\nLShift - Бег \nCtrl - Пригнуться \n\nF/G - Вкл/Выкл Фонарь");
if(GUI.Button(new Rect(Screen.width/2-75,Screen.height/2+240,150,40), "Назад")){
   Application.LoadLevel("MainMenu");
}
}
}
}
