/*
 * Grappling hook skill: Execute spawns the hook if none exists, adds a LineRenderer and
 * DistanceJoint2D to the player on first use, then fires. The hook flies until it hits something
 * or maxFlyTime passes. A monster hit makes the player a static body and drives the joint toward
 * the monster. Either outcome starts one ReturnCoroutine that draws the hook back, destroys it and
 * resets the state. Canfire blocks refiring until that return ends, and tempReturnCoroutine stops
 * the timer and a hit from starting two returns.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

public class HookSkill : ISkill
{
    // 数据字典读取

    public int SkillId => 4;
    public float UseMp => SkillDataDict.Skilldict[SkillId].UseMp;
    public float Cooldowntime => SkillDataDict.Skilldict[SkillId].Cooldowntime;
    public KeyCode Key => SkillDataDict.Skilldict[SkillId].Key;
    public float lastCastTime { get; set; } = -999f;
    public int Atk { get; set; } = SkillDataDict.Skilldict[4].Atk;


    [SerializeField] private LineRenderer lineRenderer;
    [SerializeField] private DistanceJoint2D distanceJoint;
    [SerializeField] private GameObject hook;
    [SerializeField] private float hookSpeed = 10;
    [SerializeField] private float maxFlyTime = 1f;
    private Rigidbody2D hookRb;
    private Player targetPlayer;
    /// <summary>
    /// Set true on each fire and cleared only by a monster hit, so a wall hit leaves it true.
    /// </summary>
    public bool CanHit;
    /// <summary>
    /// Cleared by FireHook and set again only at the end of ReturnCoroutine.
    /// </summary>
    bool Canfire = true;
    /// <summary>
    /// Holds the running return; while it is non-null, neither FlyTimer nor OnHookHit starts
    /// another.
    /// </summary>
    Coroutine tempReturnCoroutine;

    public void Execute(Player player)
    {
        targetPlayer = player;
        if (hook == null)//防止二次实例化
        {
            hook = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/HookBullet"), player.transform.position, Quaternion.identity);
            hook.GetComponent<BulletBase>().owner = player.gameObject;
            hook.GetComponent<BulletBase>().damage = Atk;
            
            hook.transform.position = player.transform.position;
            hook.GetComponent<HookBullet>().SetHookSkill(this);
            hookRb = hook.GetComponent<Rigidbody2D>();
        }
        // Runs only while the player has no LineRenderer; the joint starts disabled with
        // autoConfigureDistance off, so only Setjoint sets its distance.
        if (player.GetComponent<LineRenderer>() == null)
        {
            player.AddComponent<LineRenderer>();
            player.AddComponent<DistanceJoint2D>();
            lineRenderer = player.GetComponent<LineRenderer>();
            lineRenderer.widthMultiplier = 0.1f;
            lineRenderer.enabled = false;
            distanceJoint = player.GetComponent<DistanceJoint2D>();
            distanceJoint.enabled = false;
            distanceJoint.autoConfigureDistance = false;
        }
        FireHook();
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

    void FireHook()
    {
        if (!Canfire)
        {
            return;
        }
        CanHit = true;
        Canfire = false;
        float vx = targetPlayer.transform.localScale.x == -1 ? 1 : -1;
        // The velocity is the player's right vector times ±hookSpeed, so an unrotated player fires
        // at 10 units per second along x.
        hookRb.velocity = targetPlayer.transform.right * vx * hookSpeed;

        targetPlayer.StartCoroutine(FlyTimer());
    }

    IEnumerator FlyTimer()
    {
        targetPlayer.StartCoroutine(UpdateLineControl());
        // 等待最大飞行时间
        yield return new WaitForSeconds(maxFlyTime);
        // 如果还没命中目标，就返回
        if (tempReturnCoroutine == null && hookRb != null)
        {
            hookRb.velocity = Vector2.zero;
            tempReturnCoroutine = targetPlayer.StartCoroutine(ReturnCoroutine());
        }
    }

    IEnumerator UpdateLineControl()
    {
        // 启用 LineRenderer
        lineRenderer.enabled = true;
        while (true)
        {
            // Refreshes the line about every 0.01 s; the loop ends once hook is cleared after the
            // return.
            yield return new WaitForSeconds(0.01f);
            // 设置线段起点为玩家
            lineRenderer.SetPosition(0, targetPlayer.transform.position);
            // 设置线段终点为钩子
            if (hook == null)
            {
                break;
            }

            lineRenderer.SetPosition(1, hook.transform.position);

        }
    }

    public void OnHookHit(GameObject target)
    {
        if (!CanHit)
        {
            return;
        }//防止多次碰撞

        // 钩子碰到敌人或墙壁调用这个函数
        if (target != null)
        {
            // Only a monster hit clears CanHit; a null target means a wall.
            CanHit = false;
            // 如果碰到了怪物，可以在这里进行拉近或其他逻辑
            targetPlayer.StartCoroutine(Setjoint(target));

        }
        if (tempReturnCoroutine == null && hookRb != null)
        {
            hookRb.velocity = Vector2.zero;
            tempReturnCoroutine = targetPlayer.StartCoroutine(ReturnCoroutine());
        }

    }

    IEnumerator ReturnCoroutine()
    {
        // 设置钩子回到玩家位置的逻辑
        float distance = Vector2.Distance(hook.transform.position, targetPlayer.transform.position);
        // Moves hookSpeed * deltaTime per frame until within 0.5 units, then snaps onto the
        // player.
        while (distance > 0.5f)
        {
            hook.transform.position = Vector2.MoveTowards(hook.transform.position, targetPlayer.transform.position, hookSpeed * Time.deltaTime);
            distance = Vector2.Distance(hook.transform.position, targetPlayer.transform.position);
            yield return null;
        }
        hook.transform.position = targetPlayer.transform.position;
        targetPlayer.StopCoroutine(UpdateLineControl());
        hook.GetComponent<HookBullet>().DistoryHookBullet();
        lineRenderer.enabled = false;
        // Clearing hook, Canfire and tempReturnCoroutine lets the next Execute spawn and fire a
        // fresh hook.
        hook = null;
        Canfire = true;
        tempReturnCoroutine = null;
        //解决玩家冻住问题
        targetPlayer.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }

    // 动态连接怪物移动
    IEnumerator Setjoint(GameObject targetGameObject)
    {
        //判断怪物是否存在
        if (targetGameObject == null)
        {
            yield break;
        }

        distanceJoint.enabled = true;
        // The static body keeps the player fixed while joined; the end of this loop or
        // ReturnCoroutine sets it back to Dynamic.
        targetPlayer.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        float distance = Vector2.Distance(targetPlayer.transform.position, hook.transform.position);//暂时线条连接钩子
        // Each frame the joint distance is set to the player-to-hook distance, which shrinks as
        // the hook returns, shortening the joint; the loop ends at 1 unit or less.
        while (distance > 1f)
        {
            if (targetGameObject == null)
            {
                // If the monster dies mid-pull the joint is released here and ReturnCoroutine
                // restores bodyType.
                distanceJoint.enabled = false;
                yield break;
            }
            distanceJoint.connectedBody = targetGameObject.GetComponent<Rigidbody2D>();
            //每一帧重新获取最新距离
            distanceJoint.distance = distance;
            distance = Vector2.Distance(targetPlayer.transform.position, hook.transform.position);
            yield return null;
        }
        distanceJoint.connectedBody = null;
        distanceJoint.enabled = false;
        targetPlayer.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

    }
}
