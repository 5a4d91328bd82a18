/*
 * A melee monster driven by physics in FixedUpdate. It returns home once it is maxChaseDistance
 * from its spawn point. Inside stopDistance it stops and dashes at the player when the cooldown
 * allows. Inside chaseDistance it walks toward the player, and otherwise it stands still. The hit
 * box is active only during a dash, and isDashing pauses the decision loop until the dash
 * coroutine ends.
 */
using UnityEngine;
using System.Collections;
// 怪物1
public class Monster1 : Monster
{
    public MonsterStats stats;

    [Header("追击参数")]
    public float chaseDistance = 10f;
    public float stopDistance = 3f;   // 触发冲刺
    public float maxChaseDistance = 20f;

    [Header("冲刺技能")]
    public float dashSpeed = 15f;
    public float dashDuration = 0.25f;
    public int coolingtime = 8;

    private Player player;
    // 怪物出生点坐标
    private Vector3 bornPos;
    [Header("伤害碰撞体")]
    public MonsterHItBox hitBox;
    private Rigidbody2D rb;

    private bool isDashing;
    private float nextDashTime;

    public override void Start()
    {
        // Fullhp is set from stats before base.Start, so the base copy into nowhp uses the stats
        // value.
        Fullhp = stats.health;
        nowhp = Fullhp;
        if (hitBox != null)
        {
            hitBox.damage = stats.damage;
            hitBox.owner = gameObject;
        }
        base.Start();
        bornPos = transform.position;
        rb = GetComponent<Rigidbody2D>();
        player = FindObjectOfType<Player>();

        // The hit box starts hidden, so touching the monster only hurts while it is dashing.
        if (hitBox != null)
            hitBox.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (player == null || isDashing) return;

        float distToPlayer = Vector2.Distance(transform.position, player.transform.position);
        float distToBorn = Vector2.Distance(transform.position, bornPos);

        // ---------------- 回家逻辑 ----------------
        if (distToBorn >= maxChaseDistance)
        {
            // Going home takes priority over the player, even when the player is close.
            MoveTo(bornPos);
            return;
        }
        // ---------------- 冲刺贴脸逻辑 ----------------
        // 已接近玩家，进入冲刺
        if (distToPlayer <= stopDistance)
        {
            rb.velocity = Vector2.zero;

            if (Time.time >= nextDashTime)
            {
                StartCoroutine(DashToPlayer());
            }
            return;
        }
        // ---------------- 普通追击 ----------------
        if (distToPlayer <= chaseDistance)
        {
            MoveTo(player.transform.position);
            return;
        }
        // ---------------- 否则待机 ----------------
        rb.velocity = Vector2.zero;
    }

    // 怪物冲刺前往玩家函数
    private IEnumerator DashToPlayer()
    {
        isDashing = true;

        // The cooldown starts when the dash begins. With coolingtime 8, the next dash can start no
        // sooner than 8 s after this one.
        nextDashTime = Time.time + coolingtime;

        if (hitBox != null)
            hitBox.gameObject.SetActive(true);
        // 获取怪物和玩家的方向
        Vector2 dashDir = (player.transform.position - transform.position).normalized;

        float timer = 0f;
        
        // Velocity is set again on every fixed step. With a 0.02 s fixed step and the default 0.25
        // s duration, this runs about 13 steps, giving roughly 15 × 0.26 ≈ 3.9 units of travel.
        while (timer < dashDuration)
        {
            rb.velocity = dashDir * dashSpeed;
            timer += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }

        rb.velocity = Vector2.zero;

        if (hitBox != null)
            hitBox.gameObject.SetActive(false);

        isDashing = false;
    }

    void MoveTo(Vector3 target)
    {
        Vector2 dir = (target - transform.position).normalized;
        rb.velocity = dir * stats.moveSpeed;
    }
}
