/*
 * Plays short combat and level scenarios and checks their results against fixed numbers. Each test
 * places monsters with Only, drives input and time with Do command strings ("click", "key",
 * "wait") and with Wait, then reads state from components found through EngineHost, from Count,
 * LastSound and Stats, and from private fields through Field. Assertions inside one test build on
 * each other, so each one depends on the total time of the waits before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// 技能、怪物与关卡：技能、怪物受击、两种怪物、陷阱、生成与 Boss 传送门、传送、紧张条
public class CombatTests : GameTest
{
    // 面朝 +x（localScale.x 为 -1）并装备全部技能
    static void FaceRightWithSkills()
    {
        Player.transform.localScale = new Vector3(-1, 1, 1);
        Do("click 解锁所有技能");
    }

    [Fact]
    public void UltimateFiresFiveBulletsThatBlastMonsters()
    {
        Monster1 m = Only<Monster1>("Monster1", new Vector2(5, 0));
        Do("click 解锁所有技能", "key Alpha1");
        var shots = EngineHost.FindAll<Ultimatebluut>().Select(b => b.GetComponent<Rigidbody2D>().velocity).ToList();
        // Each velocity becomes a heading in whole degrees. Atan2 gives −180 to 180, and adding
        // 360 then taking the remainder maps that to 0–360: (−8.09, −5.88) gives −144, which
        // becomes 216. Once sorted, the five headings must start at 0 and be 72 degrees apart.
        Assert.Equal(new[] { 0, 72, 144, 216, 288 }, shots.Select(v => (int)System.MathF.Round((System.MathF.Atan2(v.y, v.x) * 180 / System.MathF.PI + 360) % 360)).OrderBy(a => a));
        Assert.All(shots, v => Assert.Equal(10, v.magnitude, 3));
        Wait(0.5f);
        // Monster1 starts at 300 (see the 250/300 bar check below), so by 0.5 s the blast has
        // taken 100, and exactly one explosion clone exists.
        Assert.Equal((200, 1), (m.nowhp, Count("测试爆炸特效(Clone)")));
        Wait(2.6f);
        // By 3.1 s in all, no ultimate bullet is left.
        Assert.Empty(EngineHost.FindAll<Ultimatebluut>());
    }

    [Fact]
    public void BoomerangFliesOutHitsAndReturns()
    {
        Monster1 m = Only<Monster1>("Monster1", new Vector2(5, 0));
        FaceRightWithSkills();
        Do("key Alpha2");
        Assert.Equal("Sounds/回旋镖发射", LastSound);
        Wait(0.4f);
        Assert.Equal((190, "Sounds/回旋镖击中"), (m.nowhp, LastSound));
        // The hit sound has played, yet the boomerang still moves at +10 along x, so a hit does
        // not turn it back.
        Assert.Equal(10, EngineHost.FindAll<BoomerangBullet>().Single().GetComponent<Rigidbody2D>().velocity.x, 3);
        Wait(2.5f);
        Assert.Empty(EngineHost.FindAll<BoomerangBullet>());
    }

    [Fact]
    public void TripleStrikeFiresThreeBulletsApart()
    {
        Monster1 boss = Only<Monster1>("Boss1", new Vector2(10.5f, 0));
        FaceRightWithSkills();
        Do("key Alpha3");
        // The strike's bullets are staggered: none exists right after the key press, and one
        // exists 0.1 s later.
        Assert.Equal(0, Count("TripleStrikeBullet(Clone)"));
        Do("wait 0.1");
        Assert.Equal(1, Count("TripleStrikeBullet(Clone)"));
        Wait(1.2f);
        // Boss1 drops from 1000 to 640, a loss of 3 × 120.
        Assert.Equal((1000 - 3 * 120, "Sounds/三光连斩"), (boss.nowhp, LastSound));
    }

    [Fact]
    public void HookPullsMonsterToStaticPlayerThenReturns()
    {
        Monster2 m = Only<Monster2>("Monster2", new Vector2(6, 0));
        FaceRightWithSkills();
        Do("key Alpha4", "wait 0.7");
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
        LineRenderer line = Player.GetComponent<LineRenderer>();
        // At 0.7 s the player's body is Static, so the pull cannot move the player, and the rope
        // line is drawn.
        Assert.Equal((70, RigidbodyType2D.Static, true), (m.nowhp, body.bodyType, line.enabled));
        Assert.InRange(Vector2.Distance(m.transform.position, line.positions[1]), 0, 0.8f);
        Wait(1.5f);
        Assert.InRange(Vector2.Distance(m.transform.position, Player.transform.position), 0, 1.6f);
        // Once the pull ends, the hook bullet is gone, the body is Dynamic again and the line is
        // hidden.
        Assert.Equal((0, RigidbodyType2D.Dynamic, false), (Count("HookBullet(Clone)"), body.bodyType, line.enabled));
        // 钩子的伤害打死被钩住的怪物：关节松开
        Do("wait 4", "key Alpha4", "wait 0.5");
        // Assert.False uses the object's bool conversion, which is false once the object is
        // destroyed.
        Assert.False(m);
        Assert.False(Player.GetComponent<DistanceJoint2D>().enabled);
    }

    [Fact]
    public void HookOnWallJustReturns()
    {
        Wait(1.05f);
        Player.transform.position = new Vector3(-15, 0);
        Do("click 解锁所有技能", "key Alpha4", "wait 0.5");
        // Nothing is latched here: the body stays Dynamic and the distance joint stays disabled.
        Assert.Equal(RigidbodyType2D.Dynamic, Player.GetComponent<Rigidbody2D>().bodyType);
        Assert.False(Player.GetComponent<DistanceJoint2D>().enabled);
        Wait(1);
        Assert.Equal(0, Count("HookBullet(Clone)"));
    }

    [Fact]
    public void BlackHoleLandsGrowsDamagesAndPulls()
    {
        Monster2 m = Only<Monster2>("Monster2", new Vector2(5, -1.5f));
        FaceRightWithSkills();
        Do("key Alpha6", "wait 1.1");
        BlackHoleBullet hole = EngineHost.FindAll<BlackHoleBullet>().Single();
        // The hole settles at y = 0 even though the monster is at y = −1.5, and its x is rounded
        // to two places before the compare.
        Assert.Equal((5f, 5f, 0f), (hole.transform.localScale.x, System.MathF.Round(hole.transform.position.x, 2), hole.transform.position.y));
        Assert.Equal(50, m.nowhp);
        float before = Vector2.Distance(m.transform.position, hole.transform.position);
        Wait(1);
        // Over one more second the monster closes in by between 0.001 and 0.5 units, which is a
        // slow pull.
        Assert.InRange(Vector2.Distance(m.transform.position, hole.transform.position), before - 0.5f, before - 0.001f);
        Wait(4);
        Assert.Empty(EngineHost.FindAll<BlackHoleBullet>());
    }

    [Fact]
    public void MonsterHitShowsNumberDropsAndDiesWithEvent()
    {
        Monster1 m = Only<Monster1>("Monster1", new Vector2(10, -10));
        (GameObject, Monster) killed = default;
        int kills = 0;
        // The handler also counts its calls, so a second kill event for the same monster would
        // show up as kills = 2.
        CombatEvents.OnEnemyKilled += (k, mon) => { killed = (k, mon); kills++; };
        m.TakeDamage(50, Player.gameObject);
        // A hit of 50 takes Monster1 from 300 to 250 and fires the BeHit trigger on its private
        // animator.
        Assert.Equal((250, "BeHit"), (m.nowhp, Field<Animator>(m, "monsterAnimator").lastTrigger));
        Assert.Contains(EngineHost.FindAll<TMPro.TMP_Text>(), t => t.name == "JumpNumber(Clone)" && t.text == "-50");
        Wait(0.6f);
        Assert.Equal(250f / 300, m.monsterHpbaner.FullhpImage.fillAmount, 3);
        DroppedBase drop = EngineHost.FindAll<DroppedBase>().Single();
        Assert.InRange(Vector2.Distance(drop.transform.position, m.transform.position), 0.5f, 1.5f);
        Assert.True(DroppedDataDict.drpdnameDict.ContainsKey((drop.droppedtype, drop.Droppedid)));
        // The 250 brings the monster to 0, and the extra 30 lands on a dying monster, yet the
        // event must fire once, with the player as the killer.
        m.TakeDamage(250, Player.gameObject);
        m.TakeDamage(30, Player.gameObject);
        Wait(0.05f);
        Assert.Equal((Player.gameObject, (Monster)m, 1), (killed.Item1, killed.Item2, kills));
        Assert.False(m);
    }

    [Fact]
    public void Monster1IdlesChasesDashesAndGoesHome()
    {
        Monster1 m = Only<Monster1>("Monster1", new Vector2(6, 0));
        Player.transform.position = new Vector3(-8, 0);
        Wait(0.05f);
        Vector3 idle = m.transform.position;
        Wait(1);
        // With the player 14 units away, the monster stays put for a full second.
        Assert.Equal(idle, m.transform.position);
        Player.transform.position = Vector3.zero;
        Wait(0.5f);
        Assert.Equal(3, m.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        Wait(1);
        // Player hit points read 480 one second into the chase, are still 480 six seconds later
        // and 460 two seconds after that, so the next hit of 20 lands between 7.5 and 9.5 s into
        // the chase.
        Assert.Equal(480, Stats.GetnowHp());
        Wait(6);
        Assert.Equal(480, Stats.GetnowHp());
        Wait(2);
        Assert.Equal(460, Stats.GetnowHp());
        m.transform.position = new Vector3(27, 0);
        Wait(0.5f);
        // From x = 27 the monster heads toward lower x; at its chase speed that gives 27 − 3 × 0.5
        // = 25.5, inside the window.
        Assert.InRange(m.transform.position.x, 25, 26.5f);
        // 没有设置冲刺碰撞体的怪物照样追击
        Monster1 loose = Object.Instantiate(Resources.Load<GameObject>("Monsters/Monster1"), new Vector3(-5, 0), Quaternion.identity).GetComponent<Monster1>();
        loose.hitBox = null;
        Wait(0.1f);
        Assert.Equal(3, loose.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
    }

    [Fact]
    public void Monster2ThrowsTrapsChasesFleesAndGoesHome()
    {
        Monster2 m = Only<Monster2>("Monster2", new Vector2(-6, 6));
        Wait(0.5f);
        // A difference of zero means that every TrapBullet clone then is a leftward bullet from
        // trap one.
        Assert.Equal((490f, 0), (Stats.GetnowHp(), Count("TrapBullet(Clone)") - TrapCount()));
        Player.transform.position = new Vector3(-6, -6);
        Wait(0.5f);
        Assert.InRange(m.transform.position.y, 4.9f, 5.1f);
        float y = m.transform.position.y;
        Player.transform.position = new Vector3(-6, y - 3);
        // After 2/60 s the height is sampled. With the player 3 below, the monster must then rise
        // more than 0.1 within 0.3 s.
        Wait(2 / 60f);
        y = m.transform.position.y;
        Wait(0.3f);
        Assert.True(m.transform.position.y > y + 0.1f);
        m.transform.position = new Vector3(-6, 22);
        Player.transform.position = new Vector3(-6, -20);
        Wait(0.5f);
        // From y = 22, with the player at −20, the monster drops to about 21 in 0.5 s.
        Assert.InRange(m.transform.position.y, 20.9f, 21.1f);
    }

    // 陷阱1 的子弹：向左 10 单位/秒
    static int TrapCount() => EngineHost.FindAll<TrapBullet>().Count(t => t.GetComponent<Rigidbody2D>().velocity.x == -10);

    [Fact]
    public void Trap1FiresLeftAtOnceAndEveryTwoSeconds()
    {
        // One shot right away, still one at 1.9 s and two by 2.1 s.
        Assert.Equal(1, TrapCount());
        Wait(1.9f);
        Assert.Equal(1, TrapCount());
        Wait(0.2f);
        Assert.Equal(2, TrapCount());
    }

    [Fact]
    public void LevelOneSpawnsAfterOneSecondAndBossHidesGate()
    {
        MonsterCreatManage creat = MonsterCreatManage.Instance;
        Assert.Empty(creat.Alllevel1Monster);
        Wait(1.05f);
        Assert.Equal(new[] { "Monster1(Clone)", "Monster2(Clone)", "Boss1(Clone)" }, creat.Alllevel1Monster.Select(g => g.name));
        // Boss1 spawns at (30, 0), and the gate stays hidden until the boss is destroyed.
        Assert.Equal(new Vector3(30, 0), creat.Alllevel1Monster[2].transform.position);
        Assert.False(creat.BossTeleportPoint1.activeSelf);
        Object.Destroy(creat.Alllevel1Monster[2]);
        Wait(0.05f);
        Assert.True(creat.BossTeleportPoint1.activeSelf);
    }

    [Fact]
    public void GateTeleportsToNextLevelAndSwitchesTension()
    {
        MonsterCreatManage creat = MonsterCreatManage.Instance;
        Wait(1.05f);
        // 1000 is Boss1's full hit points, as in the triple-strike test, so this kill opens the
        // gate.
        creat.Alllevel1Monster[2].GetComponent<Monster>().TakeDamage(1000, Player.gameObject);
        Wait(0.05f);
        Player.transform.position = new Vector3(34, 0);
        Wait(0.05f);
        // Stepping to x = 34 moves the player to (100, 0) within 0.05 s.
        Assert.Equal(new Vector3(100, 0), Player.transform.position);
        Assert.Contains("传送点使用", EngineHost.Logs);
        // The same list is refilled with level two's monsters, and Boss2 sits at index 2.
        Assert.Equal(new[] { "Monster1(Clone)", "Monster2(Clone)", "Boss2(Clone)" }, creat.Alllevel1Monster.Select(g => g.name));
        Assert.Equal(130, creat.Alllevel1Monster[2].transform.position.x);
        Assert.False(creat.BossTeleportPoint2.activeSelf);
        TensionBox tension = Object.FindObjectOfType<TensionBox>();
        Assert.Equal(tension.bosstransform2, tension.gamelevelTransform.bosstransform);
    }

    [Fact]
    public void TensionBarFillsTowardBossAndWarnsWithinTen()
    {
        TensionBox tension = Object.FindObjectOfType<TensionBox>();
        Image bar = Field<Image>(tension, "Tensionbar"), tips = Field<Image>(tension, "BossTipsbox");
        Player.transform.position = new Vector3(15, 0);
        Wait(0.05f);
        // At x = 15 the bar is half full and gives no warning; at x = 25 it is full and the
        // warning box shows.
        Assert.Equal((0.5f, false), (System.MathF.Round(bar.fillAmount, 2), tips.gameObject.activeSelf));
        Player.transform.position = new Vector3(25, 0);
        Wait(0.05f);
        Assert.Equal((1f, true), (bar.fillAmount, tips.gameObject.activeSelf));
    }
}
