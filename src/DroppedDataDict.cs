/*
 * Drop tables: the static constructor maps each drop category (1, 2, 3) to its list of IDs.
 * GetRandomMaterialType picks a category uniformly, then an ID within it uniformly. drpdnameDict
 * holds a display name for every category and ID pair in those lists.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DroppedDataDict
{

    //掉落类型
    public static List<int> AllDroppedTypes;
    //装备类型
    public static List<int> AllEquippedTypes;
    //道具类型
    public static List<int> AllItemTypes;
    //材料类型
    public static List<int> AllMaterialTypes;

    public static Dictionary<int, List<int>> drpdDict;

    //生成获得的物品类型
    public static (int, int) GetRandomMaterialType()
    {
        //随机掉落
        int droppedIndex = UnityEngine.Random.Range(0, AllDroppedTypes.Count);
        int droppedType = AllDroppedTypes[droppedIndex];
        //随机物品
        List<int> materialTypeList = drpdDict[droppedType];
        int materialIndex = UnityEngine.Random.Range(0, materialTypeList.Count);
        // Example: category 3 maps to AllMaterialTypes, index 0..8 gives IDs 1..9, so a result
        // like (3, 7) is a key of drpdnameDict with the lists as initialized.
        int selectedMaterial = materialTypeList[materialIndex];
        //生成元组
        return (droppedType,selectedMaterial);
    }

    static DroppedDataDict()
    {
        AllDroppedTypes = new List<int> { 1, 2, 3 };
        AllEquippedTypes = new List<int> { 1, 2, 3, 4, 5, 6 };
        AllItemTypes = new List<int> { 1, 2, 3 };
        AllMaterialTypes = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        drpdDict = new Dictionary<int, List<int>>
        {
            {1,AllEquippedTypes },
            {2,AllItemTypes },
            {3,AllMaterialTypes }

        };
    }

    public static Dictionary<(int, int), string> drpdnameDict = new Dictionary<(int, int), string>
  {
          // 技能掉落 (技能类型, 技能ID)
          {(1, 1), "技能1"},
          {(1, 2), "技能2"},
          {(1, 3), "技能3"},
          {(1, 4), "技能4"},
          {(1, 5), "技能5"},
          {(1, 6), "技能6"},

      // 道具掉落 (道具类型, 道具ID)
      {(2, 1), "道具1"},
          {(2, 2), "道具2"},
          {(2, 3), "道具3"},

          // 材料掉落 (道具类型, 道具ID)
          {(3, 1), "材料1"},
          {(3, 2), "材料2"},
          {(3, 3), "材料3"},
          {(3, 4), "材料4"},
          {(3, 5), "材料5"},
          {(3, 6), "材料6"},
         {(3, 7), "材料7"},
          {(3, 8), "材料8"},
          {(3, 9), "材料9"}
  };
}
