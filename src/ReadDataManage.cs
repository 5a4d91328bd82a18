using System.Collections.Generic;

// 配置数据读取
public static class ReadDataManage
{
    public static Dictionary<string, string> data = new Dictionary<string, string>
    {
        { "玩家移动时间", "1.5" }
    };
}
