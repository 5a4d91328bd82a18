/*
 * Hook projectile that reports to the HookSkill passed through SetHookSkill. While CanHit is true,
 * a monster hit snaps the hook onto it, starts the skill's hit handling and deals damage. A Wall
 * hit only starts the return. DistoryHookBullet destroys the hook.
 */
using UnityEngine;

public class HookBullet : BulletBase
{
    HookSkill _hookSkill;
    public void SetHookSkill(HookSkill hookSkill)
    {
        _hookSkill = hookSkill;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!_hookSkill.CanHit)
        {
            return;
        }
        if (other.TryGetComponent(out Monster monster))
        {
            // 击中怪物时，直接对齐怪物位置
            transform.position = monster.transform.position;

            // 调用命中逻辑
            _hookSkill.OnHookHit(other.gameObject);
           monster.TakeDamage(damage,owner) ;
        }
        else if (other.CompareTag("Wall"))
        {
            // 击中墙壁也触发逻辑（传 null）
            _hookSkill.OnHookHit(null);
        }
    }
    public void DistoryHookBullet()
    {
        Destroy(gameObject);
    }
}
