/*
 * A serializable record of one owned item stack: item id, count, level and new flag. It prints as
 * id and count.
 */
using UnityEngine;

[System.Serializable]
public class PackageLocalItem
{
    public string uid;   // 唯一ID（同类型可堆叠）
    public int id;       // 物品ID
    public int num;      // 数量
    public int level;    // 可选
    public bool isNew;   // new标记

    public override string ToString()
    {
        return $"[id]:{id} [num]:{num}";
    }

}
