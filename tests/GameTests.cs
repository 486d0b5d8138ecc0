/*
 * Plays whole games through GameScene words and checks the board, sounds, texts and panels. The
 * tests cover the start lock, firing, line clears and speed-up, pause, replay, going home, game
 * over, the ad that continues a game, and brick naming. Each test starts from Play.Scene, which
 * resets statics and the log. Play.Count reads the log to tell which sounds and ads happened.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    [Fact]
    public void StartShowsBannerLocksGunsForTwoSecondsAndDropsRowsWithOneGap()
    {
        GameScene scene = Play.Scene();
        // On the first frame the start banner is up, its sound has played once and gun 1 shows
        // drum 0.
        scene.Play("1");
        Assert.NotNull(GameObject.Find("GameStart"));
        Assert.Equal(1, Play.Count("♪ gamestart"));
        Assert.Equal("drums/drum0", scene.main.drumSprite[0].GetComponent<SpriteRenderer>().sprite.name);

        scene.Play("100");
        scene.Play("Gun3");
        // About 100 frames in, a tap still plays no drum, so the guns are still locked.
        Assert.Equal(0, Play.Count("♪ drum"));

        scene.Play("200");
        Assert.Null(GameObject.Find("GameStart"));
        for (int row = 0; row < 4; row++)
            Assert.Equal(4, Enumerable.Range(0, 5).Count(c => GlobalMono.bk_ay[c, row] != null));
    }

    [Fact]
    public void TapFiresUpItsColumnOnceWithinTheReloadDelay()
    {
        GameScene scene = Play.Scene();
        scene.Play("130");
        scene.Play("Gun2");
        GameObject missile = GameObject.Find("Missile(Clone)");
        // Gun2 sits at x = -1, so its missile starts there. The sound is drum 0 in either of its
        // two variants.
        Assert.Equal(-1, missile.transform.position.x);
        Assert.Equal(1, Play.Count("♪ drum0-"));

        // The next tap, one frame later, plays nothing; after five more frames the gun fires
        // again.
        scene.Play("Gun2");
        Assert.Equal(1, Play.Count("♪ drum"));
        scene.Play("5");
        scene.Play("Gun2");
        Assert.Equal(2, Play.Count("♪ drum"));
    }

    [Fact]
    public void MissileFillingTheGapClearsTheRow()
    {
        GameScene scene = Play.Scene();
        scene.Play("130");
        // Two rows of four bricks are on the board after 130 frames.
        Assert.Equal(8, Play.Bricks());

        Play.FireUnderLowestGap(scene);
        // Filling the gap clears one row: 8 bricks drop to 4, the score becomes "10", line and
        // combo become 1, fever becomes 0.05 and one star sound plays.
        Assert.Equal(4, Play.Bricks());
        Assert.Equal("10", scene.main.scoreText.text);
        Assert.Equal((1, 1), (MainGame.line, MainGame.combo));
        Assert.Equal(0.05f, scene.fever.feverGauge.fillAmount);
        Assert.Equal(1, Play.Count("♪ star"));
    }

    [Fact]
    public void ThreeClearedLinesMakeTheBricksFallFaster()
    {
        GameScene scene = Play.Scene();
        scene.Play("300");
        for (int i = 0; i < 3; i++)
            Play.FireUnderLowestGap(scene);
        // Three cleared lines give levelup 1 and raise movespeed from 1 to 1.02.
        Assert.Equal(1, MainGame.levelup);
        Assert.Equal(1.02f, MainGame.movespeed);
    }

    [Fact]
    public void PauseStopsTheGameAndResumeGoesOn()
    {
        GameScene scene = Play.Scene();
        scene.Play("130");
        scene.Play("pausePanel");
        Assert.True(scene.main.panelPause.activeSelf);
        Assert.False(scene.music.isPlaying);
        int bricks = Play.Bricks();
        scene.Play("100");
        scene.Play("Gun1");
        // While paused, 100 frames and a tap leave the board unchanged and play no drum.
        Assert.Equal(bricks, Play.Bricks());
        Assert.Equal(0, Play.Count("♪ drum"));

        scene.Play("pauseClose");
        Assert.False(scene.main.panelPause.activeSelf);
        Assert.True(scene.music.isPlaying);
        scene.Play("100");
        Assert.True(Play.Bricks() > bricks);
    }

    [Fact]
    public void ReplayFromThePauseStartsAfresh()
    {
        GameScene scene = Play.Scene();
        scene.Play("300");
        Play.FireUnderLowestGap(scene);
        scene.Play("pausePanel");
        scene.Play("replay");
        scene.Play("1");
        Assert.False(scene.main.panelPause.activeSelf);
        Assert.Equal(0, Play.Bricks());
        Assert.Equal("0", scene.main.scoreText.text);
        Assert.NotNull(GameObject.Find("GameStart"));
        // The start banner and its sound come back, so gamestart has now played twice.
        Assert.Equal(2, Play.Count("♪ gamestart"));
    }

    [Fact]
    public void HomeLoadsTheStartSceneKeepingGameManager()
    {
        GameScene scene = Play.Scene();
        scene.Play("130");
        scene.Play("backHome");
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
        // GameManager survives the load, since the SceneManager stub removes only objects that
        // DontDestroyOnLoad did not keep.
        Assert.NotNull(GameObject.Find("GameManager"));
        Assert.Null(GameObject.Find("MainGame"));
    }

    [Fact]
    public void BricksAtTheBottomEndTheGameAndSaveIt()
    {
        GameScene scene = Play.Scene();
        scene.Play("1");
        // The saved count rises from 4 to 5, and LoadGameData shows this after the field is set
        // back to 0. At this count one interstitial ad is logged; the next test, which starts from
        // count 0, logs none.
        GameManager.instance.gameCount = 4;
        Play.UntilGameOver(scene);
        scene.Play("1");
        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Equal(1, Play.Count("♪ gameover"));
        Assert.Equal(0.5f, scene.music.pitch);
        Assert.False(scene.main.panelResult.activeSelf);

        // The GameOver banner gives way to the result panel within 180 more frames, not on the
        // first one.
        scene.Play("180");
        Assert.Null(GameObject.Find("GameOver"));
        Assert.True(scene.main.panelResult.activeSelf);
        Assert.Equal(("0", "0"), (scene.main.resultScore.text, scene.main.resultNote.text));
        Assert.Equal(1, Play.Count("[ad] interstitial"));
        GameManager.instance.gameCount = 0;
        GameManager.instance.LoadGameData();
        Assert.Equal(5, GameManager.instance.gameCount);
    }

    [Fact]
    public void ReplayFromTheResultPanelStartsAfresh()
    {
        GameScene scene = Play.Scene();
        Play.UntilGameOver(scene);
        // That is 1 + 180 frames, as in the test before, so the result panel is up.
        scene.Play("181");
        Assert.True(scene.main.panelResult.activeSelf);
        Assert.Equal(0, Play.Count("[ad]"));
        scene.Play("replay");
        scene.Play("1");
        Assert.False(scene.main.panelResult.activeSelf);
        Assert.Equal(0, Play.Bricks());
        Assert.NotNull(GameObject.Find("GameStart"));
        scene.Play("200");
        Assert.True(Play.Bricks() > 0);
    }

    // 점수를 내고 끝난 게임을 보상 광고를 보고 이어 한다
    static GameScene ContinueAfterAnAd()
    {
        GameScene scene = Play.Scene();
        scene.Play("130");
        Play.FireUnderLowestGap(scene);
        Play.UntilGameOver(scene);
        scene.Play("181");
        scene.Play("showRewardedAds");
        return scene;
    }

    [Fact]
    public void ContinueAfterRewardedAdKeepsTheScoreAndOffersNoAdNextTime()
    {
        GameScene scene = ContinueAfterAnAd();
        scene.Play("1");
        Assert.Equal(1, Play.Count("[ad] rewarded"));
        Assert.False(scene.main.panelResult.activeSelf);
        Assert.Equal(0, Play.Bricks());
        // The board starts empty but the score stays at 10.
        Assert.Equal("10", scene.main.scoreText.text);

        Play.UntilGameOver(scene);
        scene.Play("181");
        // The second ending offers the panel without an ad.
        Assert.True(scene.main.panelResultNoAds.activeSelf);
        Assert.False(scene.main.panelResult.activeSelf);
        Assert.Equal("10", scene.main.resultScore.text);
    }

    [Fact]
    public void ReplayFromThePauseAfterAContinueStartsAfresh()
    {
        GameScene scene = ContinueAfterAnAd();
        scene.Play("pausePanel");
        scene.Play("replay");
        scene.Play("1");
        Assert.Equal("0", scene.main.scoreText.text);

        Play.UntilGameOver(scene);
        scene.Play("181");
        // A replay gives the ad panel back after a continue.
        Assert.True(scene.main.panelResult.activeSelf);
    }

    [Fact]
    public void EveryBrickOnTheBoardKeepsItsOwnName()
    {
        GameScene scene = Play.Scene();
        scene.Play("130");
        // 긴 게임처럼 브릭 번호가 100 을 넘고, 같은 종류의 특수 브릭이 여럿 온다
        GlobalMono.nbrick = 96;
        scene.Play("120");
        // A zero sbrick_delay makes special bricks, many of the same kind, come quickly.
        typeof(MainGame).GetField("sbrick_delay", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scene.main, 0);
        scene.Play("120");

        string[] names = GlobalMono.bk_ay.Cast<string>().Where(name => name != null).ToArray();
        Assert.Equal(names.Distinct(), names);
    }
}
