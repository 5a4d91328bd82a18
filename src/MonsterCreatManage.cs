/*
 * A scene singleton that collects spawn point data for two levels and instantiates monsters from
 * it. Points come in through Addpoints. One second after Start, level 1 is spawned. CreateMonster
 * first destroys everything it spawned before, then places an enemy or a boss at each point of the
 * chosen level. Each monster is parented to its point's parent and tracked in Alllevel1Monster for
 * later cleanup.
 */
using System.Collections.Generic;
using UnityEngine;

//怪物生成管理器
public class MonsterCreatManage : MonoBehaviour
{
    //怪物名字列表
    public List<string> monsternameList;
    //第一场景怪物生成点坐标
    public List<MonsterCreatpoint> level1Points;
    //第二场景怪物生成点坐标
    public List<MonsterCreatpoint> level2Points;
    //第一场景生成的所有怪物
    public List<GameObject> Alllevel1Monster;
    //第一场景Boss传送门
    public GameObject BossTeleportPoint1;
    //第二场景Boss传送门
    public GameObject BossTeleportPoint2;
    //单例实例
    public static MonsterCreatManage Instance;
    //程序入口
    public void Awake()
    {
        //检查是否有自己的单例，没有则创建怪物生成器
        if (Instance == null)
        {
            // The lists are created only on the first instance. A duplicate destroys itself and
            // leaves the existing lists untouched.
            level1Points = new List<MonsterCreatpoint>();
            level2Points = new List<MonsterCreatpoint>();
            Alllevel1Monster = new List<GameObject>();
            Instance = this;
        }
        //如果已存在单例，将自己摧毁
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // The one-second delay gives spawn points time to register through Addpoints. Any point
        // added after this fires is not used until CreateMonster is called again.
        Invoke("delayCreatMonster",1.0f);
    }

    private void delayCreatMonster()
    {
        //刷新第一层怪物
        CreateMonster(1);
    }

    //加入生怪数据
    public void Addpoints(MonsterCreatpoint creatpoint)
    {
        //检查该数据是否第一场景
        if(creatpoint.level == 1)
        {
            //加入第一场景数组
            level1Points.Add(creatpoint);
        }              
        else
        {
            //加入第二场景数组
            level2Points.Add(creatpoint);
        }
    }
    
    //生成怪物（传参为场景参数）
    public void CreateMonster(int level = 1)
    {
        //摧毁场景中所有怪物
        DestroyMonster();
        //加入第一场景的怪物
        if(level == 1)
        {
            //遍历第一场景怪物的数组          
            for(int i = 0;i < level1Points.Count;i++)
            {
                //生成的怪物不是Boss
                if (level1Points[i].monstertype != "Boss")
                {
                    //加载Monsters文件夹下的怪物预制体
                    GameObject monster = Instantiate(Resources.Load<GameObject>("Monsters/" + monsternameList[level1Points[i].monsteid - 1]), level1Points[i].transform.position, Quaternion.identity);
                    //把怪物作为他所在关卡环境的子物体
                    monster.transform.parent = level1Points[i].transform.parent;
                    //将怪物加入场景怪物列表
                    Alllevel1Monster.Add(monster);
                }
                //生成在第一场景的Boss（碎梦守卫）
                else
                {
                    //加载第一场景的Boss预制体
                    GameObject monster = Instantiate(Resources.Load<GameObject>("Monsters/Boss1"), level1Points[i].transform.position, Quaternion.identity);
                    // Handing over the door hides it while the boss lives. The boss's destruction
                    // shows it again.
                    monster.GetComponent<Boss1>().SetTransmitPoint(BossTeleportPoint1);
                    monster.transform.parent = level1Points[i].transform.parent;
                    Alllevel1Monster.Add(monster);
                }
            }
        }
        //生成第二场景的怪物
        else
        {
            // Any level other than 1 uses the level 2 points.
            for(int i = 0;i < level2Points.Count;i++)
            {
                //生成的怪物不是Boss
                if (level2Points[i].monstertype != "Boss")
                {
                    // monsteid is 1-based, so a point with id 3 loads the prefab named at
                    // monsternameList[2]. An id of 0, or one above the list count, throws.
                    GameObject monster = Instantiate(Resources.Load<GameObject>("Monsters/" + monsternameList[level2Points[i].monsteid - 1]), level2Points[i].transform.position, Quaternion.identity);
                    //把怪物作为他所在关卡环境的子物体
                    monster.transform.parent = level2Points[i].transform.parent;
                    Alllevel1Monster.Add(monster);
                }
                //生成在第二场景的Boss（魔γ魂）
                else
                {
                    GameObject monster = Instantiate(Resources.Load<GameObject>("Monsters/Boss2"), level2Points[i].transform.position, Quaternion.identity);
                    // The Boss2 prefab must carry a Boss1 component, or GetComponent returns null
                    // here.
                    monster.GetComponent<Boss1>().SetTransmitPoint(BossTeleportPoint2);
                    monster.transform.parent = level2Points[i].transform.parent;
                    // Monsters from both levels go into the same tracking list, so DestroyMonster
                    // clears either level.
                    Alllevel1Monster.Add(monster);
                }
            }
        }
    }
    //摧毁场景中我生成的所有怪物
    public void DestroyMonster()
    {
        for(int i = 0;i < Alllevel1Monster.Count;i++)
        {
            // Monsters killed in play are already destroyed and compare equal to null, so they are
            // skipped.
            if (Alllevel1Monster[i] != null)
            {
                Destroy(Alllevel1Monster[i]);
            }
        }
        // Destroy takes effect at the end of the frame, so the list is emptied while the objects
        // may still exist this frame.
        Alllevel1Monster.Clear();
    }
}
