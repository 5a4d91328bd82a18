/*
 * Tests the rules the features depend on. PlayerStats is built bare, and CombatEvents handlers
 * record what each call raises. The skill tests confirm that a cast is refused with too little
 * mana or after death, and the drop tables are checked for consistency.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// 各功能所依赖的规则：玩家数值、技能拒绝释放、掉落表
public class RuleTests : GameTest
{
    [Fact]
    public void PlayerStatsClampCapAndReset()
    {
        var stats = new PlayerStats();
        float healed = 0, used = 0;
        int died = 0, reset = 0;
        CombatEvents.PlayerHeal += v => healed = v;
        CombatEvents.PlayerUseMp += v => used = v;
        CombatEvents.PlayerDied += () => died++;
        CombatEvents.ResetHpMp += () => reset++;
        // At full HP, AddHp leaves HP at 500, yet PlayerHeal still reports the requested 50.
        stats.AddHp(50);
        Assert.Equal((500f, 50f), (stats.GetnowHp(), healed));
        // Spending 101 of 100 mana fails and changes nothing; spending 30 succeeds, leaving 70.
        Assert.False(stats.ReduceMp(101));
        Assert.True(stats.ReduceMp(30));
        Assert.Equal((70f, 30f), (stats.GetMp(), used));
        stats.ReduceHp(600);
        Assert.Equal((0f, 1, true), (stats.GetnowHp(), died, stats.playedied));
        stats.AddMoveSpeed(100);
        stats.AddAttackSpeed(5);
        // A negative add and a negative reduce both leave attack at 0. The Add calls are capped at
        // 10 for move speed and 3 for attack speed.
        stats.AddAttack(-100);
        stats.ReduceAttack(-5);
        Assert.Equal((10f, 3f, 0), (stats.GetMoveSpeed(), stats.GetAttackSpeed(), stats.GetAttack()));
        // SetMoveSpeed bypasses the cap and stores 20.
        stats.SetMoveSpeed(20);
        Assert.Equal(20f, stats.GetMoveSpeed());
        // ResetHpMp restores 500/100, clears the death flag and raises ResetHpMp exactly once.
        stats.ResetHpMp();
        Assert.Equal((500f, 100f, false, 1), (stats.GetnowHp(), stats.GetMp(), stats.playedied, reset));
    }

    [Fact]
    public void SkillIsNotCastWithTooLittleManaOrWhenDead()
    {
        Player.transform.position = new Vector3(0, -40);
        Do("click 解锁所有技能");
        Stats.SetMp(4);
        Do("key Alpha1");
        SkillCD slot = Object.FindObjectOfType<SkillBoxManage>().ALlSkill[0].GetComponent<SkillCD>();
        // With 4 mana, below skill 1's cost of 5, nothing is spent, spawned or counted down.
        Assert.Equal((4f, 0, false), (Stats.GetMp(), Count("Ultimatebluut(Clone)"), slot.cdtext.gameObject.activeSelf));
        Stats.SetMp(100);
        Do("key Alpha1");
        // A successful cast spawns five Ultimatebluut projectiles.
        Assert.Equal((95f, 5), (Stats.GetMp(), Count("Ultimatebluut(Clone)")));
        // Waiting out the cooldown ensures the last refusal comes from death, not from the
        // cooldown.
        Do("wait 3.1");
        Player.GetComponent<PlayerHealth>().TakeDamage(500, null);
        Stats.SetMp(100);
        Do("key Alpha1");
        Assert.Equal((100f, 0), (Stats.GetMp(), Count("Ultimatebluut(Clone)")));
    }

    [Fact]
    public void EveryDropPairHasAName()
    {
        // Flattens every drop type with each of its ids into (type, id) pairs. There are 18 pairs,
        // and each must have a name entry.
        var pairs = DroppedDataDict.AllDroppedTypes.SelectMany(t => DroppedDataDict.drpdDict[t].Select(id => (t, id))).ToList();
        Assert.Equal(18, pairs.Count);
        Assert.All(pairs, p => Assert.True(DroppedDataDict.drpdnameDict.ContainsKey(p)));
    }
}
