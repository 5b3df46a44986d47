/*
 * Holds the player's health and sets up the shared ammo counters of FX_Weapon_Linecast. Each H
 * press costs one health point, and health at zero or below loads the GameOver scene. OnGUI shows
 * the clip count and the shots left in the current clip.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerGUIControl : MonoBehaviour
{
    public GUISkin guiHealth;
    public GUISkin guiStyle2;
    public GUISkin guiStyle3;
    public GUISkin guiStyle4;
    [NonSerialized]
    public static int Weapon1 = 25;
    [NonSerialized]
    public static int Weapon2 = 50;
    [NonSerialized]
    public static int PlHealth = 100;
    
    void Start() //переменная хп грока (100)
    {
        // These statics keep their values across scene loads, so they are reset here.
        PlHealth = 100;
        FX_Weapon_Linecast.CurShotCount = 30;
        FX_Weapon_Linecast.ShotsPerClip = 30;
        FX_Weapon_Linecast.ClipCount = 5;
    }
    
    void Update() //получение урона (при нажатии H)
    {
        if (Input.GetKeyDown("h"))
            PlHealth--;

        if (PlHealth <= 0)
            Application.LoadLevel("GameOver");
    }
    
    void OnGUI()
    {
        GUI.skin = guiHealth;
        GUI.Label(new Rect(0, 75, 128, 64), "    " + FX_Weapon_Linecast.ClipCount + "          " + FX_Weapon_Linecast.CurShotCount + "/" + FX_Weapon_Linecast.ShotsPerClip);
    }
}
