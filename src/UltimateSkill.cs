/*
 * Ultimate skill: a coroutine on the player spawns skillLv projectiles in one frame. Each is sent
 * outward at speed along its own angle and destroyed after 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UltimateSkill : ISkill
{
    // 数据字典读取

    public int SkillId => 1;
    public float UseMp => SkillDataDict.Skilldict[SkillId].UseMp;
    public float Cooldowntime => SkillDataDict.Skilldict[SkillId].Cooldowntime;
    public KeyCode Key => SkillDataDict.Skilldict[SkillId].Key;
    public float lastCastTime { get; set; } = -999f;
    public int Atk { get; set; } = SkillDataDict.Skilldict[1].Atk;

    private int skillLv = 5;//技能等级
    private float speed = 10;

    public void Execute(Player player)
    {

        player.StartCoroutine(Fire(player.transform));
    }
    IEnumerator Fire(Transform owner)
    {
        for (int i = 0; i < skillLv; i++)
        {

            GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Ultimatebluut"), owner.position, Quaternion.identity);
            g.GetComponent<BulletBase>().owner = owner.gameObject;
            g.GetComponent<BulletBase>().damage = Atk;
            //角度也就是pi概念，sin与cos求分量再加上角度变速度
            const int angleStep = 72;//角度参数按理来说应该360但是为了出现五叶扇形由360/skilllv确定
            // With skillLv 5 and 72° steps the angles are 0, 72, 144, 216 and 288, an even ring of
            // five.
            float angle = angleStep * i;//360/skilllv确定角度步长，i代表回合
            // Example: i = 1 gives (cos 72°, sin 72°) ≈ (0.31, 0.95), so the velocity is about
            // (3.1, 9.5) at speed 10.
            Vector2 dir= new(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));//将角度变成长度
            g.GetComponent<Rigidbody2D>().velocity= dir * speed;

            // 3秒后销毁这个投射物

            GameObject.Destroy(g, 3f);

        }

        // All spawns happen before this single yield, so the coroutine ends one frame after
        // Execute.
        yield return null;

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
