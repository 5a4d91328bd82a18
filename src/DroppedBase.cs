using UnityEngine;

// 掉落物基类：类型与ID由 CreatDroppedManage 设置
public class DroppedBase : MonoBehaviour
{
    public int droppedtype;//掉落类型
    public int Droppedid;//物品ID
}
