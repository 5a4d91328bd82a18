/*
 * An asset that holds the list of item definitions, one PackageTableItem per entry. It is editable
 * in the inspector and can be created from the asset menu.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "Item/PackageTable", fileName = "PackageTable")]
public class PackageTable : ScriptableObject
{
    public List<PackageTableItem> DataList = new List<PackageTableItem>();


}
/// <summary>
/// This is serializable so that each entry's fields show and save inside the table asset.
/// </summary>
[System.Serializable]
public class PackageTableItem
{
    public int id;         // 唯一ID
    public int type;       // 类型：装备 / 道具 / 技能
    public int star;       // 星级
    public string name;    // 物品名称
    public string description; // 描述
    public string skillDescription;
    public string imagePath;

}
