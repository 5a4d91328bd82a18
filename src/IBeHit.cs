using UnityEngine;

// 可受击接口：怪物与玩家实现
public interface IBeHit
{
    void TakeDamage(int dmg, GameObject source);
}
