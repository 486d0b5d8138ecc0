/*
 * Checks GameManager's save file under a fresh temporary persistentDataPath in each test. The
 * first start writes defaults that a second manager reads back, damaged bytes fall back to
 * defaults, and a save blocked by a directory throws. Launch stands in for the game's start by
 * making the manager and running one frame.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
    // 게임처럼 GameManager 오브젝트를 프레임으로 돌린다
    static GameManager Launch()
    {
        Engine.Start("StartScene");
        // Cleared so that a manager from an earlier test is not left in GameManager.instance.
        GameManager.instance = null;
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        // One frame lets the engine run the new manager's start-up methods before the test reads
        // its fields.
        Engine.Frame();
        return manager;
    }

    [Fact]
    public void FirstStartWritesDefaultsAndLaterStartsReadThemBack()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        GameManager first = Launch();
        Assert.True(File.Exists(Application.persistentDataPath + "/GameData.dat"));
        Assert.Equal(12, first.drums.Length);
        Assert.True(first.drums[0]);

        first.highScore = 120;
        first.noteScore = 7;
        first.gameCount = 3;
        first.selectedIndex = 2;
        first.SaveGameData();

        GameManager later = Launch();
        // A new manager reads back the four values saved from the first one.
        Assert.Equal(new[] { 120, 7, 3, 2 }, new[] { later.highScore, later.noteScore, later.gameCount, later.selectedIndex });
        Assert.Equal(12, later.drums.Length);
    }

    [Fact]
    public void DamagedFileStartsFromDefaults()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllBytes(Application.persistentDataPath + "/GameData.dat", new byte[] { 1, 2, 3 });

        GameManager manager = Launch();
        Assert.Equal(0, manager.highScore);
        Assert.True(manager.drums[0]);
        Assert.Equal(12, manager.drums.Length);
    }

    [Fact]
    public void SaveThatCannotWriteIsReported()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        GameManager manager = Launch();
        File.Delete(Application.persistentDataPath + "/GameData.dat");
        // A directory now sits at the file's path, so the write in SaveGameData cannot succeed.
        Directory.CreateDirectory(Application.persistentDataPath + "/GameData.dat");

        Assert.ThrowsAny<System.Exception>(() => manager.SaveGameData());
    }
}
