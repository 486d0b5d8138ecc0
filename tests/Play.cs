/*
 * Helpers shared by the game tests. Scene resets the static game flags, the save folder and the
 * log, then builds a fresh GameScene. The remaining helpers read bk_ay or drive frames: find the
 * lowest row and its gap, fire into that gap, plant a special brick, or play until game over.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// 예제의 씬으로 새 게임을 시작하고, 화면의 브릭을 읽는다
public static class Play
{
    /// <summary>
    /// Scene replaces this on each call and sends Console output into it. Count tallies the log
    /// lines that start with the given text.
    /// </summary>
    public static StringWriter log;

    public static GameScene Scene()
    {
        GameManager.instance = null;
        MainGame.GameIsPaused = false;
        MainGame.IsEnded = false;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(log = new StringWriter());
        return GameScene.Build();
    }

    public static int Count(string text)
    {
        return log.ToString().Split('\n').Count(l => l.StartsWith(text));
    }

    public static int Bricks()
    {
        return GlobalMono.bk_ay.Cast<string>().Count(name => name != null);
    }

    public static int LowestRow()
    {
        // Gives the largest row index that holds any brick. Last throws when the board is empty.
        return Enumerable.Range(0, 12).Last(r => Enumerable.Range(0, 5).Any(c => GlobalMono.bk_ay[c, r] != null));
    }

    public static int Gap(int row)
    {
        // Gives the leftmost empty column. First throws when the row is full.
        return Enumerable.Range(0, 5).First(c => GlobalMono.bk_ay[c, row] == null);
    }

    // 가장 아래 줄의 빈 칸 아래 총을 쏘고 미사일이 닿을 때까지 기다린다
    public static void FireUnderLowestGap(GameScene scene)
    {
        // Column c lies under gun c + 1, and the 40 frames give the missile time to land.
        scene.Play("Gun" + (Gap(LowestRow()) + 1));
        scene.Play("40");
    }

    // 브릭 하나를 특수 브릭으로 바꾼다, MainGame 이 만들 때처럼
    public static void Plant(GameObject prefab, int col, int row)
    {
        GameObject brick = GameObject.Find(GlobalMono.bk_ay[col, row]);
        GameObject special = GameObject.Instantiate(prefab, brick.transform.position, Quaternion.identity);
        // The name is the brick counter plus the prefab's name, for example "12SBrick_freeze", so
        // Screen and MainGame can tell the kind from its ending.
        special.name = GlobalMono.nbrick + prefab.name;
        GameObject.Destroy(brick);
        GlobalMono.bk_ay[col, row] = special.name;
    }

    public static void UntilGameOver(GameScene scene)
    {
        // Steps one frame at a time and stops after 2000 frames even if the game never ends.
        for (int i = 0; i < 2000 && !MainGame.IsGameover; i++)
            scene.Play("1");
    }
}
