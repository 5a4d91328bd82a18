/*
 * Loads the menu scene and checks what each button does, driving clicks and dropdown picks through
 * commands. Each test then asserts on the scene name, the background music clip, panel visibility,
 * the quit event or the dropdown sample's text. BagDataTests needs no scene and checks the bag
 * data classes on their own.
 */
using System;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// 菜单场景：开始游戏、背包、退出、测试场景按钮、下拉框示例
public class MenuTests : GameTest
{
    /// <summary>
    /// Starts from the menu scene instead of the default MainScene.
    /// </summary>
    public MenuTests() : base(Scenes.Menu) { }

    [Fact]
    public void StartGameBuildsMainScene()
    {
        // The 0.1 s wait gives the scene switch time to complete before the scene name is read.
        Do("click btnStartGame", "wait 0.1");
        Assert.Equal("MainScene", EngineHost.SceneName);
        Assert.True(Player);
        Assert.Equal("Bgm/MainScene", Field<AudioSource>(SoundManage.Instance, "bgmSource").clip.name);
    }

    [Fact]
    public void BagHidesMenuAndShowsPanel()
    {
        // GameObject.Find returns only active objects, so the panel is hidden or absent before the
        // click.
        Assert.Null(GameObject.Find("CanvasPanel"));
        Do("click btnBag");
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.True(GameObject.Find("CanvasPanel").activeInHierarchy);
    }

    [Fact]
    public void QuitEndsProgram()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed in finally, so it cannot leak into later tests even if the click
        // fails.
        Application.quitting += onQuit;
        try { Do("click btnQuit"); }
        finally { Application.quitting -= onQuit; }
        Assert.True(quit);
    }

    [Fact]
    public void PlayButtonLoadsTestScene()
    {
        Do("click btnPlay", "wait 0.1");
        Assert.Equal("测试场景", EngineHost.SceneName);
        Assert.Equal("Bgm/测试场景", Field<AudioSource>(SoundManage.Instance, "bgmSource").clip.name);
    }

    [Fact]
    public void DropdownSampleWritesSelectionOrError()
    {
        TextMeshProUGUI text = Field<TextMeshProUGUI>(Object.FindObjectOfType<DropdownSample>(), "text");
        Do("click btnDropdown");
        // With nothing chosen in either dropdown, the sample writes an error. After indexes 1 and
        // 2 are picked, it writes both values joined by " - ".
        Assert.Equal("Error: Please make a selection", text.text);
        Do("dropdown dropdownWithoutPlaceholder 1", "dropdown dropdownWithPlaceholder 2", "click btnDropdown");
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }
}

// 背包数据
public class BagDataTests
{
    [Fact]
    public void PackageItemPrintsIdAndNumAndTableHoldsRows()
    {
        // ToString prints only id and num; uid, level and isNew do not appear.
        Assert.Equal("[id]:7 [num]:3", new PackageLocalItem { uid = "a", id = 7, num = 3, level = 2, isNew = true }.ToString());
        var table = new PackageTable();
        table.DataList.Add(new PackageTableItem { id = 7, type = 2, name = "道具1" });
        Assert.Equal("道具1", Assert.Single(table.DataList).name);
    }
}
