/*
 * Declares a set of serializable enums and a mouse-look component; of the enums, only RotationAxes
 * is read by code in this file. Each frame, while the static mouselookON equals 1, the component
 * turns its transform from the mouse axes. Depending on axes it changes yaw, pitch or both.
 * PauseMenu2 sets that flag to 0 on pause and back to 1 on resume, so the view freezes while the
 * menu is open.
 */
using System;
using UnityEngine;

[Serializable]
public enum DestroyEvent
{
    Remove = 0,
    Replace = 1,
}

[Serializable]
public enum RotationAxes
{
    MouseXAndY = 0,
    MouseX = 1,
    MouseY = 2,
}

[Serializable]
public enum actSet
{
    Primary = 0,
    Secondary = 1,
}

[Serializable]
public enum actStyle
{
    Active = 0,
    Passive = 1,
}

[Serializable]
public enum allowShootingStyle
{
    Single_Only = 0,
    Burst_X3_Only = 1,
    Auto_Only = 2,
    Single_Burst_X3 = 3,
    Single_Auto = 4,
    Single_Burst_X3_Auto = 5,
    Burst_X3_Auto = 6,
}

[Serializable]
public enum controllerStyle
{
    First_Person_Action = 0,
    Third_Person_Action = 1,
    Third_Person_RPG = 2,
    Isometric = 3,
}

[Serializable]
public enum doorControl
{
    Animation_File = 0,
    Script = 1,
}

[Serializable]
public enum doorType
{
    Hinge = 0,
    Slide_Horizontal = 1,
    Slide_Vertical = 2,
}

[Serializable]
public enum handleAct
{
    Toggle = 0,
    Reset = 1,
    Disable = 2,
}

[Serializable]
public enum interactiveType
{
    Inventory_Item = 0,
    NPC = 1,
    User_Interface = 2,
}

[Serializable]
public enum layerState
{
    Default_Layer = 0,
    Player_FPA_Layer = 1,
    Player_TPARPG_Layer = 2,
    AI_Layer = 3,
}

[Serializable]
public enum leanState
{
    Center = 0,
    Lean_Left = 1,
    Lean_Right = 2,
}

[Serializable]
public enum lookState
{
    Change_Color = 0,
    Change_Texture = 1,
}

[Serializable]
public enum materialType
{
    Biped = 0,
    Concrete = 1,
    Energy = 2,
    Glass = 3,
    Ground = 4,
    Metal = 5,
    Water = 6,
    Wood = 7,
}

[Serializable]
public enum motionState
{
    Standing_Idle = 0,
    Walk_Forward = 1,
    Walk_Forward_Left = 2,
    Walk_Forward_Right = 3,
    Walk_Left = 4,
    Walk_Right = 5,
    Walk_Back = 6,
    Walk_Back_Left = 7,
    Walk_Back_Right = 8,
    Run_Forward = 9,
    Run_Forward_Left = 10,
    Run_Forward_Right = 11,
    Run_Left = 12,
    Run_Right = 13,
    Run_Back = 14,
    Run_Back_Left = 15,
    Run_Back_Right = 16,
    Crouch_Idle = 17,
    Crouch_Forward = 18,
    Crouch_Forward_Left = 19,
    Crouch_Forward_Right = 20,
    Crouch_Left = 21,
    Crouch_Right = 22,
    Crouch_Back = 23,
    Crouch_Back_Left = 24,
    Crouch_Back_Right = 25,
    Prone_Idle = 26,
    Prone_Forward = 27,
    Prone_Forward_Left = 28,
    Prone_Forward_Right = 29,
    Prone_Left = 30,
    Prone_Right = 31,
    Prone_Back = 32,
    Prone_Back_Left = 33,
    Prone_Back_Right = 34,
    Climb_Idle = 35,
    Climb_Up = 36,
    Climb_Down = 37,
    Climb_Left = 38,
    Climb_Right = 39,
    Swimming_Idle = 40,
    Swimming_Forward = 41,
    Swimming_Forward_Left = 42,
    Swimming_Forward_Right = 43,
    Swimming_Left = 44,
    Swimming_Right = 45,
    Swimming_Back = 46,
    Swimming_Back_Left = 47,
    Swimming_Back_Right = 48,
    Jumping = 49,
    Falling = 50,
}

[Serializable]
public enum poseState
{
    Standing = 0,
    Crouching = 1,
    Prone = 2,
    Climbing = 3,
    Jumping = 4,
    Falling = 5,
    Swimming = 6,
    Sitting = 7,
    Laying = 8,
    Dead = 9,
}

[Serializable]
public enum reticuleOpt
{
    Change_Color = 0,
    Replace_Texture = 1,
}

[Serializable]
public enum shootingStyle
{
    Single = 0,
    Burst_X3 = 1,
    Auto = 2,
}

[Serializable]
public enum specialEffectType
{
    SFX = 0,
    SimulatedProjectile = 1,
}

[Serializable]
public class _MouseLookJava : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in Update: both axes, yaw only, or any other value for pitch only.
    /// </summary>
    public RotationAxes axes = RotationAxes.MouseXAndY;
    /// <summary>
    /// Multiplies the raw mouse axis delta, so the result is in degrees per frame.
    /// </summary>
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    /// <summary>
    /// Accumulated pitch in degrees. It is kept in its own field because localEulerAngles.x reads
    /// back in the 0 to 360 range (minus 10 comes back as 350), which would break the clamp.
    /// </summary>
    public float rotationY = 0.0f;
    [NonSerialized]
    public static int mouselookON = 1;

    void Update()
    {
        if (mouselookON == 1) //пременная меню паузы
        {
            if (axes == RotationAxes.MouseXAndY)
            {
                // Yaw is read back from the transform and is never clamped, so it can turn freely
                // and wrap around.
                var rotationX = this.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
                // Example: rotationY 55, mouse delta 0.5 and sensitivity 15 give 62.5, which the
                // clamp cuts to 60.
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                // Pitch is negated because a positive X rotation tilts the view down, while moving
                // the mouse up should look up.
                this.transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
            }
            
            else if (axes == RotationAxes.MouseX)
            {
                // Adds the yaw delta straight to the current rotation; no clamp and no pitch
                // change.
                this.transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
            }
            
            else
            {
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                // Pitch-only mode keeps the current yaw and drops any roll.
                this.transform.localEulerAngles = new Vector3(-rotationY, this.transform.localEulerAngles.y, 0);
            }
        }
    }

    void Start()
    {
        // When a Rigidbody is attached, freezing its rotation stops physics from turning the
        // object, so only this script sets its orientation.
        if (rigidbody)
            rigidbody.freezeRotation = true;
    }
}
