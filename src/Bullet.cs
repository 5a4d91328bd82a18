/*
 * Basic projectile that damages the first monster it touches and is destroyed on that hit or on
 * any Wall-tagged object.
 */
using UnityEngine;

public class Bullet : BulletBase
{

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out Monster monster))
        {
            monster.TakeDamage(damage, owner);
            Destroy(gameObject);
        }
        else if (other.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }

}
