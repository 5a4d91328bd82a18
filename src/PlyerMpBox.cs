/*
 * Tweens an image's fill to the player's current-to-max mana ratio whenever mana is spent,
 * restored or reset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlyerMpBox : MonoBehaviour
{
    [SerializeField]
    private Image hpBar;

    [SerializeField]
    private PlayerHealth playerHealth;
    void Awake()
    {
        //监听事件
        CombatEvents.PlayerUseMp += UpdateMPBar;
        CombatEvents.PlayerUpMp += UpdateMPBar;
        // The reset event carries no argument, so it binds the parameterless overload.
        CombatEvents.ResetHpMp += UpdateMPBar;
    }
    void OnDestroy()
    {
        //销毁时取消监听（事件是静态的）
        CombatEvents.PlayerUseMp -= UpdateMPBar;
        CombatEvents.PlayerUpMp -= UpdateMPBar;
        CombatEvents.ResetHpMp -= UpdateMPBar;
    }

    public void UpdateMPBar(float cost)
    {
        // Amounts of zero or less skip the redraw.
        if (cost <= 0)
            return;

        UpdateMPBar();
    }
    void UpdateMPBar()
    {
        if (hpBar != null)
        {
            // Float division: 40 of 100 fills to 0.4 over half a second.
            float value = playerHealth.stats.GetMp() / playerHealth.stats.GetMaxMp();
            hpBar.DOFillAmount(value, 0.5f);
        }
    }
}
