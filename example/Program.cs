// 代替 Unity 播放器：注册预制体与场景，从菜单场景开始，按标准输入的命令驱动帧、按键、鼠标与点击
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        EngineHost.LoadScene(Scenes.Menu);
        EngineHost.Frame();
        Console.WriteLine(State());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.Write(Command(line));
        }
        if (quit) Console.WriteLine("程序已退出（Application.Quit）");
    }

    /// <summary>执行一条命令，返回要打印的文字</summary>
    public static string Command(string line)
    {
        try { return Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return "无法理解的命令：" + line + "\n";
        }
    }

    static string Run(string[] a)
    {
        switch (a[0])
        {
            case "wait": EngineHost.Run(float.Parse(a[1])); return "";
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(a[1]);
                EngineHost.PressKey(key);
                EngineHost.Frame();
                EngineHost.ReleaseKey(key);
                EngineHost.Frame();
                return "";
            case "hold": EngineHost.PressKey(Enum.Parse<KeyCode>(a[1])); return "";
            case "release": EngineHost.ReleaseKey(Enum.Parse<KeyCode>(a[1])); return "";
            case "mouse":
                bool? pressed = a[3] switch { "down" => true, "up" => false, "move" => null, _ => throw new FormatException() };
                EngineHost.Mouse(new Vector3(float.Parse(a[1]), float.Parse(a[2])), pressed);
                EngineHost.Frame();
                return "";
            case "click":
                string label = string.Join(' ', a.Skip(1));
                Button button = EngineHost.FindAll<Button>().FirstOrDefault(b => b.name == label
                    || EngineHost.FindAll<TMP_Text>().Any(t => t.transform.parent == b.transform && t.text == label));
                if (button == null) return "没有这个按钮：" + label + "\n";
                button.onClick.Invoke();
                return "";
            case "dropdown":
                TMP_Dropdown dropdown = EngineHost.FindAll<TMP_Dropdown>().FirstOrDefault(d => d.name == a[1]);
                if (dropdown == null) return "没有这个下拉框：" + a[1] + "\n";
                dropdown.value = int.Parse(a[2]);
                return "";
            case "state": return State() + "\n";
            default: return "未知命令：" + a[0] + "\n";
        }
    }

    /// <summary>当前场景的状态</summary>
    public static string State()
    {
        var s = new StringBuilder("场景: " + EngineHost.SceneName + "\n");
        if (EngineHost.SceneName == Scenes.Menu)
        {
            foreach (string panel in new[] { "MainMenu", "CanvasPanel", "DropdownSample" })
                s.Append($"  {panel}: {(GameObject.Find(panel) ? "显示" : "隐藏")}\n");
            DropdownSample sample = Object.FindObjectOfType<DropdownSample>();
            if (sample) s.Append("  下拉框示例文字: " + Scenes.Get<TextMeshProUGUI>(sample, "text").text.Replace("\n", "\\n") + "\n");
            return s.ToString().TrimEnd();
        }
        Player player = Object.FindObjectOfType<Player>();
        if (player)
        {
            PlayerStats st = player.GetComponent<PlayerHealth>().stats;
            s.Append($"  玩家 位置{player.transform.position} 朝向{player.transform.localScale.x} HP {st.GetnowHp()}/{st.GetmaxHp()} " +
                     $"MP {st.GetMp()}/{st.GetMaxMp()} 攻击{st.GetAttack()} 移速{st.GetMoveSpeed()} 攻速{st.GetAttackSpeed()} {(st.playedied ? "死亡" : "存活")}\n");
        }
        s.Append($"  血条 {Fill("HPBar")} 蓝条 {Fill("MPBar")}\n");
        SkillBoxManage box = Object.FindObjectOfType<SkillBoxManage>();
        if (box) s.Append("  技能栏: " + string.Join(", ", box.ALlSkill.Where(g => g).Select(g =>
            $"技能{g.GetComponent<SkillCD>().skillid}[{(g.GetComponent<SkillCD>().cdtext.gameObject.activeSelf ? g.GetComponent<SkillCD>().cdtext.text : "就绪")}]")) + "\n");
        MonsterCreatManage creat = MonsterCreatManage.Instance;
        if (creat)
        {
            foreach (GameObject m in creat.Alllevel1Monster.Where(m => m))
                s.Append($"  怪物 {m.name} 位置{m.transform.position} HP {m.GetComponent<Monster>().nowhp}/{m.GetComponent<Monster>().Fullhp}\n");
            s.Append($"  传送门1 {(creat.BossTeleportPoint1.activeSelf ? "显示" : "隐藏")} 传送门2 {(creat.BossTeleportPoint2.activeSelf ? "显示" : "隐藏")}\n");
        }
        s.Append("  掉落物: " + string.Join(", ", EngineHost.FindAll<DroppedBase>().Select(d => $"({d.droppedtype},{d.Droppedid})@{d.transform.position}")) + "\n");
        TensionBox tension = Object.FindObjectOfType<TensionBox>();
        if (tension) s.Append($"  紧张条 {Scenes.Get<Image>(tension, "Tensionbar").fillAmount:0.##} 警告{(Scenes.Get<Image>(tension, "BossTipsbox").gameObject.activeSelf ? "显示" : "隐藏")}\n");
        SoundManage sound = SoundManage.Instance;
        if (sound) s.Append($"  BGM {Scenes.Get<AudioSource>(sound, "bgmSource").clip?.name} 最近音效 {Scenes.Get<AudioSource>(sound, "soundSource").clip?.name}\n");
        return s.ToString().TrimEnd();
    }

    static string Fill(string bar) => GameObject.Find(bar)?.GetComponent<Image>().fillAmount.ToString("0.##") ?? "-";
}
