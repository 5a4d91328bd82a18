/*
 * Triple Strike projectile that damages the first monster it touches, plays the strike sound and
 * is destroyed; it is also destroyed on any Wall-tagged object.
 */
using UnityEngine;

public class TripleStrikeBullet : BulletBase
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out Monster monster))
        {
            monster.TakeDamage(damage,owner);
            SoundManage.Instance.PlaySoundEffect(SoundDataDict.soundDatadict_Sound["三光连斩"]);
            Destroy(gameObject);
        }
        else if (other.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }


}
