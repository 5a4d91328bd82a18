/*
 * Provides the shared fixture for scene-driven xUnit tests. The constructor resets shared engine
 * state, loads a scene and runs one frame. The static helpers then drive input through text
 * commands, advance game time and find the player, monsters and private fields. The assembly
 * attribute stops tests from running in parallel, because they all share static engine and event
 * state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 每个测试从新场景开始：清空 CombatEvents、松开按键、加载场景并跑一帧
public abstract class GameTest
{
    protected GameTest(string scene = "MainScene")
    {
        // Sets every public field of CombatEvents to null, so handlers subscribed in an earlier
        // test cannot fire in this one.
        foreach (var f in typeof(CombatEvents).GetFields()) f.SetValue(null, null);
        foreach (KeyCode k in Enum.GetValues<KeyCode>()) EngineHost.ReleaseKey(k);
        EngineHost.Mouse(Vector3.zero, false);
        Scenes.Register();
        EngineHost.LoadScene(scene);
        // One frame lets the loaded scene settle. Clearing the logs afterwards means log
        // assertions see only output from the test body.
        EngineHost.Frame();
        EngineHost.Logs.Clear();
    }

    protected static void Do(params string[] commands)
    {
        // Each command must reply with the empty string; any other reply fails the test and shows
        // that text.
        foreach (string c in commands) Assert.Equal("", Program.Command(c));
    }
    protected static void Wait(float seconds) => EngineHost.Run(seconds);
    protected static Player Player => Object.FindObjectOfType<Player>();
    protected static PlayerStats Stats => Player.GetComponent<PlayerHealth>().stats;
    /// <summary>
    /// Picks the first live spawned monster whose name is the given name plus "(Clone)", or any
    /// monster when the name is null, and which has a T component. First throws when none matches.
    /// </summary>
    protected static T Monster<T>(string name = null) where T : Monster =>
        MonsterCreatManage.Instance.Alllevel1Monster.Where(m => m && (name == null || m.name == name + "(Clone)"))
            .Select(m => m.GetComponent<T>()).First(m => m != null);
    protected static int Count(string name) => EngineHost.FindAll<Transform>().Count(t => t.name == name);
    protected static T Field<T>(object target, string field) => Scenes.Get<T>(target, field);
    protected static string LastSound => Field<AudioSource>(SoundManage.Instance, "soundSource").clip?.name;
    // 只留下指定的怪物（其余销毁），放在给定位置
    protected static T Only<T>(string name, Vector2 at) where T : Monster
    {
        Wait(1.05f);
        T keep = Monster<T>(name);
        // Object.Destroy is deferred until the end of the frame, so the Frame call below is what
        // actually removes the other monsters.
        foreach (GameObject m in MonsterCreatManage.Instance.Alllevel1Monster) if (m != keep.gameObject) Object.Destroy(m);
        keep.transform.position = at;
        EngineHost.Frame();
        return keep;
    }
}
