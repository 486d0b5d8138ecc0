/*
 * Drives a fired missile up its lane and turns it into a brick in the shared grid where it stops,
 * then clears the row if that fills it. A missile stops either by touching a Brick-tagged
 * collider, landing one unit below it, or by passing y 6.2 with no brick in its lane, landing in
 * row 1 beside the bricks there. With nothing in row 1, it is destroyed instead. Chk_bricks scores
 * a full row, fires the special-brick effects, removes the row's bricks and pulls the rows below
 * up by one. Each stop path ends by clearing GlobalMono.brickstop.
 */
using UnityEngine;

public class Missilemove : MonoBehaviour {


	public float speed;
	public bool moveflag;
	public int row, col;

	public string nm;
	public int bkcount;
	float bkypos;
	int bkxpos;
	
	public GameObject clone;
    GameObject bkObj;
    
    public bool bkcheck;
    bool IsDouble;
    public GameObject breakEffect;
    public GameObject lightening;
    public GameObject brick;
    public GameObject iceBullet;
    public GameObject dizzyEffect;
    public GameObject smoke;
    public GameObject helmet;

    public string gunName;
    public string bkName;
    public bool missileflag;

    bool yposflag = false;
    float newypos;
    public float mass;

    // Use this for initialization
    void Start () {

		// Speed is per frame and not scaled by deltaTime, so the missile rises 0.3 units every
		// Update and its flight time depends on frame rate.
		speed = 0.3f;

		moveflag = true;
		bkcount = 0;
        bkcheck = false;

        //미사일 생성됐을 때 이름이 곧 붙이고 싶어하는 GunN,
        gunName = transform.name;

        missileflag = true;

        yposflag = false;
        bkName = string.Empty;
    }
	
	// Update is called once per frame
	void Update () {


        if (moveflag)
        {
            transform.Translate(0, speed, 0);
            // Above 6.2 the missile has passed every brick in its lane without a trigger hit.
            if (transform.position.y > 6.2)
            {
                for (int i = 0; i < 5; i++)
                {
                    bkName = GlobalMono.bk_ay[i, 1];
                    // yposflag keeps the y of the first occupied row-1 cell, scanning columns 0 to
                    // 4.
                    if (bkName != null && yposflag == false)
                    {
                        bkObj = GameObject.Find(bkName);
                        newypos = bkObj.transform.position.y;
                        yposflag = true;
                        row = 1;
                    }
                }

                if(yposflag)
                {
                    transform.position = new Vector3(transform.position.x, newypos, 2);
                    moveflag = false;
                    // Lane x -2..2 rounds to column 0..4.
                    col = Mathf.RoundToInt(transform.position.x + 2);  //반올림한다...                 

                    // A new counter value gives the landed missile a fresh Brick name so
                    // GameObject.Find can locate it later.
                    GlobalMono.nbrick += 1;
                    nm = "Brick" + GlobalMono.nbrick;
                    transform.name = nm;

                    transform.tag = "Brick";

                    missileflag = false; // 고정된 missile이 충돌해서 또 고정 missile이 되는거 방지  


                    GlobalMono.bk_ay[col, row] = nm;

                    Chk_bricks();




                }
                else
                {
                    // With nothing in row 1 to sit beside, the missile is removed.
                    GlobalMono.brickstop = false;
                    Destroy(gameObject);
                }
                 
            }

               
        }
            
	}

	void OnTriggerEnter(Collider other)  // 충돌체크 
	{		

		// missileflag is true only while flying, so a landed missile never lands again on a later
		// contact.
		if (other.tag == "Brick" && missileflag)
		{
            missileflag = false;
            moveflag = false;    
			// Lands one unit below the hit brick, which is the next grid row.
			transform.position = new Vector3(this.transform.position.x, other.transform.position.y - 1, 2);  //착지할 때 other y-1 
			// Rows count downward from y 7: a hit brick at y 3.4 puts the missile at 2.4, and |2.4
			// - 7| = 4.6 floors to row 4.
			row = Mathf.FloorToInt(Mathf.Abs((transform.position.y - 7))); //절대값 Mathf.Abs
            
            col = Mathf.RoundToInt(transform.position.x + 2);  //반올림한다...
            // Named after the hit brick plus m, e.g. Brick12 gives Brick12m.
            nm = other.name + "m";  
			transform.name = nm;
			GlobalMono.bk_ay[col, row] = nm; // 브릭이 맞았을 때... 
            Chk_bricks();

            // Tagging it Brick lets later missiles land under it.
            transform.tag = "Brick";
			
		}

    }


	void Chk_bricks() //브릭 체크 
	{
        // Counts occupied cells in the landing row; a full row has 5.
        for (int i = 0; i <5; i++ ) // column 갯수만큼 , 0,1,2,3,4까지 0 아니면 1 (is occupied) 
        {
            if (GlobalMono.bk_ay[i, row] != null)
			{
				bkcount += 1;
			}
		}
		if (bkcount == 5) // 열을 날릴 브릭이 다채워졌을 때~ ...  
		{

            Instantiate(breakEffect, transform.position, Quaternion.identity);

            // Moves the missile 6 units sideways, off the five lanes, before it is destroyed.
            transform.Translate(-6,0,0);
            
            // Fever of 0.1 or more doubles the award: with combo 2, a clear earns 30, or 60 during
            // fever.
            if(UIManager.curFever < 0.1f)
            {
                MainGame.score += (10 + 10 * MainGame.combo);
            }
            else
            {
                MainGame.score += (10 + 10 * MainGame.combo) *2;
            }
            
            MainGame.IsShock = true;
            MainGame.combo += 1;
            MainGame.line += 1;
            // Restarts the window in which the next clear keeps the combo going.
            MainGame.combo_delaytime = 2;

    
			for (int i = 0; i<5;i++)
			{

                // The missile's own cell is only emptied here; the missile removes itself at the
                // end.
                if (i != col) //바로 떨어지는 브릭에만 적용 : 위에서 떨어졌을 때 지우기
                {

                    clone = GameObject.Find(GlobalMono.bk_ay[i, row]);
                    bkxpos = i - 2; //-2 -1 0 1 2
                    bkypos = clone.transform.position.y;
                    
                    // The type comes from the name ending set by MainGame.Add_bricks; plain brick
                    // names never match.
                    if(clone.name.EndsWith("SBrick_freeze"))
                    {
                        Instantiate(iceBullet, new Vector3(bkxpos, bkypos, 2), Quaternion.identity);
                    }
                    if(clone.name.EndsWith("SBrick_reverse"))
                    {
                        Instantiate(dizzyEffect, new Vector3(bkxpos, bkypos, 2), Quaternion.identity);
                    }
                    if(clone.name.EndsWith("SBrick_smoke"))
                    {
                        Instantiate(smoke, new Vector3(0, bkypos, 0), Quaternion.identity);
                    }
                    // A double brick survives one clear. It is swapped for a plain brick with a
                    // new name in the same cell, which leaves the row not empty.
                    if(clone.name.EndsWith("SBrick_double"))
                    {
                        GlobalMono.nbrick += 1;
                        Destroy(clone);
                        clone = Instantiate(brick, new Vector3(bkxpos, bkypos, 2), Quaternion.identity);
                        clone.name = "Brick" + GlobalMono.nbrick;
                        IsDouble = true;
                        GlobalMono.bk_ay[i, row] = clone.name;

                        Instantiate(helmet, new Vector3(bkxpos, bkypos, 1), Quaternion.identity);


                    }
                    else
                    {
                        Destroy(clone);
                        Instantiate(breakEffect, new Vector3(bkxpos, bkypos, 0), Quaternion.identity);
                        GlobalMono.bk_ay[i, row] = null; 
                    }
 
                }
                else
                {
                    GlobalMono.bk_ay[i, row] = null;
                }  
            }

                
          
			bkcount = 0;  //initialization


            //drop bricklist 
            if (!IsDouble)
            {
                for (int k = row + 1; k < 11; k++)  //해당 줄 아래의 줄부터 
                {
                    for (int j = 0; j < 5; j++)  //root는 0,1,2,3,4 : 5개 
                    {

                        if (GlobalMono.bk_ay[j, k] != null && bkcheck == false)
                        {
                            bkcheck = true;
                        }
                    }

                }
            }
            IsDouble = false;

            
            
            if(bkcheck == true)
            {
                
                // Ascending order moves each row into the one above it after that row has been
                // emptied; row 11 is not included.
                for (int k = row + 1; k <11; k++)  //해당 줄 아래의 줄부터 
				{
					for (int j = 0; j<5; j++)  //root는 0,1,2,3,4 : 5개 
					{

						if(GlobalMono.bk_ay[j, k] != null)
						{
                            clone = GameObject.Find(GlobalMono.bk_ay[j, k]);
                            // +1 in y is one row up on screen, matching k - 1 in the grid.
                            clone.transform.Translate(0, 1, 0);

						}
						GlobalMono.bk_ay[j, k-1] = GlobalMono.bk_ay[j, k];
						GlobalMono.bk_ay[j, k] = null;
					}
					
				}
                
                
                bkcheck = false;


                
            }
             
			Reload_gun();  //새로운 미사일이 장전됨 ...

			// The missile finds itself by name and is destroyed.
			clone = GameObject.Find(transform.name);
			Destroy(clone);





		}

        // Runs after every landing, full row or not, so the guns are free again after any landing.
        Reload_gun();
    }

    void Reload_gun()
    {
        // EmitFire1 handles taps only while this is false.
        GlobalMono.brickstop = false;
    }
}
