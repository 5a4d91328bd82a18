/*
 * A ranged monster. Update chooses one action per frame in priority order: return home, flee,
 * throw a trap, chase, or idle. FixedUpdate applies the flee push over several physics steps. The
 * flee cooldown and the attack cooldown are separate timers.
 */
using UnityEngine;
using DG.Tweening;
// 魔碎影虿
[RequireComponent(typeof(Rigidbody2D))]
public class Monster2 : Monster
{
    public MonsterStats stats;

    [Header("距离参数")]
    public float attackDistance = 10f;      // 攻击距离 N
    public float chaseMinDistance = 10f;    // 追击最小距离 N
    public float chaseMaxDistance = 15f;    // 追击最大距离 M
    public float maxHomeDistance = 15f;     // 离开出生点最大距离
    public float fleeDistance = 5f;         // 逃离距离

    [Header("攻击")]
    public float attackCooldown = 5f;

    [Header("逃离（物理）")]
    public float fleeForce = 8f;            // 逃离推力
    public float fleeTime = 0.2f;           // 推力持续时间
    public float fleeCooldown = 3f;

    public GameObject TrapBullet;
    public Transform firePoint;

    private Player player;
    private Rigidbody2D rb;

    private Vector3 bornPos;
    
    private float nextAttackTime;
    private float nextFleeTime;
    private bool isFleeing;
    private float fleeTimer;
    private Vector2 fleeDir;

    public override void Start()
    {
        Fullhp = stats.health;
        nowhp = Fullhp;
        base.Start();

        player = FindObjectOfType<Player>();
        rb = GetComponent<Rigidbody2D>();
        bornPos = transform.position;
    }

    void Update()
    {
        if (player == null) return;

        float distToPlayer = Vector2.Distance(transform.position, player.transform.position);
        float distToBorn = Vector2.Distance(transform.position, bornPos);

        // ---------------- 回家逻辑 ----------------
        if (distToBorn > maxHomeDistance)
        {
            // The home check runs even while fleeing, and MoveTo then overwrites the flee
            // velocity.
            MoveTo(bornPos);
            return;
        }

        // ---------------- 逃离逻辑 ----------------
        if (!isFleeing && distToPlayer <= fleeDistance && Time.time >= nextFleeTime)
        {
            // With the defaults, the bands work like this. At 5 or less it flees when off
            // cooldown. At 10 or less it stands still and throws. Between 10 and 15 it chases.
            // Beyond 15 it idles.
            StartFlee();
            return;
        }

        // ---------------- 攻击逻辑 ----------------
        if (!isFleeing && distToPlayer <= attackDistance)
        {
            // This also covers the 5-unit range while the flee cooldown runs, so a close player is
            // attacked instead.
            rb.velocity = Vector2.zero;
            TryThrowTrap();
            return;
        }

        // ---------------- 追击逻辑 ----------------
        if (!isFleeing && distToPlayer > chaseMinDistance && distToPlayer <= chaseMaxDistance)
        {
            MoveTo(player.transform.position);
            return;
        }

        // ---------------- 默认待机 ----------------
        if (!isFleeing) rb.velocity = Vector2.zero;//逃离时不清速度
    }

    void FixedUpdate()
    {
        // 逃离推力（但默认不锁死）
        if (!isFleeing) return;

        fleeTimer += Time.fixedDeltaTime;

        if (fleeTimer < fleeTime)
        {
            // Force mode adds to the existing velocity each step. With fleeTime 0.2 and a 0.02 s
            // step, this gives about 10 pushes away from the player.
            rb.AddForce(fleeDir * fleeForce, ForceMode2D.Force);
        }
        else
        {
            // Clearing the flag here hands control back to Update's attack and chase branches.
            isFleeing = false;
            fleeTimer = 0f;
        }
    }

    // 移动怪物到指定坐标，随后复用
    void MoveTo(Vector3 target)
    {
        Vector2 dir = (target - transform.position).normalized;
        rb.velocity = dir * stats.moveSpeed;
    }
    
    // 开始逃离
    void StartFlee()
    {
        // Velocity is zeroed before the push, so the force starts from rest and is not added to
        // the chase speed.
        isFleeing = true;
        fleeTimer = 0f;
        rb.velocity = Vector2.zero;//从静止开始逃离
        nextFleeTime = Time.time + fleeCooldown;
        // 逃离怪物方向和玩家向量相反
        fleeDir = (transform.position - player.transform.position).normalized;
    }
    
    // 投出投射物冷却计时
    void TryThrowTrap()
    {
        if (Time.time < nextAttackTime)
            return;

        nextAttackTime = Time.time + attackCooldown;
        ThrowTrap();
    }

    // 投出投射物（跳跃效果）
    void ThrowTrap()
    {
        if (TrapBullet == null || firePoint == null)
            return;

        // The target is taken at the moment of the throw, so the trap lands where the player
        // stood, not where they move to.
        Vector3 targetPos = player.transform.position;

        GameObject bullet = Instantiate(
            TrapBullet,
            firePoint.position,
            Quaternion.identity
        );

        float jumpDuration = 0.35f;
        float jumpPower = 2f;

        bullet.transform
            .DOJump(
                targetPos,
                jumpPower,
                1,
                jumpDuration
            )
            .SetEase(Ease.Linear);

        // With the defaults, the bullet is removed 0.85 s after spawning, which is 0.5 s after it
        // lands.
        Destroy(bullet, jumpDuration + 0.5f);
    }
}
