using UnityEngine;
using UnityEngine.Serialization;

//怪物信息
public class MonsterStats : MonoBehaviour
{
    //怪物血量
    public int health;
    //怪物伤害值
    public int damage;
    //怪物移动速度
    public int moveSpeed;
}
