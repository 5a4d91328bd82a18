using UnityEngine;

// 技能接口：六个技能类实现，数值从 SkillDataDict 读取
public interface ISkill
{
    int SkillId { get; }
    float UseMp { get; }//技能消耗
    float Cooldowntime { get; }//冷却时间
    KeyCode Key { get; }//快捷键
    float lastCastTime { get; set; }//上次释放时间
    int Atk { get; set; }//技能攻击力
    void Execute(Player player);
    bool CheckCooldowntime();//检查冷却，通过即记为一次释放
}
