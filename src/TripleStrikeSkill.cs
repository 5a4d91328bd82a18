/*
 * Fires three projectiles in a burst: Execute starts a coroutine on the player that spawns one
 * every 0.1 seconds. Each starts at the player's current position and flies at 10 units per second
 * in the current facing. Cooldown works as in the other skills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TripleStrikeSkill : ISkill
{

    // 数据字典读取

    public int SkillId => 3;
    public float UseMp => SkillDataDict.Skilldict[SkillId].UseMp;
    public float Cooldowntime => SkillDataDict.Skilldict[SkillId].Cooldowntime;
    public KeyCode Key => SkillDataDict.Skilldict[SkillId].Key;
    public float lastCastTime { get; set; } = -999f;
    public int Atk { get; set; } = SkillDataDict.Skilldict[3].Atk;

    public void Execute(Player player)
    {
        // 实例化三个圆形碰撞体

        player.StartCoroutine(TripleStrikeCoroutine(player.transform));
    }
    IEnumerator TripleStrikeCoroutine(Transform playertransform)
    {
        for (int i = 0; i < 3; i++)
        {
            // 每0.1秒生成一个碰撞体
            yield return new WaitForSeconds(0.1f);
            // 实例化子弹
            GameObject bullet = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/TripleStrikeBullet"), playertransform.position, Quaternion.identity);
            bullet.GetComponent<BulletBase>().owner = playertransform.gameObject;
            bullet.GetComponent<BulletBase>().damage = Atk;
            // 给子弹一个速度
            float vx = playertransform.localScale.x == -1 ? 1 : -1;
            bullet.GetComponent<Rigidbody2D>().velocity = Vector2.right * vx * 10f;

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
