/*
 * A trigger area that damages only objects carrying both an IBeHit component and Player, reporting
 * owner as the damage source.
 */
using UnityEngine;
//怪物碰撞体
public class MonsterHItBox : MonoBehaviour
{
    //伤害数
    public int damage = 10;
    //所属怪物
    public GameObject owner;

    //碰撞体碰撞时发送怪物伤害
    private void OnTriggerEnter2D(Collider2D other)
    {
        // 只打玩家
        if (other.TryGetComponent<IBeHit>(out var hit))
        {
            if (other.TryGetComponent<Player>(out var player))
            {
                hit.TakeDamage(damage, owner);
            }
        }
    }
}
