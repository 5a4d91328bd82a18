/*
 * Spawn point that registers itself, with its monster type, level and ID, in
 * MonsterCreatManage.Instance at Start.
 */
using UnityEngine;

public class MonsterCreatpoint : MonoBehaviour
{
    //怪物类型
    public string monstertype;
    //怪物的等级
    public int level;
    //怪物ID
    public int monsteid = 1;
    private void Start()
    {
        MonsterCreatManage.Instance.Addpoints(this);
    }
}
