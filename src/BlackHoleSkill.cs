/*
 * Casts the black hole by spawning the prefab at the player at a tenth of its size. A DOTween jump
 * lobs it 5 units in the facing direction, and on landing it is enlarged to 5 and starts its timed
 * destruction. CheckCooldowntime accepts a cast once Cooldowntime seconds have passed and records
 * that time.
 */
using DG.Tweening;
using UnityEngine;

public class BlackHoleSkill : ISkill
{

    // 数据字典读取
    public int SkillId => 6;
    public float UseMp => SkillDataDict.Skilldict[SkillId].UseMp;
    public float Cooldowntime => SkillDataDict.Skilldict[SkillId].Cooldowntime;
    public KeyCode Key => SkillDataDict.Skilldict[SkillId].Key;
    public float lastCastTime { get; set; } = -999f;
    public int Atk { get; set; } = SkillDataDict.Skilldict[6].Atk;

    public void Execute(Player player)
    {
        GameObject blackHole = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/BlackHoleBullet"), player.transform.position, Quaternion.identity);
        blackHole.GetComponent<BulletBase>().owner = player.gameObject;
        blackHole.GetComponent<BulletBase>().damage = Atk;
        // Only an x scale of exactly -1 sends it right (+1); any other scale sends it left.
        float vx = player.transform.localScale.x == -1 ? 1 : -1;

        blackHole.transform.localScale = 0.1f * Vector3.one; // 初始缩小
        // 使用DoTween来控制黑洞的移动和目标位置更新
        Vector3 targetPosition = player.transform.position + Vector3.right * vx * 5f;
        blackHole.transform.DOJump(targetPosition, 5f, 1, 1f)
         .OnComplete(() =>
         {
             blackHole.transform.localScale = 5f * Vector3.one; // 落地后放大
             blackHole.GetComponent<BlackHoleBullet>().Destruction();
         });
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
