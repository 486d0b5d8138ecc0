/*
 * Runs the falling-brick round: start banner, brick rows creeping downward, line-clear feedback,
 * speed-ups, game-over results, and the pause, replay, home and rewarded-continue buttons. Bricks
 * exist both as scene objects and as names in GlobalMono.bk_ay[column, row], where row 0 is the
 * spawn row at y 7 and higher row numbers lie lower on screen. Every move looks objects up by
 * those names. Update moves bricks in 0.05-unit ticks and, after about one unit of travel, shifts
 * the grid one row down and spawns a new top row. Missilemove reports clears through the static
 * score, combo, line and IsShock fields, which Update turns into effects and level-ups.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainGame : MonoBehaviour {

    public static MainGame instance;

    /// <summary>
    /// Travel left before the next grid shift; it drops by movestep each tick and resets to 1.05
    /// after a new row spawns.
    /// </summary>
    float brick_delay = 1.05f;
    /// <summary>
    /// Countdown to the next tick, scaled by movespeed. At movespeed 1 a tick comes every 0.05 s,
    /// so a row shift comes roughly once a second.
    /// </summary>
    float time_delay;
    float movestep = 0.05f;

    public GameObject Brick;
    public GameObject SBrick_freeze;
    public GameObject SBrick_double;
    public GameObject SBrick_reverse;
    public GameObject SBrick_smoke;

    public GameObject GameStart;
    public GameObject GameOver;
    float text_delay = 3;

    int max_col = 5;   //브릭의 생성 개수 

    int brick_off;        // 떨어지는 노브릭 번호
    bool brickflag = false;

    /// <summary>
    /// A special brick spawns once sbrick_count passes this value, which Initialization sets to 40.
    /// </summary>
    int sbrick_delay;

    int sbrick_count;

    int sbrick_type;

    /// <summary>
    /// Set by Start and replay; the next Update shows the start banner and clears it.
    /// </summary>
    public static bool IsInit = false; // true 게임화면과 첫 패널이 간다 ...
    
    public static bool IsGameStarting;   // 게임 첫 시작 상태 판단
    /// <summary>
    /// Seconds the start banner stays up, during which EmitFire1 ignores taps.
    /// </summary>
    float gun_delaytime;

    public static bool IsGameover;       // 게임 종료 상태 판단 

    public static bool IsReplay;

    bool IsReward;  // 광고를 보면 true

    public static bool IsEnded;

    public static float movespeed;

    public static int score;
    public int note;  //  음표 개수 

    /// <summary>
    /// Counts speed-ups; at exactly 5, each new row gets two gap draws.
    /// </summary>
    public static int levelup = 0;

    public static int combo;  //한줄삭제 연속이면 1씩 추가 

    public static int line;  
    
   

    int bkoffnum;  // 떨어지지 않을 브릭 개수 

    public static bool GameIsPaused;  //일시정지 상태 판단 

    public bool IsCombo;  //지워지면 true 
    /// <summary>
    /// Counts down every frame. A clear sets it to 2, and when it runs out combo resets to 0.
    /// </summary>
    public static float combo_delaytime = 3;  //콤보 연속 판단 시간 

    public GameObject panelResult;   //결과 판넬 
    public GameObject panelPause;    //일시정지 판넬
    public GameObject panelResultNoAds;


    public GameObject btnPause;

    public GameObject btnClose;
    public Text resultScore;  //결과 판넬 
    public Text resultNote;   //결과 판넬 
    public Text scoreText;   //현재 스코어 
    public Text comboText;
    public Text gameoverText;

    public GameObject clone;

    Sprite drumRenderer;
    public GameObject[] drumSprite;

    public Shaker Shock;
    public static bool IsShock = false;
    public UIManager Fever;
    
    public SoundManager star;
    AudioSource audio1;
    public AudioClip StarClip;


    void Awake()
    {
        // The sprite path follows the selected drum, e.g. index 3 loads drums/drum3, so
        // GameManager.instance must already exist here.
        string rscPath = "drums/drum" + GameManager.instance.selectedIndex;
        drumRenderer = Resources.Load<Sprite>(rscPath);

        foreach(GameObject item in drumSprite)
        {
            item.GetComponent<SpriteRenderer>().sprite = drumRenderer;
        }

        instance = this;

    }

    // Use this for initialization
    void Start()
    {

        // Initialization runs before IsInit is set, so the first Update shows the start banner on
        // a clean board.
        Initialization();
        IsInit = true;
        audio1 = gameObject.GetComponent<AudioSource>();
    }
	// Update is called once per frame
	void Update () {

        combo_delaytime -= Time.deltaTime ;

		
        if (IsInit == true)
        {
            clone = Instantiate(GameStart, new Vector3(0, 2, 2), Quaternion.identity);
            clone.name = "GameStart";
            SoundManager.instance.StartGameSound();
            IsInit = false;
            IsGameStarting = true;
        }

        if (IsGameStarting == true)
        {

            gun_delaytime -= Time.deltaTime;
            // After 2 seconds the banner is removed and the timer goes back to 2 for the next
            // start.
            if (gun_delaytime < 0)
            {
                IsGameStarting = false;
                clone = GameObject.Find("GameStart");
                Destroy(clone);
                gun_delaytime = 2;
            }
        }



        if (combo_delaytime > 0)
        {
            // The combo text appears only after more than five chained clears inside the window.
            if (combo > 5)
            {
                comboText.text = combo + " COMBO";
            }
        }
        else
        {
            combo = 0;
            comboText.text = string.Empty;
        }

        scoreText.text =  score.ToString();

        // Counts in game time scaled by speed, so pausing with timeScale 0 also freezes the
        // bricks.
        time_delay -= Time.deltaTime * movespeed;

		if(time_delay < 0 && GlobalMono.brickstop == false)
        {


            // The step budget drops before Move_bricks so that call can see when a full row of
            // travel is used up.
            brick_delay -= movestep;// 0.05;
			Move_bricks();   //브릭 이동 
			if (brickflag == true)
			{
				// A new row appears only on ticks where Move_bricks shifted the grid.
				Add_bricks();   //sbrick 생성 
				brickflag = false;
				brick_delay = 1.05f;

			}
            
			time_delay = movestep;

		}
        
        // IsShock is raised by a line clear. It triggers one shake, 5 fever and the star clip,
        // then clears.
        if(IsShock == true)
        {
            Shock.Shake(0.2f);
            Fever.fillFever(5);
            IsShock = false;
            audio1.clip = StarClip;
            audio1.Play();
        }
        // Every third cleared line speeds the bricks up: by 0.02 while movespeed is below 1.51,
        // then by 0.01. Starting from 1.0, it takes 26 speed-ups (78 lines) to reach about 1.52.
        if(line == 3)
        {
            if (movespeed < 0.51f + 1)
            {
                movespeed += 0.02f;
            }
            else
                movespeed += 0.01f;
               
            levelup += 1;
            line = 0;
            Debug.Log("movespeed" + movespeed);
            Debug.Log("time" + Time.deltaTime);
        }

        if(levelup==5)
        {
            bkoffnum = 2;
        }

        // Game over keeps the banner up for text_delay seconds (3) before the results. IsEnded
        // stops the banner and sound from repeating every frame.
        if(IsGameover == true)
        {
            UIManager.curFever = 0;

            text_delay -= Time.deltaTime;
            if (!IsEnded)
            {
                clone = Instantiate(GameOver, new Vector3(0, 2, 2), Quaternion.identity);
                clone.name = "GameOver";

                

                SoundManager.instance.GameOverSound();
                IsEnded = true;
            }

            BkgdMusic.instance.setPitch(0.5f);

            if (text_delay < 0)
            {
                clone = GameObject.Find("GameOver");
                Destroy(clone);
                IsEnded = false;
                IsGameover = false;
                // A round already continued through a rewarded ad shows the no-ads results panel,
                // and the flag is cleared.
                if (IsReward)
                {
                    panelResultNoAds.SetActive(true);
                    IsReward = false;
                }
                else
                {
                    panelResult.SetActive(true);
                }
                
                resultScore.text = score.ToString();
                // score / 100 is integer division before rounding, so a score of 250 gives 2
                // notes.
                note = Mathf.RoundToInt(score / 100);
                resultNote.text = note.ToString();

                if(GameManager.instance.highScore < score)
                {
                    GameManager.instance.highScore = score;
                }
                GameManager.instance.noteScore += note;
                GameManager.instance.gameCount += 1;

                // Every fifth finished game shows an interstitial ad before saving.
                if(GameManager.instance.gameCount % 5 == 0)
                {
                    AdsManager.instance.showInterstitialAd();
                }

                GameManager.instance.SaveGameData();

            }
            
        }


    }

    //==========button=============
    public void pausePanel()
    {
        if (IsGameover == false)
        {
            panelPause.SetActive(true);
            // timeScale 0 stops every deltaTime countdown in Update, including brick movement.
            Time.timeScale = 0;
            GameIsPaused = true;
            BkgdMusic.instance.setMode("pause");
        }
            

    }
    public void pauseClose()
    {
        panelPause.SetActive(false);
        Time.timeScale = 1;
        GameIsPaused = false;
        BkgdMusic.instance.setMode("play");
    }

    public void replay()
    {
        
        if(GameIsPaused == true)
        {
            panelPause.SetActive(false);
            GameIsPaused = false;
        }
        
        BkgdMusic.instance.setMode("play");
        // Replay resets score, level and speed because IsReward is cleared before Initialization,
        // and IsInit brings back the start banner.
        IsInit = true;
        IsReward = false;
        
        Initialization();
    }

    public void backHome()
    {
        // Pause sets timeScale to 0, so it has to be restored before leaving the scene.
        Time.timeScale = 1;
        GameIsPaused = false;
        Initialization();
        SceneManager.LoadSceneAsync("StartScene");
    }

    public void showRewardedAds()
    {
        BkgdMusic.instance.setMode("stop");
        AdsManager.instance.ShowRewardBasedAd();   
    }

    public void reStartGame(bool IsRewarded)
    {
        // A rewarded continue keeps score, level and speed. A false argument leaves any earlier
        // IsReward as it is, and IsInit is not set, so no start banner shows.
        if(IsRewarded)
        {
            IsReward = true;
        }
        
        Initialization();
        BkgdMusic.instance.setMode("play");
    }

    //==========button=============

    void Move_bricks()  //playbrick에 대한 함수 
    {
        // Walks rows bottom-up from 10, so copying row i into i+1 never overwrites a row not yet
        // moved; row 11 itself is never moved.
        for (int i=10; i>-1; i--)   // 브릭 오브젝트가 실제로 위치값이 바뀌는 부분 
		{
			for (int j = 0; j < max_col; j++)
			{
				if (GlobalMono.bk_ay[j, i] != null)		// 브릭에 뭐가 있으면 
				{

					clone = GameObject.Find(GlobalMono.bk_ay[j, i]);
					// Each occupied cell moves down by one tick; about 20 ticks add up to the
					// one-unit row height.
					clone.transform.Translate(0, movestep*(-1), 0);
				}
				// Once the step budget is used up, every row shifts one index down in the grid,
				// matching the distance the objects have already travelled.
				if (brick_delay < movestep)
                {
					brickflag = true;
					GlobalMono.bk_ay[j, i + 1] = GlobalMono.bk_ay[j, i];
					// Any name reaching row 11 ends the round and stops both bricks and guns.
					if (GlobalMono.bk_ay[j, 11] != null)  // 맨 아래 줄에 브릭이 닿으면 게임 종료 
					{
						IsGameover = true;
						GlobalMono.brickstop = true;
					}
					if (i == 0)
					{
						// Row 0 is emptied for the new row that Add_bricks writes next.
						GlobalMono.bk_ay[j, i] = null;
					}
				}
			}
		}
	}

    /// <summary>
    /// Gap marks per column for the next row; a 1 leaves that column empty.
    /// </summary>
    int[] bkoff_ay = new int[5] {0,0,0,0,0};
    
    // 원래는 int 배열이 필요없었지만 off개가 2개인 경우도 있다
    // 2개일 때, 1개일 때 판단은 할 수 있겠지만 다음에 2개가 , 1개가 나올 때가 중복될 수 있으니 ... 

    void Add_bricks()
    {

        int Add_xpos = -2;  //-2 -1 0 1 2 : brick의 x 좌표 

        for (int i = 0; i < max_col; i++)
        {
            bkoff_ay[i] = 0;
        }

        // Draws bkoffnum gap columns at random. Draws can repeat, so two draws may still leave a
        // single gap.
        for (int j = 1; j < bkoffnum+1; j++)
        {
            brick_off = Random.Range(0, max_col);
            bkoff_ay[brick_off] = 1;

        }

        
        for (int i = 0; i < max_col; i++)
        {
            if (bkoff_ay[i] != 1)
            {
                GlobalMono.nbrick += 1;

                // Wraps the name counter before it can overflow.
                if (GlobalMono.nbrick == int.MaxValue)
                {
                    GlobalMono.nbrick = 0;
                }
                
                sbrick_count += 1;

                // A special brick replaces every 41st brick; with four bricks per row, that is
                // about once every ten rows.
                if (sbrick_count > sbrick_delay)
                {
                    sbrick_count = 0;

                    // Integer Random.Range(0, 4) gives 0 to 3, one value per special type.
                    sbrick_type = Random.Range(0, 4);

                    switch (sbrick_type)
                    {
                        case 0:
                            clone = Instantiate(SBrick_freeze, new Vector3(Add_xpos, 7, 2), Quaternion.identity);
                            clone.name = "SBrick_freeze";
                            break;
                        case 1:
                            clone = Instantiate(SBrick_double, new Vector3(Add_xpos, 7, 2), Quaternion.identity);
                            clone.name = "SBrick_double";
                            break;
                        case 2:
                            clone = Instantiate(SBrick_reverse, new Vector3(Add_xpos, 7, 2), Quaternion.identity);
                            clone.name = "SBrick_reverse";
                            break;
                        case 3:
                            clone = Instantiate(SBrick_smoke, new Vector3(Add_xpos, 7, 2), Quaternion.identity);
                            clone.name = "SBrick_smoke";
                            break;
                        default:
                            break;
                    }



                    // Special names are the counter followed by the type, e.g. 57SBrick_freeze;
                    // Missilemove reads the type from the name ending.
                    clone.name = GlobalMono.nbrick + clone.name;  // 같은 종류의 특수 브릭끼리 이름이 겹치지 않게
                    GlobalMono.bk_ay[i, 0] = clone.name;
                }
                else
                {

                    clone = Instantiate(Brick, new Vector3(Add_xpos, 7, 2), Quaternion.identity);

                    // Plain names put the counter last, e.g. Brick57.
                    clone.name = "Brick" + GlobalMono.nbrick;

                    GlobalMono.bk_ay[i, 0] = clone.name;
                }

            }
            // Advances for every column, gaps included, so column i always spawns at x = i - 2.
            Add_xpos += 1;
        }
    }


    void OnGUI()
    {
    }

    public void Initialization()
    {
        

        // Destroys each object the grid names, row 11 included, and empties every cell.
        for (int i=11; i>-1; i--)
        {
            for (int j = 0; j < max_col; j++)
            {
                if (GlobalMono.bk_ay[j, i] != null)
                {
                    clone = GameObject.Find(GlobalMono.bk_ay[j, i]);
                    Destroy(clone);
                }
                GlobalMono.bk_ay[j, i] = null;
            }
        }

        panelResult.SetActive(false);
        panelResultNoAds.SetActive(false);

        brickflag = false;
        IsGameover = false;

        BkgdMusic.instance.setPitch(1);


        time_delay = movestep;
        Time.timeScale = 1;

        combo = 0;
        line = 0;

        bkoffnum = 1;

        GlobalMono.brickstop = false;
        GlobalMono.nbrick = 0;

        text_delay = 3;

        UIManager.curFever = 0;

        Fever.fillFever(0);

        gameoverText.gameObject.SetActive(false);

        IsShock = false;

        comboText.text = string.Empty;
        sbrick_count = 0;
        sbrick_delay = 40;

        // Clears the guns' freeze and reverse counts so a new round starts without effects.
        for(int i=0; i<5; i++)
        {
            EmitFire1.IsFreeze[i] = 0;
            EmitFire1.IsReverse[i] = 0;
        }
        
       

        // A rewarded continue skips this block, keeping score, level, speed and the start state.
        if (!IsReward)
        {
            IsGameStarting = false;
            gun_delaytime = 2;

            score = 0;
            levelup = 0;
            movespeed = 1;
        }
    }
}
