// The engine's part, no more: builds the game scene's objects with the fields that its inspector would set,
// runs frames, feeds taps and button clicks, and prints what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the editor and the player. Build wires the scene's objects by hand, Play turns one
/// typed word into frames, a tap or a button click, and Screen prints a text view of the game. The
/// tests keep the returned instance to reach the objects directly.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Public so that Screen and the tests can reach these objects after Build returns.
    /// </summary>
    public MainGame main;
    public EmitFire1 guns;
    public UIManager fever;
    public AudioSource music;

    /// <summary>
    /// Screen matches each board name's ending against these names and prints the letter at index
    /// 7, the one after "SBrick_". For example "97SBrick_freeze" prints 'F', and the other three
    /// print D, R and S.
    /// </summary>
    static readonly string[] specials = { "SBrick_freeze", "SBrick_double", "SBrick_reverse", "SBrick_smoke" };
    /// <summary>
    /// Only these words reach MainGame by reflection, each as a public method called with no
    /// arguments. Any other word that is neither a number nor a gun's name prints "? word".
    /// </summary>
    static readonly string[] buttons = { "pausePanel", "pauseClose", "replay", "backHome", "showRewardedAds" };

    public static GameScene Build()
    {
        // This must run before any GameObject is made, because each GameObject's constructor adds
        // itself to Engine.scene.
        Engine.Start("GameScene");
        GameScene scene = new GameScene();
        Add<GameManager>("GameManager");
        Add<GlobalMono>("GlobalMono");
        Shaker shaker = Add<Shaker>("Main Camera");
        shaker.gameObject.AddComponent<Camera>();
        shaker.transform.position = new Vector3(0, 0, -10);
        scene.music = Add<AudioSource>("BkgdMusic");
        scene.music.clip = Clip("bgm");
        scene.music.Play();
        scene.music.gameObject.AddComponent<BkgdMusic>();
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.gameObject.AddComponent<AudioSource>();
        sound.startClip = Clip("gamestart");
        sound.gameOverClip = Clip("gameover");
        sound.freezeClip = Clip("freeze");
        // Makes 24 clips, two for each of 12 drums. i / 2 picks the drum and i % 2 the variant, so
        // i = 0 gives "drum0-0", i = 5 gives "drum2-1" and i = 23 gives "drum11-1".
        sound.drumClips = Enumerable.Range(0, 24).Select(i => Clip("drum" + i / 2 + "-" + i % 2)).ToArray();
        Add<AdsManager>("AdsManager");
        scene.fever = Add<UIManager>("UIManager");
        scene.fever.feverGauge = Add<Image>("FeverGauge");

        // The same plain-brick prefab is handed to both the missile (move.brick) and MainGame
        // (main.Brick).
        GameObject brick = Brick("Brick");
        // Instantiate copies components with MemberwiseClone, so every missile clone shares these
        // prefab references rather than owning copies of them.
        GameObject missile = Engine.Prefab("Missile");
        missile.AddComponent<Collider>();
        Missilemove move = missile.AddComponent<Missilemove>();
        move.breakEffect = Engine.Prefab("breakEffect");
        move.lightening = Engine.Prefab("lightening");
        move.brick = brick;
        move.iceBullet = Engine.Prefab("iceBullet");
        move.iceBullet.AddComponent<IceBullet>();
        move.dizzyEffect = Engine.Prefab("dizzyEffect");
        move.dizzyEffect.AddComponent<DizzyEffect>();
        move.smoke = Engine.Prefab("smoke");
        move.helmet = Engine.Prefab("helmet");

        MainGame main = scene.main = Add<MainGame>("MainGame");
        main.gameObject.AddComponent<AudioSource>();
        main.StarClip = Clip("star");
        main.Brick = brick;
        main.SBrick_freeze = Brick("SBrick_freeze");
        main.SBrick_double = Brick("SBrick_double");
        main.SBrick_reverse = Brick("SBrick_reverse");
        main.SBrick_smoke = Brick("SBrick_smoke");
        main.GameStart = Engine.Prefab("GameStart");
        main.GameOver = Engine.Prefab("GameOver");
        main.panelResult = new GameObject("panelResult");
        main.panelResultNoAds = new GameObject("panelResultNoAds");
        main.panelPause = new GameObject("panelPause");
        main.panelPause.SetActive(false);
        main.btnPause = new GameObject("btnPause");
        main.btnClose = new GameObject("btnClose");
        main.resultScore = Add<Text>("resultScore");
        main.resultNote = Add<Text>("resultNote");
        main.scoreText = Add<Text>("scoreText");
        main.comboText = Add<Text>("comboText");
        main.gameoverText = Add<Text>("gameoverText");
        main.Shock = shaker;
        main.Fever = scene.fever;
        main.star = sound;

        EmitFire1 guns = scene.guns = Add<EmitFire1>("EmitFire1");
        guns.Missile = missile;
        guns.icefeak = Engine.Prefab("icefeak");
        guns.reverseIcon = Engine.Prefab("reverseIcon");
        // Index i of each array belongs to gun i + 1. An empty text means no counter, and Counters
        // prints it as '.'.
        guns.freezeText = Enumerable.Range(1, 5).Select(i => Add<Text>("freezeText" + i)).ToArray();
        guns.reverseText = Enumerable.Range(1, 5).Select(i => Add<Text>("reverseText" + i)).ToArray();
        // Both fields point at the same SoundManager component.
        guns.hitSound = guns.freezeSound = sound;
        main.drumSprite = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The guns sit at x = -2 through 2, so gun i + 1 covers column i of the board.
            // IceBullet and DizzyEffect depend on this layout when they turn x + 2 back into a
            // column.
            GameObject gun = main.drumSprite[i] = Add<SpriteRenderer>("Gun" + (i + 1)).gameObject;
            gun.AddComponent<Collider>();
            gun.transform.position = new Vector3(i - 2, -3.5f, 0);
        }
        return scene;
    }

    // a number runs that many frames; GunN taps that gun; a button's name clicks it
    public void Play(string word)
    {
        // Find returns only active objects with this exact name, so "Gun9" comes back null and the
        // word ends in "? Gun9".
        GameObject gun = word.StartsWith("Gun") ? GameObject.Find(word) : null;
        // Numbers are tested first. "0" and negative numbers run no frames.
        if (int.TryParse(word, out int frames))
        {
            for (int i = 0; i < frames; i++)
                Engine.Frame();
        }
        else if (gun != null)
        {
            // The tap lands at the gun's own position and is followed by one frame, so every gun
            // word also moves the game one frame forward.
            Engine.Tap(new Vector2(gun.transform.position.x, gun.transform.position.y));
            Engine.Frame();
        }
        else if (buttons.Contains(word))
            typeof(MainGame).GetMethod(word).Invoke(main, null);
        else
            Console.WriteLine("? " + word);
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        GameManager data = GameManager.instance;
        // This header line is printed in any scene. After backHome the scene is StartScene, so the
        // header is all that gets printed.
        screen.AppendLine("[" + SceneManager.GetActiveScene().name + "] high " + data.highScore + ", notes " + data.noteScore + ", games " + data.gameCount);
        if (SceneManager.GetActiveScene().name != "GameScene")
            return screen.ToString();
        screen.Append("score " + main.scoreText.text + " | combo " + main.comboText.text + " | fever " + fever.feverGauge.fillAmount
            + " | freeze " + Counters(guns.freezeText) + " | reverse " + Counters(guns.reverseText)
            + " | music " + (music.isPlaying ? "on" : "off") + " x" + music.pitch);
        // Find skips inactive objects and objects removed from the scene, so a banner shows only
        // while it is live.
        foreach (string banner in new[] { "GameStart", "GameOver" }.Where(b => GameObject.Find(b) != null))
            screen.Append(" | " + banner);
        // Only the result panels carry the result texts; the pause panel prints just its name.
        foreach (GameObject panel in new[] { main.panelPause, main.panelResult, main.panelResultNoAds }.Where(p => p.activeSelf))
            screen.Append(" | " + panel.name + (panel == main.panelPause ? "" : " score " + main.resultScore.text + ", notes " + main.resultNote.text));
        screen.AppendLine();
        // The board is bk_ay[col, row]: 12 rows from the top, 5 columns. '.' is an empty cell, '#'
        // a plain brick and a capital letter a special brick.
        for (int row = 0; row < 12; row++)
        {
            for (int col = 0; col < 5; col++)
            {
                string name = GlobalMono.bk_ay[col, row];
                string special = name == null ? null : specials.FirstOrDefault(name.EndsWith);
                screen.Append(name == null ? '.' : special != null ? char.ToUpper(special[7]) : '#');
            }
            screen.AppendLine();
        }
        return screen.ToString();
    }

    static string Counters(Text[] texts)
    {
        // Turns each gun's counter into one character. Freeze "3" on gun 3 alone prints "..3..".
        return string.Concat(texts.Select(t => t.text == "" ? "." : t.text));
    }

    static T Add<T>(string name) where T : Component, new()
    {
        // Each call makes a new GameObject that holds only its Transform and one T.
        return new GameObject(name).AddComponent<T>();
    }

    static AudioClip Clip(string name)
    {
        // The name is all a clip carries. The AudioSource stub logs "♪ " plus that name, which the
        // tests count.
        return new AudioClip { name = name };
    }

    static GameObject Brick(string name)
    {
        // Every brick prefab, plain or special, gets the "Brick" tag and a Collider. Instantiate
        // copies the tag and clones the components, so each copy keeps both.
        GameObject brick = Engine.Prefab(name);
        brick.tag = "Brick";
        brick.AddComponent<Collider>();
        return brick;
    }
}
