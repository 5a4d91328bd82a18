/*
 * Ultimate projectile that damages a monster with a hit effect and is destroyed on that hit, on a
 * Wall-tagged object, or by Recycle three seconds after each enable.
 */
using UnityEngine;

public class Ultimatebluut : BulletBase
{
    private void OnEnable()
    {
        Invoke("Recycle", 3f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out Monster monster))
        {
            monster.TakeDamage(damage, owner);
            Instantiate(Resources.Load<GameObject>("SpecialEffects/测试爆炸特效"), monster.transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }

    private void Recycle()
    {
        Destroy(gameObject);
    }
}
