/*
 * Holds the player's health, mana, attack, defense, attack speed and move speed, with getters and
 * bounded changes. Health and mana changes raise CombatEvents so that bars and other listeners
 * update. The combat and movement stats change without events. ResetHpMp refills both pools,
 * clears the death flag and raises the reset event.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStats
{
    [Header("生命")]
    private float maxHp = 500;//角色上限血
    private float nowHp = 500;//角色当前血
    /// <summary>
    /// ReduceHp and PlayerHealth.Die set this flag, and only ResetHpMp clears it.
    /// </summary>
    public bool playedied = false;//是否死亡
    //血量方法
    public float GetnowHp(){ return nowHp; }//获取当前血量
    public float GetmaxHp(){ return maxHp; }//获取血量上限

    public void AddHp(int value)//增加当前血量
    {
        if (value <= 0) return;
        // Healing is clamped to maxHp: at 480 of 500, healing 50 ends at 500, yet the event still
        // reports 50.
        nowHp = Mathf.Clamp(nowHp + value, 0, maxHp);
        CombatEvents.PlayerHeal?.Invoke(value);
    }
    public void ReduceHp(int value)//减少当前血量
    {
        if (value <= 0) return;
        nowHp = Mathf.Clamp(nowHp - value, 0, maxHp);
        if (nowHp <= 0)
        {
            // The death event fires before playedied is set, then the damage event follows. Any
            // hit that leaves health at 0 raises death again, so callers such as
            // PlayerHealth.TakeDamage check playedied first.
            CombatEvents.PlayerDied?.Invoke(); // 死亡回调
            playedied = true;
        }
        CombatEvents.PlayerTakeDamage?.Invoke(value);
    }
    public void SetHp(int value)//设置当前血量
    {
        // Sets health with no event and leaves the death flag as it is.
        nowHp = Mathf.Clamp(value, 0, maxHp);
    }
    public bool IsDead()//判断是否没血
    {
        return nowHp <= 0;
    }

    //法力
    [Header("法力")]
    private float maxMp = 100;//角色法力上限
    private float nowMp = 100;//角色当前法力
    //法力方法
    public float GetMp() { return nowMp; }//获取当前法力
    public float GetMaxMp() { return maxMp; }//获取当前法力上限

    public void AddMp(int value)//增加当前法力
    { 
        if (value <= 0) return;
        nowMp = Mathf.Clamp(nowMp + value, 0, maxMp);
        CombatEvents.PlayerUpMp?.Invoke(value);
    }
    public bool ReduceMp(float value)//减少当前法力(返回是否成功使用)
    {
        // Costs of zero or less succeed with no change. Example: with 30 mana, a cost of 40
        // returns false and leaves 30.
        if (value <= 0) return true;
        if (nowMp < value) { return false; }
        nowMp -= value;
        CombatEvents.PlayerUseMp?.Invoke(value);
        return true;
    }
    public void SetMp(int value)//设置当前法力
    {
        nowMp = Mathf.Clamp(value, 0, maxMp);
    }

    //角色属性
    [Header("战斗属性")]
    private int attack = 30; //角色攻击力
    private int defense = 5; //角色防御力
    private float attackSpeed = 1; //角色攻速
    //攻击方法
    public int GetAttack() { return attack; }
    public void AddAttack(int value)
    {
        if (value == 0) return;
        // Negative values are accepted and the result is floored at 0, so 30 plus -50 gives 0.
        attack = Mathf.Max(0, attack + value);
    }
    public void ReduceAttack(int value)
    {
        if (value <= 0) return;
        attack = Mathf.Max(0, attack - value);
    }
    public void SetAttack(int value)
    {
        attack = Mathf.Max(0, value);
    }

    //防御方法
    public int GetDefense() { return defense; }
    public void AddDefense(int value)
    {
        if (value == 0) return;
        defense = Mathf.Max(0, defense + value);
    }
    public void ReduceDefense(int value)
    {
        if (value <= 0) return;
        defense = Mathf.Max(0, defense - value);
    }
    public void SetDefense(int value)
    {
        defense = Mathf.Max(0, value);
    }
    //攻速方法
    public float GetAttackSpeed() { return attackSpeed; }
    public void AddAttackSpeed(float value)
    {
        if (value == 0) return;
        attackSpeed = Mathf.Max(0, attackSpeed + value);
        // Only Add caps attack speed at 3. Reduce and Set only floor it at 0.
        if (attackSpeed > 3)
        {
            attackSpeed = 3;
        }
    }
    public void ReduceAttackSpeed(float value)
    {
        if (value <= 0) return;
        attackSpeed = Mathf.Max(0, attackSpeed - value);
    }
    public void SetAttackSpeed(float value)
    {
        attackSpeed = Mathf.Max(0, value);
    }

    //移动
    [Header("移动")]
    private float moveSpeed = 5; //角色速度
    //移动方法
    public float GetMoveSpeed() { return moveSpeed; }
    public void AddMoveSpeed(float value)
    {
        if (value == 0) return;
        moveSpeed = Mathf.Max(0, moveSpeed + value);
        // The same pattern holds here: Add caps move speed at 10, while Reduce and Set only floor
        // it at 0.
        if (moveSpeed > 10)
        {
            moveSpeed = 10;
        }
    }
    public void ReduceMoveSpeed(float value)
    {
        if (value <= 0) return;
        moveSpeed = Mathf.Max(0, moveSpeed - value);
    }
    public void SetMoveSpeed(float value)
    {
        moveSpeed = Mathf.Max(0, value);
    }

    //重置Hp和蓝量
    public void ResetHpMp()
    {
        // Refilling raises no heal or mana events. Listeners refresh through the reset event
        // instead.
        nowHp = maxHp;
        nowMp = maxMp;
        playedied = false;
        CombatEvents.ResetHpMp?.Invoke();
    }
}
