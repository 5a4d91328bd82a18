// 道具效果管理
public static class AllPropsManage
{
    public static void UseProp(int propID, PlayerStats stats)
    {
        //999：GM 一刀加999
        if (propID == 999)
        {
            stats.AddAttack(999);
        }
    }
}
