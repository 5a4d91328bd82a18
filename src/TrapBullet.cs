/*
 * Trap projectile that reacts only to colliders carrying both IBeHit and Player, dealing damage
 * through IBeHit and then destroying itself.
 */
using UnityEngine;

public class TrapBullet : MonoBehaviour
{
    public GameObject owner;
    public int damage = 10;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out IBeHit beHit) && other.TryGetComponent(out Player player))
        {
            //判断碰撞人是否是玩家
            beHit.TakeDamage(damage, owner);
            Destroy(gameObject);
        }

    }

}
