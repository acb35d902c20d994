/*
 * Tests for the save and helper code. They cover GameData's PlayerPrefs-backed progress and
 * per-part times, its mm:ss formatter, and the one GameData that lives across scene loads. Further
 * tests cover account files in the test's data folder, the nickname and CJK word generators,
 * prefab and asset loading through the host's registered resources, the child-creation helpers and
 * CEvent's named parameters. Tests that call Start boot the program into the temporary folder that
 * GameTest makes, while the rest build their objects straight on the fresh engine.
 */
using System.IO;
using CyraNia;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void InitialDataResetsProgressAndTimesAreKeptPerPart()
    {
        Start();
        GameData data = GameData._instance;
        // The key is written with 9 first, so the check below shows that InitialData rewrites it
        // with 0. A deleted key would read back as the fallback 5 instead.
        PlayerPrefs.SetInt("StageUnLockNum1", 9);
        data.InitialData();
        Assert.Equal(0, PlayerPrefs.GetInt("StageUnLockNum1", 5));
        Assert.Equal(1, PlayerPrefs.GetInt("StageLock1"));
        // -1 marks a time that was never recorded. The two-argument read takes stage and level,
        // and the three-argument read also takes a part.
        Assert.Equal(-1f, data.GetTimeData(1, 24));
        Assert.Equal(-1f, data.GetTimeData(2, 18, 3));

        // SetTimeData takes the time first, then stage, level and part. The three writes differ
        // only in part or stage, so the reads below show the keys stay apart: 12 and 30 are stored
        // under stage 2 level 3 parts 1 and 2, and 7 under stage 1 level 3 part 2.
        data.SetTimeData(12, 2, 3, 1);
        data.SetTimeData(30, 2, 3, 2);
        data.SetTimeData(7, 1, 3, 2);
        Assert.Equal(12f, data.GetTimeData(2, 3, 1));
        Assert.Equal(30f, data.GetTimeData(2, 3, 2));
        // The two-argument read of stage 1 level 3 is expected to give the 7 that was written with
        // part 2.
        Assert.Equal(7f, data.GetTimeData(1, 3));
        // The best time has its own key. Writing part times leaves it at -1 until
        // SetOptimumTimeData stores 42.
        Assert.Equal(-1f, data.GetOptimumTimeData(1, 3));
        data.SetOptimumTimeData(42, 1, 3);
        Assert.Equal(42f, data.GetOptimumTimeData(1, 3));
    }

    [Fact]
    public void TimeConversionWritesMinutesAndSeconds()
    {
        Start();
        GameData data = GameData._instance;
        // Traces of the format: 9.7 s is cut to 00:09 rather than rounded, 65 s is one minute and
        // five seconds, 720 s is twelve minutes, and the -1 "no time" marker shows as 00:00.
        Assert.Equal("00:00", data.timeConversion(0));
        Assert.Equal("00:09", data.timeConversion(9.7f));
        Assert.Equal("01:05", data.timeConversion(65));
        Assert.Equal("12:00", data.timeConversion(720));
        Assert.Equal("00:00", data.timeConversion(-1));
    }

    [Fact]
    public void GameDataIsOneAcrossScenes()
    {
        Start();
        GameData first = GameData._instance;
        // Two more scene loads and a frame must leave the same GameData instance. The host's
        // object dump must also list exactly one line named GameData, so the new scenes add no
        // second copy.
        Run("load _SelectionMenu", "load _MainMenu", "frames 1");
        Assert.Same(first, GameData._instance);
        Assert.Single(Host.Dump().Split('\n'), line => line == "GameData");
    }

    [Fact]
    public void AccountNameIsSavedAndLoaded()
    {
        Start();
        // The value mixes CJK characters, a space and Latin letters, so the round trip covers
        // non-ASCII text. The file is expected under data in the test's own folder.
        Assert.True(AccountDataUtil.Instance.SaveAccountData("account", "李明 player"));
        Assert.True(File.Exists(Path.Combine(Dir, "data", "account")));
        Assert.Equal("李明 player", AccountDataUtil.Instance.LoadAccountData("account"));
        // A key with no saved file reads back as null.
        Assert.Null(AccountDataUtil.Instance.LoadAccountData("missing"));
    }

    [Fact]
    public void RandomNickNameComesFromTheShippedList()
    {
        // The shipped list is split on CRLF, so the file is read as Windows-style lines. Requiring
        // more than one entry catches a split that found no separators.
        string[] names = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Text", "AIPlayerName.txt")).Split("\r\n");
        Assert.True(names.Length > 1);
        // Twenty draws make it unlikely that a name from outside the list passes by chance.
        for (int i = 0; i < 20; i++) Assert.Contains(GenerateChineseWords.GetRandomNickName(), names);
    }

    [Fact]
    public void ChineseWordHasCountGb2312Characters()
    {
        // A count of zero gives the empty string.
        Assert.Equal("", GenerateChineseWords.GenerateChineseWord(0));
        string word = GenerateChineseWords.GenerateChineseWord(4);
        Assert.Equal(4, word.Length);
        // Every character must lie in the CJK Unified Ideographs block, U+4E00 to U+9FFF.
        foreach (char c in word) Assert.InRange(c, '\u4e00', '\u9fff');
    }

    [Fact]
    public void ResourceLoaderPutsAPrefabUnderItsParent()
    {
        // The prefab carries a RectTransform so the clone can be cast to check its anchored
        // position. It is also inactive, so the active check below shows that Load switches the
        // instance on.
        var prefab = new GameObject("Panel");
        prefab.AddComponent<RectTransform>();
        prefab.SetActive(false);
        Host.RegisterResource("UI/Panel", prefab);
        var parent = new GameObject("Canvas");
        parent.transform.localPosition = new Vector3(5, 5, 0);

        GameObject made = ResourceLoader.Instance.Load("UI/Panel", parent.transform);
        Assert.Equal("Panel(Clone)", made.name);
        Assert.Same(parent.transform, made.transform.parent);
        Assert.True(made.activeInHierarchy);
        // The clone sits exactly on the parent's (5,5,0) and has a zero anchored position.
        Assert.Equal(new Vector3(5, 5, 0), made.transform.position);
        Assert.Equal(Vector2.zero, ((RectTransform)made.transform).anchoredPosition);
    }

    [Fact]
    public void ResourceLoaderLogsAMissingPathAndGivesNull()
    {
        // Each typed loader gives null for a path that has no registered resource. The log checks
        // cover the sprite and audio paths, and each message ends with the missing path.
        Assert.Null(ResourceLoader.Instance.LoadSprite("UI/none"));
        Assert.Null(ResourceLoader.Instance.LoadMaterial("Mat/none"));
        Assert.Null(ResourceLoader.Instance.LoadAudioClip("Sound/none"));
        Assert.Contains("error: 找不到路径：UI/none", Console.ToString());
        Assert.Contains("error: 找不到路径：Sound/none", Console.ToString());
    }

    [Fact]
    public void ChildObjectsTakeTheirParentsPlaceAndLayer()
    {
        var parent = new GameObject("Root");
        parent.layer = 5;
        parent.transform.localPosition = new Vector3(1, 2, 3);
        // The new child can be found by name under the parent, and it sits on the parent's world
        // position (1,2,3), which is a zero local offset.
        Transform made = CompUtil.Create(parent.transform, "Child");
        Assert.Equal("Child", made.name);
        Assert.Same(made, parent.transform.Find("Child"));
        Assert.Equal(new Vector3(1, 2, 3), made.position);

        var prefab = new GameObject("Item");
        new GameObject("Icon").transform.SetParent(prefab.transform);
        // The prefab's own position (9,9,9) must not carry over, because the copy is expected at
        // the parent's (1,2,3).
        prefab.transform.localPosition = new Vector3(9, 9, 9);
        GameObject copy = Utility.AddChild(parent, prefab);
        Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
        // The parent's layer 5 reaches even the copy's child Icon, so the layer is applied through
        // the whole copied hierarchy.
        Assert.Equal(5, copy.transform.Find("Icon").gameObject.layer);
        // AddChild without a prefab makes an empty object on the parent's layer. It is the third
        // child, at index 2 after Child and the Item copy, and it keeps the default name.
        Assert.Equal(5, Utility.AddChild(parent).layer);
        Assert.Equal("New Game Object", parent.transform.GetChild(2).name);
    }

    [Fact]
    public void CEventKeepsNamedParameters()
    {
        var e = new CEvent(EGameEvent.eGameEvent_StartUpdateCamera);
        e.AddParam("x", 1);
        // Adding x twice keeps the later value 2 and still counts x once, so x and name give a
        // count of 2.
        e.AddParam("x", 2);
        e.AddParam("name", "a");
        Assert.Equal(EGameEvent.eGameEvent_StartUpdateCamera, e.GetEventId());
        Assert.Equal(2, e.GetParam("x"));
        Assert.True(e.HasParam("name"));
        Assert.False(e.HasParam("y"));
        Assert.Null(e.GetParam("y"));
        Assert.Equal(2, e.GetParamCount());
    }
}
