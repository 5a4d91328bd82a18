using System;
using UnityEngine;

// 战斗事件中心，调用方用 ?.Invoke 派发
public static class CombatEvents
{
    public static Action<int> EquipmentSkill;//装备技能（技能ID）
    public static Action<int> RemoveSkill;//移除技能（技能ID）
    public static Action<int> UseProps;//使用道具（道具ID）
    public static Action<int> PlayerTransmit;//玩家传送（关卡）
    public static Action<int, int> UseSkill;//释放技能（技能ID，冷却秒数）
    public static Action<float> PlayerTakeDamage;//玩家受伤
    public static Action<float> PlayerHeal;//玩家回血
    public static Action<float> PlayerUseMp;//玩家耗蓝
    public static Action<float> PlayerUpMp;//玩家回蓝
    public static Action PlayerDied;//玩家死亡
    public static Action ResetHpMp;//重置血蓝
    public static Action<GameObject, Monster> OnEnemyKilled;//怪物被击杀（击杀者，怪物）
}
