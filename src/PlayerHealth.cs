/*
 * Links the player's stats to damage and death. A hit lowers health, and mana by half as much,
 * through the stats, which raise the death event. On death, movement, combat and aiming are
 * switched off, and a reset switches them back on.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour, IBeHit
{
    public PlayerStats stats;
    private void Start()
    {
        CombatEvents.PlayerDied += Die;
        CombatEvents.ResetHpMp += ResetHpMp;
        // The handler is already subscribed, so this reset also runs ResetHpMp here and the bars
        // refresh at start.
        stats.ResetHpMp();
    }
    private void OnDestroy()
    {
        //销毁时取消监听（事件是静态的）
        CombatEvents.PlayerDied -= Die;
        CombatEvents.ResetHpMp -= ResetHpMp;
    }
    public void TakeDamage(int dmg, GameObject source)
    {
        if (stats.playedied)
            return;

        stats.ReduceHp(dmg); //扣血，并派发和死亡相关事件
        // Integer division: 7 damage costs 3 mana. If mana is short, ReduceMp changes nothing.
        stats.ReduceMp(dmg/2);

    }

    private void Die()
    {
        stats.playedied = true;
        GetComponent<PlayerMovement>().enabled = false;
        GetComponent<PlayerCombat>().enabled = false;
        GetComponent<PlayerAiming>().enabled = false;
    }
    private void ResetHpMp()
    {
        GetComponent<PlayerMovement>().enabled = true;
        GetComponent<PlayerCombat>().enabled = true;
        GetComponent<PlayerAiming>().enabled = true;
    }

}
