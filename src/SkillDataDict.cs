/*
 * Static table of each skill's cooldown, hotkey, mana cost and attack, keyed by skill ID; the
 * skill classes look entries up by their SkillId.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SkillDataDict
{
    public static Dictionary<int, SkillData> Skilldict;
    static SkillDataDict()
    {
        // The values step with the ID: ID n has key Alpha n, cooldown n+2 seconds, cost n+4 mana
        // and attack 90+10n; for example, ID 6 is 8 s, 10 mana, 150.
        Skilldict = new Dictionary<int, SkillData>
        {
            { 1,  new SkillData{  Cooldowntime=3,Key=KeyCode.Alpha1, UseMp=5f,Atk=100} },
            { 2,  new SkillData{ Cooldowntime=4,Key=KeyCode.Alpha2, UseMp=6f,Atk=110} },
            { 3,  new SkillData{ Cooldowntime=5,Key=KeyCode.Alpha3, UseMp=7f,Atk=120} },
            { 4,  new SkillData{  Cooldowntime=6,Key=KeyCode.Alpha4, UseMp=8f,Atk=130} },
            { 5,  new SkillData{  Cooldowntime=7,Key=KeyCode.Alpha5, UseMp=9f,Atk=140} },
            { 6,  new SkillData{  Cooldowntime=8,Key=KeyCode.Alpha6, UseMp=10f,Atk=150} }
        };
    }

}
public class SkillData
{
    public int Cooldowntime;//技能冷却时间
    public KeyCode Key;//快捷键
    public float UseMp;//技能消耗
    public int Atk;//技能攻击力

}
