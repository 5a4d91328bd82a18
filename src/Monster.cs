/*
 * Shared health logic for monsters and bosses. Each hit lowers hp, shows a damage number, and
 * updates the health bar. Each hit also drops a random material and plays the hit animation. When
 * hp reaches zero, it publishes the kill event and destroys itself.
 */
using UnityEngine;

public class Monster : MonoBehaviour,IBeHit
{
    public int Fullhp = 200;
    public int nowhp = 200;
    public MonsterHpbaner monsterHpbaner;
    [SerializeField] private Animator monsterAnimator;
    public virtual void Start()
    {
        nowhp = Fullhp;
    }

    // 怪物和Boss共用受伤逻辑
    public virtual void TakeDamage(int dmg,GameObject source)
    {
        //已死亡（帧末才销毁）不再受伤
        if (nowhp <= 0) return;
        //血量扣除玩家伤害
        nowhp -= dmg;
        //生成伤害数字
        JumpnumberManage.instance.ShowjumpNumber(gameObject.transform, dmg, true);
        //检查怪物是否死亡
        if (nowhp <= 0)
        {
            // The rest of this hit still runs after death, so the killing blow also updates the
            // bar and spawns a drop.
            Die(source);
        }
        // 当前血量占血量上限的百分比
        float f = (float)nowhp / Fullhp;
        // 更新血条
        monsterHpbaner.BetterHp(f);

        // 怪物受伤掉落材料
        (int, int) materialDrop = DroppedDataDict.GetRandomMaterialType();
        CreatDroppedManage.CreatDropped(gameObject.transform, "掉落物2", materialDrop);

        //受伤动画
        monsterAnimator.SetTrigger("BeHit");
    }
    //怪物死亡逻辑
    private void Die(GameObject killer)
    {
        //当前血量设为0
        nowhp = 0;
        // 发布怪物死亡事件，传递击杀者和自身
        CombatEvents.OnEnemyKilled?.Invoke(killer, this);
        //摧毁自生
        Destroy(gameObject);
    }
}
