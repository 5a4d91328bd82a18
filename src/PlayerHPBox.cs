/*
 * Tweens a fill bar to the player's current-to-max health ratio whenever the player is damaged,
 * healed or reset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHPBox : MonoBehaviour
{
    [SerializeField]
    private Image hpBar;

    [SerializeField]
    private PlayerHealth playerHealth;

    void Awake()
    {
        //监听事件
        CombatEvents.PlayerTakeDamage += UpdateHpBar;
        CombatEvents.PlayerHeal += UpdateHpBar;
        // ResetHpMp passes no argument, so it binds the parameterless overload and redraws without
        // the amount check.
        CombatEvents.ResetHpMp += UpdateHpBar;
    }
    void OnDestroy()
    {
        //销毁时取消监听（事件是静态的）
        CombatEvents.PlayerTakeDamage -= UpdateHpBar;
        CombatEvents.PlayerHeal -= UpdateHpBar;
        CombatEvents.ResetHpMp -= UpdateHpBar;
    }

    public void UpdateHpBar(float damage)
    {
        // Amounts of zero or less skip the redraw.
        if (damage <= 0)
            return;

        UpdateHpBar();
    }
    void UpdateHpBar()
    {
        if (hpBar != null)
        {
            // Both values are floats, so 250/500 gives 0.5 rather than 0. The bar eases there over
            // half a second.
            float value = playerHealth.stats.GetnowHp() / playerHealth.stats.GetmaxHp();
            hpBar.DOFillAmount(value, 0.5f);
        }
    }
}
