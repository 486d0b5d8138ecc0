using System;
using System.IO;
using System.Linq;
using UnityEngine;

// 예제의 씬으로 새 게임을 시작하고, 화면의 브릭을 읽는다
public static class Play
{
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

    // 가장 아래 줄의 빈 칸 아래 총을 쏘고 미사일이 닿을 때까지 기다린다
    public static void FireUnderLowestGap(GameScene scene)
    {
        int row = Enumerable.Range(0, 12).Last(r => Enumerable.Range(0, 5).Any(c => GlobalMono.bk_ay[c, r] != null));
        int gap = Enumerable.Range(0, 5).First(c => GlobalMono.bk_ay[c, row] == null);
        scene.Play("Gun" + (gap + 1));
        scene.Play("40");
    }

    public static void UntilGameOver(GameScene scene)
    {
        for (int i = 0; i < 2000 && !MainGame.IsGameover; i++)
            scene.Play("1");
    }
}
