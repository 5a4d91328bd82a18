using Unity.VisualScripting;
using UnityEngine;

public class PlayerPropsAndSkillManage : MonoBehaviour
{
    [SerializeField] private PlayerHealth health;
    [SerializeField] private Player player;

    void Awake()
    {
        // Subscribes in Awake, so props used early still apply to the health component's stats.
        CombatEvents.UseProps += Props;
    }
    public void Props(int propID)
    {
        AllPropsManage.UseProp(propID, health.stats);
    }
}
