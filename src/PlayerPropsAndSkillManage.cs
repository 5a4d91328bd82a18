/*
 * Keeps the player's equipped skills and fires them on their keys, and passes prop uses on to
 * AllPropsManage with the player's stats. Equip and prop requests arrive through CombatEvents. A
 * skill fires only if its key was pressed this frame, the player is alive, mana covers its cost
 * and its cooldown check passes. Then mana is spent, the skill runs on the player, and UseSkill
 * announces its id and cooldown.
 */
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

public class PlayerPropsAndSkillManage : MonoBehaviour
{
    [SerializeField] private PlayerHealth health;
    [SerializeField] private Player player;
    private List<ISkill> skills = new List<ISkill>();//已装备的技能

    void Awake()
    {
        CombatEvents.UseProps += Props;
        CombatEvents.EquipmentSkill += EquipSkill;
    }
    void OnDestroy()
    {
        //销毁时取消监听（事件是静态的）
        CombatEvents.UseProps -= Props;
        CombatEvents.EquipmentSkill -= EquipSkill;
    }
    //装备技能，同一ID只装一次，5号技能没有技能类
    private void EquipSkill(int skillid)
    {
        // Duplicate ids return here. Unknown ids map to null and are not added.
        if (skills.Exists(s => s.SkillId == skillid)) return;
        ISkill skill = skillid switch
        {
            1 => new UltimateSkill(),
            2 => new BoomerangSkill(),
            3 => new TripleStrikeSkill(),
            4 => new HookSkill(),
            6 => new BlackHoleSkill(),
            _ => null
        };
        if (skill != null) skills.Add(skill);
    }
    //按键释放：未死亡、法力足够、冷却完毕才释放
    void Update()
    {
        foreach (ISkill skill in skills)
        {
            if (!Input.GetKeyDown(skill.Key) || health.stats.playedied || health.stats.GetMp() < skill.UseMp) continue;
            // This check is reached only after key, death and mana pass, and mana is spent only
            // after it passes.
            if (!skill.CheckCooldowntime()) continue;
            health.stats.ReduceMp(skill.UseMp);
            skill.Execute(player);
            // The cooldown is cast to int, so 2.5 seconds is sent as 2.
            CombatEvents.UseSkill?.Invoke(skill.SkillId, (int)skill.Cooldowntime);
        }
    }
    public void Props(int propID)
    {
        AllPropsManage.UseProp(propID, health.stats);
    }
}
