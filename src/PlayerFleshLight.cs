using System;
using UnityEngine;

[Serializable]
public class PlayerFleshLight : MonoBehaviour
{
    [NonSerialized]
    public static bool fleshlight; //переменаая фонарика 

    /// <summary>
    /// The static flag is shared by every instance. It starts out matching child 0's active state
    /// so the first F press toggles correctly.
    /// </summary>
    void Start()
    {
        if (this.transform.GetChild(0).gameObject.activeSelf)
            fleshlight = true;
        else
            fleshlight = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F)) //если нажата кнопка F
            if (!fleshlight)//если фонарик не включен 
            {
                fleshlight = true;//тагда включи фонарик
                this.transform.GetChild(0).gameObject.SetActiveRecursively(true);
            }
            else //если фонарик включен
            {
                fleshlight = false;//тагда выключи фонарик
                this.transform.GetChild(0).gameObject.SetActiveRecursively(false);
            }
    }
}
