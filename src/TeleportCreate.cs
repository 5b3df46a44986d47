using System;
using UnityEngine;

[Serializable]
public class TeleportCreate : MonoBehaviour
{
    [NonSerialized]
    public static int DestroyEnemy; //Проверка на количество убитых врагов 
    public GameObject Telep;//префаб телепорта 
    public int EnemyCount;//Всего врагов

    /// <summary>
    /// The static count outlives scene loads, so it is zeroed here.
    /// </summary>
    void Start()
    {
        DestroyEnemy = 0;
    }
    
    void Update()
    {
        if (DestroyEnemy >= EnemyCount)//если убито не меньше врагов, чем расставлено 
        {
            UnityEngine.Object.Instantiate(Telep, this.transform.position, this.transform.rotation);//то создается телепорт 
            // Destroying this stops Update, so only one teleporter spawns. With EnemyCount 0 it
            // spawns at once.
            UnityEngine.Object.Destroy(this.gameObject);//а он уничтожается
        }
    }
}
