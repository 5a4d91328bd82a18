/*
 * Teleports any player touching this trigger to Target, spawns the monsters for this level, and
 * announces the level through PlayerTransmit.
 */
using UnityEngine;

public class TransmitPoint:MonoBehaviour,IProps
{
    public Transform Target;
    public int level;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.TryGetComponent<Player>(out Player player))
        {
            other.transform.position = Target.position;//传送到指定地点
            Use();
        }
    }
    public void Use()
    {
        Debug.Log("传送点使用");
        MonsterCreatManage.Instance.CreateMonster(level);
        CombatEvents.PlayerTransmit?.Invoke(level);
    }

}
