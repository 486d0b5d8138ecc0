/*
 * Checks the three special bricks by planting one beside the lowest row's gap and clearing that
 * row. Freeze ices the gun below, which then needs three taps before it fires again. Reverse swaps
 * a pair of guns for three shots. Double turns back into a plain brick with a helmet, stays in
 * place, and leaves the rows below alone.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialBrickTests
{
    // 가장 아래 줄의 브릭 하나를 특수 브릭으로 바꾸고 그 줄을 지운다
    static int ClearLowestRowWith(GameScene scene, GameObject special)
    {
        scene.Play("130");
        // The special goes in the column right of the gap, wrapping around: gap 4 puts it in
        // column 0.
        int row = Play.LowestRow(), col = (Play.Gap(row) + 1) % 5;
        Play.Plant(special, col, row);
        Play.FireUnderLowestGap(scene);
        return col;
    }

    [Fact]
    public void FreezeBrickFreezesTheGunBelowUntilThreeTaps()
    {
        GameScene scene = Play.Scene();
        int col = ClearLowestRowWith(scene, scene.main.SBrick_freeze);
        // 40 more frames let the ice bullet fall to the gun row, where IceBullet freezes that
        // column's gun.
        scene.Play("40");
        Assert.NotNull(GameObject.Find("iceFeak"));
        Assert.Equal("3", scene.guns.freezeText[col].text);
        Assert.Equal(1, Play.Count("♪ freeze"));

        for (int i = 0; i < 3; i++)
            scene.Play("Gun" + (col + 1));
        // The three taps only count the freeze down, and no missile is fired.
        Assert.Null(GameObject.Find("Missile(Clone)"));
        scene.Play("Gun" + (col + 1));
        Assert.Null(GameObject.Find("iceFeak"));
        Assert.Equal("", scene.guns.freezeText[col].text);
        // The fourth tap fires from the gun's own x, which is col - 2.
        Assert.Equal(col - 2, GameObject.Find("Missile(Clone)").transform.position.x);
    }

    [Fact]
    public void ReverseBrickSwapsAGunPairForThreeShots()
    {
        GameScene scene = Play.Scene();
        int col = ClearLowestRowWith(scene, scene.main.SBrick_reverse);
        // DizzyEffect caps the pair at 3, so a brick in column 4 swaps guns 4 and 5.
        int pair = Math.Min(col, 3);
        Assert.Equal("3", scene.guns.reverseText[pair].text);
        Assert.NotNull(GameObject.Find("reverse"));

        scene.Play("Gun" + (pair + 1));
        // Gun pair + 1 fires from x = pair - 1, the spot of the gun to its right.
        Assert.Equal(pair - 1, GameObject.Find("Missile(Clone)").transform.position.x);
        scene.Play("Gun" + (pair + 1));
        Assert.Equal("2", scene.guns.reverseText[pair].text);
        scene.Play("Gun" + (pair + 1));
        // After the third shot and one more frame the counter clears and the reverse icon is gone.
        scene.Play("1");
        Assert.Equal("", scene.guns.reverseText[pair].text);
        Assert.Null(GameObject.Find("reverse"));
    }

    [Fact]
    public void DoubleBrickStaysOnceWithAHelmetAndTheRowsBelowStay()
    {
        GameScene scene = Play.Scene();
        scene.Play("190");
        // 아래 줄에도 같은 빈 칸을 내서, 미사일이 위의 줄을 채우게 한다
        int gap = Play.Gap(1), col = (gap + 1) % 5;
        // With row 2's cell under the gap emptied too, the missile comes to rest in row 1 instead.
        GameObject.Destroy(GameObject.Find(GlobalMono.bk_ay[gap, 2]));
        GlobalMono.bk_ay[gap, 2] = null;
        Play.Plant(scene.main.SBrick_double, col, 1);
        string[] below = Enumerable.Range(0, 5).Select(c => GlobalMono.bk_ay[c, 2]).ToArray();
        scene.Play("Gun" + (gap + 1));
        scene.Play("40");

        Assert.Matches("^Brick[0-9]+$", GlobalMono.bk_ay[col, 1]);
        Assert.NotNull(GameObject.Find("helmet(Clone)"));
        Assert.Equal(1, Enumerable.Range(0, 5).Count(c => GlobalMono.bk_ay[c, 1] != null));
        // Row 1 keeps only the plain brick with its helmet, and row 2 is left exactly as it was.
        Assert.Equal(below, Enumerable.Range(0, 5).Select(c => GlobalMono.bk_ay[c, 2]));
    }
}
