/*
 * Boomerang projectile that spins 500 degrees every frame. On touching a monster it deals damage
 * and spawns a hit effect and sound, but it is not destroyed, so it can hit several monsters per
 * throw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomerangBullet : BulletBase
{
    void Start()
    {

        StartCoroutine("Rotate");

    }

    public void Setdamage(int hitDamage)
    {
        damage = hitDamage;
    }

    IEnumerator Rotate()
    {
        while (true)
        {
            gameObject.transform.Rotate(0, 0, 500);
            yield return null;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent(out Monster monster))
        {
            monster.TakeDamage(damage,owner);
            Instantiate(Resources.Load<GameObject>("SpecialEffects/测试爆炸特效"), monster.transform.position, Quaternion.identity);
            SoundManage.Instance.PlaySoundEffect(SoundDataDict.soundDatadict_Sound["回旋镖击中"]);
        }
    }
}
