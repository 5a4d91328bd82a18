/*
 * Runs the main scene and checks player behaviour through keyboard and mouse commands and direct
 * calls. The areas covered are movement, aiming, bullets, the camera, skill slots and casting,
 * damage and death, the GM panel buttons, sounds and the watering walk. Several values traced here
 * match the numbers in RuleTests: 500 HP, 100 mana, a move speed cap of 10 and an attack speed cap
 * of 3.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// 游戏场景中的玩家：移动、瞄准、攻击、镜头、技能栏与释放、受伤、GM 面板、声音、浇水
public class PlayerTests : GameTest
{
    [Fact]
    public void MovesWithWasdAtMoveSpeedAndStopsWhenDead()
    {
        // Holding D for 1 s puts x between 4.7 and 5.1, which is about 5 units per second. Facing
        // right sets localScale.x to -1.
        Do("hold D", "wait 1");
        Assert.InRange(Player.transform.position.x, 4.7f, 5.1f);
        Assert.Equal(-1, Player.transform.localScale.x);
        Do("release D", "hold A", "wait 0.1", "release A", "wait 0.1");
        Assert.Equal(1, Player.transform.localScale.x);
        Vector3 at = Player.transform.position;
        // Once the keys are released, the position must stay fixed for 0.3 s, with no drift.
        Do("wait 0.3");
        Assert.Equal(at, Player.transform.position);
        // 500 damage empties the full 500 HP. After that, holding W must not move the player.
        Player.GetComponent<PlayerHealth>().TakeDamage(500, null);
        Do("hold W", "wait 0.5");
        Assert.Equal(at, Player.transform.position);
    }

    [Fact]
    public void AimingPointFollowsMouseWhileHeld()
    {
        // Pressing the button spawns one aiming point. Moving the mouse to the top-centre pixel
        // gives an aim with y equal to 1 to three decimals, which is straight up.
        Do("mouse 1500 540 down", "mouse 960 1080 move");
        Assert.Equal(1, Count("AimingPoint(Clone)"));
        Vector2 aim = Player.GetComponent<PlayerAiming>().GetAimDirection();
        Assert.Equal(1, aim.y, 3);
        Do("mouse 960 1080 up");
        Assert.Equal(0, Count("AimingPoint(Clone)"));
        // On release, the aiming point is removed and the aim falls back to Vector2.right.
        Assert.Equal(Vector2.right, Player.GetComponent<PlayerAiming>().GetAimDirection());
    }

    [Fact]
    public void EFiresBulletThatHitsFirstMonsterOrWall()
    {
        Monster1 m = Only<Monster1>("Monster1", new Vector2(4, 0));
        Do("key E", "wait 0.4");
        // The monster lost 30 HP and no bullet remains, so the bullet stopped at the first monster
        // it hit.
        Assert.Equal(270, m.nowhp);
        Assert.Equal(0, Count("Bullet(Clone)"));
        Object.Destroy(m.gameObject);
        // With the mouse at the left edge, the bullet is still flying after 1 s and is gone by 2.5
        // s.
        Do("mouse 0 540 down", "key E", "wait 1");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Do("wait 1.5");
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Fact]
    public void CameraFollowsPlayer()
    {
        Player.transform.position = new Vector3(10, 5);
        Do("wait 1");
        Vector3 cam = Camera.main.transform.position;
        // The camera x and y are rounded to one decimal; z stays at -10 while the camera follows.
        Assert.Equal((10f, 5f, -10f), (System.MathF.Round(cam.x, 1), System.MathF.Round(cam.y, 1), cam.z));
    }

    [Fact]
    public void SkillBoxAddsOneSlotPerIdAndRemovesIt()
    {
        SkillBoxManage box = Object.FindObjectOfType<SkillBoxManage>();
        CombatEvents.EquipmentSkill(2);
        CombatEvents.EquipmentSkill(2);
        // Equipping the same id twice still yields a single slot.
        Assert.Equal("Skill2CD(Clone)", Assert.Single(box.ALlSkill).name);
        CombatEvents.RemoveSkill(2);
        // The short wait lets the deferred destroy of the slot take effect before the list and
        // object count are checked.
        Wait(0.05f);
        Assert.Empty(box.ALlSkill);
        Assert.Equal(0, Count("Skill2CD(Clone)"));
        // 移除后重新装备：新格子照常倒计时
        CombatEvents.EquipmentSkill(2);
        Do("key Alpha2");
        // A slot equipped again after removal starts its countdown text when its key is pressed.
        Assert.True(box.ALlSkill.Single().GetComponent<SkillCD>().cdtext.gameObject.activeSelf);
    }

    [Fact]
    public void SkillKeyCastsSpendsManaAndCountsDown()
    {
        Player.transform.position = new Vector3(0, -40);
        Do("click 解锁所有技能", "key Alpha1");
        // Skill 1 costs 5 mana, so 100 becomes 95.
        Assert.Equal(95, Stats.GetMp());
        SkillCD slot = Object.FindObjectOfType<SkillBoxManage>().ALlSkill[0].GetComponent<SkillCD>();
        Do("wait 1");
        // After 1 s, the text reads 2 and the fill is near 2/3, which fits a cooldown of about 3
        // s.
        Assert.Equal("2", slot.cdtext.text);
        Assert.InRange(slot.coolimage.fillAmount, 0.6f, 0.7f);
        Do("key Alpha1");
        // A press during the cooldown only logs the message and spends no mana.
        Assert.Contains("技能冷却中...", EngineHost.Logs);
        Assert.Equal(95, Stats.GetMp());
        Do("wait 2.1");
        Assert.False(slot.cdtext.gameObject.activeSelf);
    }

    [Fact]
    public void HitsLowerHpAndManaUntilDeathThenAreIgnored()
    {
        // 重新加载场景：旧场景的玩家不再收事件
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        EngineHost.Frame();
        PlayerHealth health = Player.GetComponent<PlayerHealth>();
        int died = 0;
        CombatEvents.PlayerDied += () => died++;
        // After 100 damage, HP is 400 and the HP bar shows 400/500 = 0.8; mana is 50 and its bar
        // shows 50/100 = 0.5.
        health.TakeDamage(100, null);
        Wait(0.6f);
        Assert.Equal((400f, 50f), (Stats.GetnowHp(), Stats.GetMp()));
        Assert.Equal((0.8f, 0.5f), (GameObject.Find("HPBar").GetComponent<Image>().fillAmount, GameObject.Find("MPBar").GetComponent<Image>().fillAmount));
        health.TakeDamage(150, null);
        Assert.Equal((250f, 50f), (Stats.GetnowHp(), Stats.GetMp()));
        // 250 - 300 is clamped to 0. The extra 10 damage after death does not raise PlayerDied
        // again, so died stays at 1.
        health.TakeDamage(300, null);
        health.TakeDamage(10, null);
        Assert.Equal((0f, 1, true), (Stats.GetnowHp(), died, Stats.playedied));
        Assert.False(Player.GetComponent<PlayerMovement>().enabled || Player.GetComponent<PlayerCombat>().enabled || Player.GetComponent<PlayerAiming>().enabled);
        // With movement, combat and aiming disabled, neither E nor the mouse press spawns
        // anything.
        Do("key E", "mouse 1500 540 down");
        Assert.Equal(0, Count("Bullet(Clone)") + Count("AimingPoint(Clone)"));
    }

    [Fact]
    public void GmPanelButtonsUnlockHealAndRaiseStats()
    {
        Assert.Equal(new[] { "解锁所有技能", "回血999", "一刀加999", "移速拉满", "攻速X3" }, EngineHost.FindAll<GM_btn>().Select(b => b.gmname.text));
        Do("click 解锁所有技能", "key Alpha1", "key Alpha2", "key Alpha3", "key Alpha4", "key Alpha5", "key Alpha6");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Object.FindObjectOfType<SkillBoxManage>().ALlSkill.Select(s => s.GetComponent<SkillCD>().skillid));
        // Mana left is 100 - (5+6+7+8+10) = 64.
        Assert.Equal(100 - 5 - 6 - 7 - 8 - 10, Stats.GetMp());
        Player.GetComponent<PlayerHealth>().TakeDamage(500, null);
        Do("click 回血999");
        // The heal button restores full HP and mana, clears the death flag and re-enables
        // movement.
        Assert.Equal((500f, 100f, false, true), (Stats.GetnowHp(), Stats.GetMp(), Stats.playedied, Player.GetComponent<PlayerMovement>().enabled));
        Do("click 一刀加999", "key E", "click 移速拉满", "click 攻速X3");
        // 1029 is 999 plus the 30 that one bullet took from Monster1 earlier.
        Assert.Equal(1029, EngineHost.FindAll<Bullet>().Single().damage);
        // Both values sit at the caps, 10 and 3, that PlayerStats applies.
        Assert.Equal((10f, 3f), (Stats.GetMoveSpeed(), Stats.GetAttackSpeed()));
    }

    [Fact]
    public void BgmLoopsWhileSkillSoundsPlayOnTheirOwnSource()
    {
        AudioSource bgm = Field<AudioSource>(SoundManage.Instance, "bgmSource");
        Assert.Equal(("Bgm/MainScene", true, true), (bgm.clip.name, bgm.loop, bgm.isPlaying));
        Do("click 解锁所有技能", "key Alpha2");
        // The skill sound plays on the separate sound source, so the looping BGM clip is left
        // unchanged.
        Assert.Equal(("Sounds/回旋镖发射", "Bgm/MainScene"), (LastSound, bgm.clip.name));
    }

    [Fact]
    public void WateringWalkGoesToPointAndBack()
    {
        Transform point = new GameObject("WaterPoint").transform;
        point.position = new Vector3(-3, 0);
        bool called = false;
        Player.MoveToWaterPoint(point, () => called = true);
        Assert.Equal(-1, Player.transform.localScale.x);
        // The point is 3 units away. The walk is unfinished at 1.4 s and done by 1.55 s, about 2
        // units per second, and the callback fires only on arrival.
        Wait(1.4f);
        Assert.False(called);
        Wait(0.15f);
        Assert.Equal((new Vector3(-3, 0), true, "浇水"), (Player.transform.position, called, Player.animator.currentState));
        Player.StopWatering();
        // StopWatering walks the player back to the origin in about the same time and returns it
        // to the idle state.
        Wait(1.55f);
        Assert.Equal((Vector3.zero, "待机"), (Player.transform.position, Player.animator.currentState));
    }
}
