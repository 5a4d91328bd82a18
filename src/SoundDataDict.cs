using System.Collections.Generic;

// 音频数据字典：名字 -> Resources 下的音频路径
public static class SoundDataDict
{
    //音效
    public static Dictionary<string, string> soundDatadict_Sound = new Dictionary<string, string>
    {
        { "回旋镖发射", "Sounds/回旋镖发射" },
        { "回旋镖击中", "Sounds/回旋镖击中" },
        { "三光连斩", "Sounds/三光连斩" }
    };
    //背景音乐（按场景名）
    public static Dictionary<string, string> soundDatadict_Bgm = new Dictionary<string, string>
    {
        { "MainScene", "Bgm/MainScene" },
        { "测试场景", "Bgm/测试场景" }
    };
}
