/*
 * Throws a boomerang from the player. Execute plays the launch sound and runs FireAndReturn on the
 * player, which sends the projectile outward for one second, then steers it back each frame and
 * destroys it on arrival. Cooldown works as in the other skills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomerangSkill : ISkill
{

    // 数据字典读取

    public int SkillId => 2;
    public float UseMp => SkillDataDict.Skilldict[SkillId].UseMp;
    public float Cooldowntime => SkillDataDict.Skilldict[SkillId].Cooldowntime;
    public KeyCode Key => SkillDataDict.Skilldict[SkillId].Key;
    /// <summary>
    /// Starting at -999 lets the first CheckCooldowntime pass whatever the game time.
    /// </summary>
    public float lastCastTime { get; set; } = -999f;
    public int Atk { get; set; } = SkillDataDict.Skilldict[2].Atk;

    public void Execute(Player player)
    {
        SoundManage.Instance.PlaySoundEffect(SoundDataDict.soundDatadict_Sound["回旋镖发射"]);

        player.StartCoroutine(FireAndReturn(player.transform));

    }

    IEnumerator FireAndReturn(Transform owner)
    {

        Debug.Log("Boomerang Skill");

        GameObject bullet = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/BoomerangBullet"), owner.position, Quaternion.identity);
        bullet.GetComponent<BulletBase>().owner = owner.gameObject;
        bullet.GetComponent<BulletBase>().damage = Atk;
        Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();

        float vx = owner.localScale.x == -1 ? 1 : -1;
        // At 10 units per second for the one-second wait below, it travels about 10 units out.
        rb.velocity = Vector2.right * vx * 10f;

        yield return new WaitForSeconds(1f);

        rb.velocity = Vector2.zero;
        // Kinematic, so physics no longer moves it; the return moves its position directly at 15
        // units per second.
        rb.isKinematic = true;

        // 回旋镖往回飞向玩家
        while (bullet != null && owner != null)
        {
            bullet.transform.position = Vector3.MoveTowards(bullet.transform.position, owner.position, 15f * Time.deltaTime);

            // 如果回旋镖回到玩家身边就销毁
            if (Vector3.Distance(bullet.transform.position, owner.position) < 0.2f)
            {
                GameObject.Destroy(bullet);
                yield break;
            }

            yield return null;
        }
    }
    
    public bool CheckCooldowntime()
    {
        if (Time.time - lastCastTime < Cooldowntime)
        {
            Debug.Log("技能冷却中...");
            return false;
        }
        lastCastTime = Time.time;
       
        return true;
    }



}
