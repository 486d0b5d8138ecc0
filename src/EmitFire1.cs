/*
 * Turns taps on five gun colliders into missiles fired up one of five lanes, and shows the freeze
 * and reverse states kept per lane in the two public static count arrays. Each Update first
 * refreshes the freeze and reverse markers and count texts. It then raycasts every new touch to
 * read the hit collider's name into gun_label, lets GunLabelChk pick which lane fires, and lets
 * OnFire spawn the missile and start that lane's reload. Lane i always maps to world x = i - 2, so
 * lanes 0..4 sit at x -2..2. Firing is skipped while GlobalMono.brickstop is set, and GunLabelChk
 * also waits out pause, game over and the start banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmitFire1 : MonoBehaviour {

    public string gun_label;
    public GameObject Missile;
    public float xpos;
    public GameObject clone;

    /// <summary>
    /// One pending-shot flag per lane. GunLabelChk sets at most one per call, and OnFire spawns the
    /// missile and clears the flag in the same Update.
    /// </summary>
    private bool[] IsFire = new bool[5];

    private int FireDelayTime;  // 미사일 간 발사 딜레이 (재장전 시간) 
    /// <summary>
    /// Per-lane freeze count. A value of 4 is a request that Update turns into an ice marker,
    /// dropping the count to 3. Each later tap on that gun spends one count instead of firing, so a
    /// lane thaws after three taps.
    /// </summary>
    public static int[] IsFreeze = new int[5]; //동결
    /// <summary>
    /// Per-lane swap count. A value above zero at index k makes taps on guns k and k+1 fire from
    /// each other's lane, spending one count per rerouted shot. Start does not clear it;
    /// MainGame.Initialization does.
    /// </summary>
    public static int[] IsReverse = new int[5]; //반대로
    private float iceypos;
    private bool IsIcefeak; //얼음 땡! 
    /// <summary>
    /// Lane whose freeze count decides when the single ice marker is removed; a newer freeze
    /// overwrites it.
    /// </summary>
    private int iceIndex;
    public GameObject icefeak;
    /// <summary>
    /// X of the reverse icon, halfway between the two swapped lanes (k - 1.5 for index k).
    /// </summary>
    private float rvsXpos;
    public GameObject reverseIcon;
    private bool IsReverseIcon;
    /// <summary>
    /// Lane whose reverse count decides when the single reverse icon is removed.
    /// </summary>
    private int reverseIndex;
    /// <summary>
    /// Remaining reload per lane, in frames rather than seconds. OnFire sets it to FireDelayTime
    /// and Update counts it down to zero. It drops once in the same frame it is set, so a lane
    /// firing at frame N ignores taps in frames N+1 to N+4 and accepts them again at N+5.
    /// </summary>
    private int[] FireDelay = new int[5];
    public Text[] freezeText = new Text[5];
    public Text[] reverseText = new Text[5];

    //SoundManager 연결
    public SoundManager hitSound;
    public SoundManager freezeSound;

    /// <summary>
    /// Selected drum copied from GameManager at Start; each hit uses sound index drumIndex*2 or
    /// drumIndex*2 + 1.
    /// </summary>
    private int drumIndex;

    // Use this for initialization
    void Start()
    {
        // Both Text arrays need five assigned entries, since each one is written here and in every
        // Update.
        for (int i = 0; i<5; i++)
        {
            IsFire[i] = false;
            FireDelay[i] = 0;
            IsFreeze[i] = 0;
            freezeText[i].text = string.Empty;
            reverseText[i].text = string.Empty;
        }
        FireDelayTime = 5;  //미사일간 발사 지연 시간 설정
        IsIcefeak = false;
        iceIndex = 0;
        IsReverseIcon = false;
        drumIndex = GameManager.instance.selectedIndex;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i=0; i<5; i++)
        {
            // A count of exactly 4 marks a new freeze, and dropping it to 3 below makes this block
            // run once per freeze.
            if (IsFreeze[i] == 4)
            {
                // Even lanes get the marker at y -3.9, odd lanes slightly higher at -3.5.
                if (i == 0 || i == 2 || i == 4)
                {
                    iceypos = -3.9f;
                }
                if (i == 1 || i == 3)
                {
                    iceypos = -3.5f;
                }
                // The fixed name lets the removal step below find the marker again with
                // GameObject.Find.
                clone = Instantiate(icefeak, new Vector3(i - 2, iceypos, 0), Quaternion.identity);
                clone.name = "iceFeak";
                IsFreeze[i] = 3;
                iceIndex = i;
                IsIcefeak = true;
                freezeSound.Freeze();
                
            }
            // Checked inside the lane loop, so the marker disappears in the same frame the tracked
            // lane's count reaches zero.
            if (IsIcefeak && IsFreeze[iceIndex] == 0)
            {
                clone = GameObject.Find("iceFeak");
                Destroy(clone);
                IsIcefeak = false;
            }

            // Shows the taps still needed to thaw; a count of zero shows nothing.
            if (IsFreeze[i] > 0)
            {
                freezeText[i].text = IsFreeze[i].ToString();
            }
            else
            {
                freezeText[i].text = string.Empty;
            }

            if (IsReverse[i] > 0)
            {
                reverseText[i].text = IsReverse[i].ToString();
                // Only one reverse icon exists at a time. Another reversed lane still updates its
                // text but gets no icon until the first one clears.
                if (!IsReverseIcon)
                {
                    IsReverseIcon = true;
                    reverseIndex = i;
                    switch (i)
                    {
                        case 0:
                            rvsXpos = -1.5f;
                            break;
                        case 1:
                            rvsXpos = -0.5f;
                            break;
                        case 2:
                            rvsXpos = 0.5f;
                            break;
                        case 3:
                            rvsXpos = 1.5f;
                            break;
                    }

                    // E.g. index 1 swaps the lanes at x -1 and 0, so the icon goes to x -0.5, y
                    // -3.45.
                    clone = Instantiate(reverseIcon, new Vector3(rvsXpos, -3.45f, 0f), Quaternion.identity);
                    clone.name = "reverse";
                }
            }
            else
            {
                reverseText[i].text = string.Empty;
            }
            if (IsReverseIcon && IsReverse[reverseIndex] == 0)
            {
                clone = GameObject.Find("reverse");
                Destroy(clone);
                IsReverseIcon = false;
            }
        }

        // Cleared every frame so a tap that misses every collider cannot reuse the previous
        // frame's gun name.
        gun_label = string.Empty;

        foreach (Touch item in Input.touches)
        {
            // Only touches that just began count; held or moving fingers do not fire again.
            if (item.phase == TouchPhase.Began)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(item.position);

                if (Physics.Raycast(ray, out hit))
                {
                    // The gun is identified by the hit GameObject's name, which GunLabelChk
                    // matches against Gun1 to Gun5.
                    gun_label = hit.collider.gameObject.name;
                }

                if (GlobalMono.brickstop == false)
                {
                    GunLabelChk();
                    OnFire();
                }

            }
        }

        // Runs after touch handling, so a delay set by OnFire this frame already drops by one; it
        // never goes below zero.
        for (int i = 0; i < 5; i++)
        {
            FireDelay[i]--;
            if(FireDelay[i] < 0)
            {
                FireDelay[i] = 0;
            }
        }
    }



   
    void OnMouseDown()
	{
	}


    /// <summary>
    /// 5개의 총 중에 어떤 번호의 총을 눌렀는지 확인 ...  
    /// </summary>
    void GunLabelChk()
    {
        // Taps during pause, game over or the start banner do nothing here, not even a drum sound.
        if (!MainGame.GameIsPaused && !MainGame.IsGameover && !MainGame.IsGameStarting)
        {

            // Every case follows the same order: a reload check on the tapped gun, then either a
            // shot (possibly rerouted) or one spent freeze count, then a drum hit. A frozen gun
            // still plays the drum and is not put on reload.
            switch (gun_label)
            {
                case "Gun1":
                    if (FireDelay[0] == 0)
                    {
                        if(IsFreeze[0] == 0)
                        {
                            // Gun1 has only a right neighbour, so only the swap between lanes 0
                            // and 1 applies.
                            if(IsReverse[0] == 0)
                            {
                                IsFire[0] = true;
                            }
                            else
                            {
                                // Rerouted: the missile leaves from lane 1, and OnFire puts lane
                                // 1, not lane 0, on reload.
                                IsFire[1] = true;
                                IsReverse[0] -= 1;
                            }
                        }
                        // Checked after the fire branch. A tap that finds count 0 only fires, and
                        // a tap that finds count 1 only thaws, so the gun fires again from the
                        // next tap.
                        if(IsFreeze[0] > 0)
                        {
                            IsFreeze[0] -= 1;
                        }
                        // Integer Random.Range excludes the max, so this adds 0 or 1; with
                        // drumIndex 3 the sound index is 6 or 7.
                        hitSound.HitDrum(Random.Range(0,2) + drumIndex*2);
                    }
                    break;
                case "Gun2":
                    if (FireDelay[1] == 0)  // 0이 됐을 때만 미사일 발사됨 
                    {
                        if(IsFreeze[1] == 0)
                        {
                            // A middle gun checks the swap with its left neighbour first. If both
                            // counts are set, the left swap wins and the right count is left as it
                            // is.
                            if(IsReverse[0] == 0 && IsReverse[1] == 0)
                            {
                                IsFire[1] = true;
                            }
                            else if(IsReverse[0] > 0)
                            {
                                IsFire[0] = true;
                                IsReverse[0] -= 1;
                            }
                            else
                            {
                                IsFire[2] = true;
                                IsReverse[1] -= 1;
                            }
                        }
                        if(IsFreeze[1] > 0)
                        {
                            IsFreeze[1] -= 1;
                        }
                        hitSound.HitDrum(Random.Range(0,2) + drumIndex*2);
                    }
                    break;
                case "Gun3":
                    if (FireDelay[2] == 0)
                    {
                        if(IsFreeze[2] == 0)
                        {
                            if(IsReverse[1] == 0 && IsReverse[2] == 0)
                            {
                                IsFire[2] = true;
                            }
                            else if(IsReverse[1] > 0)
                            {
                                IsFire[1] = true;
                                IsReverse[1] -= 1;
                            }
                            else
                            {
                                IsFire[3] = true;
                                IsReverse[2] -= 1;
                            }
                        }
                        if(IsFreeze[2] > 0)
                        {
                            IsFreeze[2] -= 1;
                        }
                        hitSound.HitDrum(Random.Range(0,2) + drumIndex*2);
                    }
                    break;
                case "Gun4":
                    if (FireDelay[3] == 0)
                    {
                        if(IsFreeze[3] == 0)
                        {
                            if(IsReverse[2] == 0 && IsReverse[3] == 0)
                            {
                                IsFire[3] = true;
                            }
                            else if(IsReverse[2] > 0)
                            {
                                IsFire[2] = true;
                                IsReverse[2] -= 1;
                            }
                            else
                            {
                                IsFire[4] = true;
                                IsReverse[3] -= 1;
                            }
                        }
                        if(IsFreeze[3] > 0)
                        {
                            IsFreeze[3] -= 1;
                        }
                        hitSound.HitDrum(Random.Range(0,2) + drumIndex*2);
                    }
                    break;
                case "Gun5":
                    if (FireDelay[4] == 0)
                    {
                        if(IsFreeze[4] == 0)
                        {
                            // Gun5 has only a left neighbour, so only the swap between lanes 3 and
                            // 4 applies.
                            if(IsReverse[3] == 0)
                            {
                                IsFire[4] = true;
                            }
                            else
                            {
                                IsFire[3] = true;
                                IsReverse[3] -= 1;
                            }
                        }
                        if(IsFreeze[4] >0)
                        {
                            IsFreeze[4] -= 1;
                        }
                        hitSound.HitDrum(Random.Range(0,2) + drumIndex*2);
                    }
                    break;
            }
        }
    }


    void OnFire()
    {
        // OnFire always runs right after GunLabelChk and clears each flag it finds, so at most one
        // flag is set here.
        for (int i=0; i<5; i++)
        {
            if(IsFire[i])
            {
                xpos = i - 2;
                clone = Instantiate(Missile, new Vector3(xpos, -3.5f, 2), Quaternion.identity);
                IsFire[i] = false;
                // The reload goes on the lane that fired, which is not the tapped gun when a swap
                // rerouted the shot.
                FireDelay[i] = FireDelayTime;
            }
        }
    }


    void DrumSound()
    {

    }


}
