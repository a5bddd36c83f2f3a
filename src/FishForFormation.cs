/*
 * Drives one pooled fish along a scripted group path on every physics step, with the path picked
 * by the formation type that InitNormalFish stores. FixedUpdate first checks that FishPoolMngr
 * still holds the fish under the key Index + 999, with exceptions for keys 1228, 1229 and 1075 in
 * two formations. It then hands off to one update method per formation. Each method moves the
 * transform, adds to totalTime and asks the pool manager to delete the fish once it passes a
 * screen-based bound. InitNormalFish must run before updates so that the timers, flags and
 * distance counter start from zero.
 */
using UnityEngine;
using FrameWork;


public class FishForFormation : MonoBehaviour
{

    /// <summary>
    /// Scratch position. UpdateRay1 and UpdateNineCircle never read it back from the transform, so
    /// it carries their position from one step to the next.
    /// </summary>
    private Vector3 newVector;
    private Vector3 moveToward;
    /// <summary>
    /// Read only by FormationRotate, which compares it with the current position to get the
    /// heading.
    /// </summary>
    private Vector3 lastPosition = new Vector3(0, 0, 0);
    private Quaternion fishRotate;
    private float radius_x;
    private float radius_y;
    /// <summary>
    /// Phase of FormationRotate: 1 while the radius pulses, 2 while the ring also turns.
    /// </summary>
    int stage;
    /// <summary>
    /// Holds a pulse rate in FormationRotate and a ring radius in hundredths of a unit in the
    /// circle formations.
    /// </summary>
    private float r;
    FishType m_FishType;
    private float totalTime;  // How much time has passed since the fish was initialized
    private float _Radius = 1.0f;
    /// <summary>
    /// Movement rate in units per second for several formations. FormationRotate reuses it as the
    /// time its current stage started.
    /// </summary>
    private float Speed;

    private bool firstIn = true;
    /// <summary>
    /// Stored as the passed index minus 999, so the pool key is Index + 999. For example, index
    /// 1000 gives Index 1.
    /// </summary>
    public int Index;
    /// <summary>
    /// Heading in radians. Several methods act only when it is exactly 0, PI or ±PI/2 and leave the
    /// fish still otherwise.
    /// </summary>
    private float Rot;            //记录旋转的角度的
    private float fTotalRot = 0.0f;
    /// <summary>
    /// Offset added to the stop lines of the YQS red carpet shrimp rows; InitNormalFish sets it to
    /// 0.
    /// </summary>
    private float s;
    public FISH_FORMATION mFormationType;
    public int m_iFishPathId;
    /// <summary>
    /// Makes the snap to the origin in UpdateRay1 and UpdateNineCircle happen once per fish.
    /// </summary>
    bool m_onlyOnceFlag = false;
    /// <summary>
    /// Distance travelled so far in UpdateRay1, which feeds back into its speed so that fish speed
    /// up.
    /// </summary>
    private float m_totalDs = 0;

    // Use this for initialization
    void Start()
    {
        newVector.x = 0;
        newVector.y = 0;
        newVector.z = 0;
    }

    /// <summary>
    /// Resets all per-fish state, so a pooled object can be reused for a new formation, and places
    /// the fish at (x, y) while keeping its current z.
    /// </summary>
    public void InitNormalFish(FISH_FORMATION formationType, float x, float y, float rot, int index, FishType fishtype, int iPathId)
    {
        m_onlyOnceFlag = false;
        firstIn = true;
        m_totalDs = 0;
        m_FishType = fishtype;
        m_iFishPathId = iPathId;
        mFormationType = formationType;
        Rot = rot;
        Index = index - 999;
        newVector = this.gameObject.transform.position;
        newVector.x = x;
        newVector.y = y;
        this.gameObject.transform.position = newVector;

        // Default rate of 0.55, used by SixCircles, Noname1 and YaoQianShu. In the YQS red carpet,
        // shrimp use 0.8 and other fish use 1.35.
        Speed = 0.55f;
        totalTime = 0.0f;
        fTotalRot = 0.0f;
        s = 0.0f;

        if (formationType == FISH_FORMATION.Formation_YQS_RedCarpet)
        {
            if (m_FishType == FishType.YQS_Fish_Shrimp)
            {
                Speed = 0.8f;
            }
            else
            {
                Speed = 1.35f;
            }
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so every speed below is in units per
    /// physics second.
    /// </summary>
    void FixedUpdate()
    {
        // && binds tighter than ||. In TwoCircles, while key 1228 or 1229 is present, and in Pool,
        // while key 1075 is present, the registration check below is skipped, so every fish of
        // that formation keeps moving.
        if (mFormationType == FISH_FORMATION.Formation_TwoCircles && FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(1228)
            || mFormationType == FISH_FORMATION.Formation_TwoCircles && FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(1229)
            || mFormationType == FISH_FORMATION.Formation_Pool && FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(1075))
        {
        }
        else
        {
            // In all other cases a fish whose own key is no longer in the dictionary does nothing
            // this step.
            if (null == FishPoolMngr.Instance() || false == FishPoolMngr.Instance().mFish_ID_Dictionary.ContainsKey(this.Index + 999))
            {
                return;
            }
        }

        // Formation values with no case here leave the fish still. YQS_BigFishes shares the
        // BigFishes movement.
        switch (mFormationType)
        {
            case FISH_FORMATION.Formation_Roatete:
                this.FormationRotate();
                break;
            case FISH_FORMATION.Formation_Gun:
                this.UpdateGun();
                break;
            case FISH_FORMATION.Formation_Sharks:
                this.UpdateSharks();
                break;
            case FISH_FORMATION.Formation_SixCircles:
                this.UpdateSixCircles();
                break;
            case FISH_FORMATION.Formation_Pool:
                this.UpdatePool();
                break;
            case FISH_FORMATION.Formation_Ray1:
                this.UpdateRay1();
                break;
            case FISH_FORMATION.Formation_RedCarpet:
                this.UpdateRedCarpet();
                break;
            case FISH_FORMATION.Formation_TwoCircles:
                this.UpdateTwoCircles();
                break;
            case FISH_FORMATION.Formation_BigFishes:
                this.UpdateBigFishes();
                break;
            case FISH_FORMATION.Formation_NineCircle:
                this.UpdateNineCircle();
                break;
            case FISH_FORMATION.Formation_Noname1:
                this.UpdateNoname1();
                break;
            case FISH_FORMATION.Formation_YaoQianShuL:
            case FISH_FORMATION.Formation_YaoQuanShuR:
                this.UpdateYaoQianShu();
                break;
            case FISH_FORMATION.Formation_YQS_RedCarpet:
                this.UpdateYQSRedCarpet();
                break;
            case FISH_FORMATION.Formation_YQS_BigFishes:
                this.UpdateBigFishes();
                break;
        }
    }


    /// <summary>
    /// Places the fish on a circle around the origin. The radius pulses between 0 and 3 as
    /// |3·sin(t·r)|, and the angle Rot advances only in stage 2. The fish faces the way it moved in
    /// the previous step.
    /// </summary>
    private void FormationRotate()
    {

        Vector3 fishPosition = this.gameObject.transform.position;

        // The heading changes only when the fish has moved, so a still step keeps the old heading.
        // Zeroing z keeps the facing in the plane.
        if (fishPosition != lastPosition)
        {
            // 保存运动的方向
            moveToward = fishPosition - lastPosition ;
            // Update lastPosition
            lastPosition = fishPosition;
            moveToward.z = 0;
        }


        // On the first call, Speed becomes the stage start time and Index goes up by one, which
        // also shifts the key that FixedUpdate checks from then on. Rot starts at 18·Index and is
        // used as radians by Mathf.Sin.
        if (firstIn)
        {
            Speed = Time.time;
            this.Index++;
            firstIn = false;
            stage = 1;
            Rot = 18 * Index;
            //最初的x轴的方向
            radius_x = _Radius * Mathf.Sin(Rot);
            radius_y = _Radius * Mathf.Cos(Rot);
            r = 0.5f;
        }
        // Stage 2 starts once more than 4 s have passed and the radius is at least 2.8 of its
        // maximum of 3. Because this block also runs in stage 2, reaching that peak again restarts
        // the stage timer and so delays the 5 s exit below.
        if (stage == 1 || stage == 2)
        {

            _Radius = Mathf.Abs(3 * Mathf.Sin(Time.time * r));
            if (Time.time - Speed > 4 && _Radius >= 2.8f)
            {
                stage = 2;
                Speed = Time.time;
            }
        }

        if (stage == 2)
        {

            // In stage 2 the ring turns at 1 radian per second.
            Rot += Time.deltaTime * 1.0f;


            _Radius = Mathf.Abs(3 * Mathf.Sin(Time.time * r));

            // After 5 s the fish returns to stage 1 with a new pulse rate. |sin(t·r)| repeats
            // every π/r seconds, so Index 1 to 30 pulse about every 6.3 s (r = 0.5) and the others
            // about every 15.7 s (r = 0.2).
            if (Time.time - Speed > 5)
            {
                Debuger.Log("从这里开始");
                stage = 1;
                Speed = Time.time;
                if (Index >= 1 && Index < 31)
                {
                    r = 0.5f;
                }
                else
                {
                    r = 0.2f;
                }
            }

        }

                //把半径 代换成x和y
        radius_x = _Radius * Mathf.Sin(Rot);
        radius_y = _Radius * Mathf.Cos(Rot);


                //这里计算 角度
        fishRotate.SetLookRotation(moveToward);
        this.transform.rotation = fishRotate;

        // Position is absolute, so any movement made elsewhere is overwritten, and z is forced to
        // 0.
        this.gameObject.transform.position = new Vector3(radius_x, radius_y, 0f);

    }


    /// <summary>
    /// Moves right at 0.6 units/s. The fish is removed past Screen.width/100 + 1; for example, a
    /// 1920 px wide screen gives 20.2.
    /// </summary>
    private void UpdateGun()
    {
        float ds = 0.6f * Time.deltaTime;
        newVector = this.gameObject.transform.position;
        newVector.x += ds;
        this.transform.position = newVector;

        if (newVector.x >= (Screen.width / 100.0f + 1))
        {
            FishPoolMngr.Instance().DeleteFishForFormation(this.Index + 999);
        }
    }

    /// <summary>
    /// Same as the gun path but at 0.55 units/s, with the bound at Screen.width/100 and no margin.
    /// </summary>
    private void UpdateSharks()
    {
        float ds = 0.55f * Time.deltaTime;
        newVector = this.gameObject.transform.position;
        newVector.x += ds;
        this.transform.position = newVector;
        if (newVector.x >= (Screen.width / 100.0f))
        {
            FishPoolMngr.Instance().DeleteFishForFormation(this.Index + 999);
        }
    }

    /// <summary>
    /// Rightward at Speed, so 0.55 units/s unless InitNormalFish set the YQS red carpet rates.
    /// </summary>
    private void UpdateSixCircles()
    {
        float ds = Speed * Time.deltaTime;
        newVector = this.gameObject.transform.position;
        newVector.x += ds;
        this.transform.position = newVector;
        if (newVector.x >= (Screen.width / 100.0f))
        {
            FishPoolMngr.Instance().DeleteFishForFormation(this.Index + 999);
        }
    }



    /// <summary>
    /// Ring fish orbit the origin until their leave time, then swim straight out at 1.5 units/s
    /// until they pass the screen bound.
    /// </summary>
    private void UpdatePool()
    {
        float diff = 0.0f;
        float spd = 0.0f;
        int tmpIndex = Index - 1;
        totalTime += Time.deltaTime;
        float ds = 0.55f * Time.deltaTime;
        newVector = this.gameObject.transform.position;
        // Leave time is 18 + 2·(int)m_FishType seconds; a type value of 3, for example, leaves at
        // 24 s. The gold shark and Index -999 (index 0 passed to InitNormalFish) leave at 40 s.
        if ((m_FishType != FishType.Fish_GoldShark && totalTime > (18 + 2 * (int)m_FishType)) || (m_FishType == FishType.Fish_GoldShark && totalTime > 40) || (Index == -999 && totalTime > 40))
        {
            ds = 1.5f * Time.deltaTime;
            // sin(Rot+π/2) = cos Rot and cos(Rot+π/2) = −sin Rot, so the fish heads along (cos
            // Rot, −sin Rot). Rot = 0 moves it straight along +x.
            newVector.x += ds * Mathf.Sin(Rot + Mathf.PI / 2.0f);
            newVector.y += ds * Mathf.Cos(Rot + Mathf.PI / 2.0f);
            this.transform.position = newVector;
            // The bound is half of SCREEN_WIDTH/100 (or SCREEN_HEIGHT/100) plus 2 units, on either
            // side of the origin.
            if (Mathf.Abs(newVector.x) > (Define.SCREEN_WIDTH / 200.0f + 2.0f) || Mathf.Abs(newVector.y) > (Define.SCREEN_HEIGHT / 200.0f + 2.0f))
            {
                // The Index -999 fish is registered under key 1075, which matches the exception in
                // FixedUpdate, rather than under Index + 999.
                if (Index == -999)
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(1075);
                }
                else
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(this.Index + 999);
                }
            }
        }
        else if (tmpIndex < 114)
        {
            // The centre fish (Index at most 1) stays in place. It only advances Rot and spins
            // about its x axis at 0.15 rad/s, turned into degrees.
            if (tmpIndex < 1)
            {
                r = 0.0f;
                Rot += Time.deltaTime * 0.3f;
                this.transform.Rotate((Time.deltaTime * 0.15f / 3.1415927f) * 180.0f, 0, 0);
            }
            else
            {
                // Ring radius in hundredths of a unit: tmpIndex 1–10 use 220, 11–24 use 250, 25–44
                // use 280 and 45–113 use 300. Fish with tmpIndex 114 or more do not move until
                // they leave.
                if (tmpIndex < 11)
                {
                    r = 220.0f;
                }
                else if (tmpIndex < 25)
                {
                    r = 250.0f;
                }
                else if (tmpIndex < 45)
                {
                    r = 280.0f;
                }
                else
                {
                    r = 300.0f;
                }
                Rot += Time.deltaTime * 0.3f;
                // diff and spd are 0, so the centre is the origin. For example, r = 250 and Rot =
                // 0 gives (0, 2.5) after the division by 100.
                newVector.x = diff + r * Mathf.Sin(Rot);
                newVector.y = spd + r * Mathf.Cos(Rot);
                newVector.x = newVector.x / 100.0f;
                newVector.y = newVector.y / 100.0f;
                this.transform.position = newVector;
                // Ring fish spin at 0.3 rad/s, about 17.2 degrees per second.
                this.transform.Rotate((Time.deltaTime * 0.3f / 3.1415927f) * 180.0f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Releases groups picked by Index in timed waves. Each fish snaps once to the origin and then
    /// speeds up outward along (cos Rot, −sin Rot). newVector is not reread from the transform, so
    /// it keeps the fish position across steps.
    /// </summary>
    private void UpdateRay1()
    {
        float arg = Time.deltaTime;  //Deltatime 应该就是 update被调用的间隔
        totalTime += arg;   //总时间 累加Deltatime  
        float v = 0.0f;

        if (Index < 2)
        {
            // The first fish (Index below 2) snaps to the origin after 1 s.
            if (!m_onlyOnceFlag && totalTime > 1.0f)
            {
                newVector.x = 0;
                newVector.y = 0;
                this.transform.position = newVector;
                m_onlyOnceFlag = true;
            }

            // After 4 s, alpha on the child "coralReef" tk2dSprite drops by the step time, so full
            // alpha fades out in about one second. The fish is deleted at alpha 0.
            if (totalTime > 4)
            {
                Color setColor = this.transform.Find("coralReef").GetComponent<tk2dSprite>().color;
                Color decrColor = new Color(setColor.r, setColor.g, setColor.b, setColor.a - arg);
                this.transform.Find("coralReef").GetComponent<tk2dSprite>().color = decrColor;
                setColor = decrColor;
                if (setColor.a <= 0.0f)
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                }
            }
        }
        else if (Index < 5)
        {
            // Index 2, 3 and 4 start after 1 + (Index − 1) seconds, that is after 2, 3 and 4 s.
            if (totalTime > (1 + 1 * (Index - 1)))
            {
                if (!m_onlyOnceFlag)
                {
                    newVector.x = 0;
                    newVector.y = 0;
                    this.transform.position = newVector;   //第一次进来把鱼位置归0
                    m_onlyOnceFlag = true;
                }
                //计算位置
                v = (1.5f + m_totalDs / 80.0f) * arg;  //初速度为1.5
                m_totalDs += v;          
                newVector.x += v * Mathf.Sin(Rot + Mathf.PI / 2.0f);
                newVector.y += v * Mathf.Cos(Rot + Mathf.PI / 2.0f);
                this.transform.position = newVector;
            }
        }
        else if (Index < 95)
        {
            // Integer division turns ((Index − 5) % 15)/6 into 0, 1 or 2, so fish start at 5, 6 or
            // 7 s. Index 17 gives 12/6 = 2 and starts after 7 s.
            if (totalTime > 5 && totalTime > (5 + ((Index - 5) % 15) / 6))
            {
                if (!m_onlyOnceFlag)
                {
                    newVector.x = 0;
                    newVector.y = 0;
                    this.transform.position = newVector;
                    m_onlyOnceFlag = true;
                }

                // Here speed is (1 + d/30) per second, so it reaches 2 units/s after 3 units.
                v = (1.0f + m_totalDs / 30.0f) * arg;
                m_totalDs += v;               
                newVector.x += (v * Mathf.Sin(Rot + Mathf.PI / 2.0f));
                newVector.y += (v * Mathf.Cos(Rot + Mathf.PI / 2.0f));
                this.transform.position = newVector;
            }
        }
        else if (Index < 214)
        {
            // Index 95–213 start at 10 + ((Index − 95) % 20)/6, which is 10 to 13 s. Index 114,
            // for example, gives 19/6 = 3 and starts after 13 s.
            if (totalTime > 10 && totalTime > (10 + ((Index - 95) % 20) / 6))
            { 
                if (!m_onlyOnceFlag)
                {
                    newVector.x = 0;
                    newVector.y = 0;
                    this.transform.position = newVector;
                    m_onlyOnceFlag = true;
                }

                v = (1.0f + m_totalDs / 30.0f) * arg;
                m_totalDs += v;                
                newVector.x += (v * Mathf.Sin(Rot + Mathf.PI / 2.0f));
                newVector.y += (v * Mathf.Cos(Rot + Mathf.PI / 2.0f));
                this.transform.position = newVector;
            }
        }
        else if (Index < 391)
        {
            // Index 214–390 start at 15 + ((Index − 214) % 29)/6, which is 15 to 19 s. Fish with
            // Index 391 or more never move here.
            if (totalTime > 15 && totalTime > (15 + ((Index - 214) % 29) / 6))
            {
                if (!m_onlyOnceFlag)
                {
                    newVector.x = 0;
                    newVector.y = 0;
                    this.transform.position = newVector;
                    m_onlyOnceFlag = true;
                }
                v = (1.0f + m_totalDs / 30.0f) * arg;
                m_totalDs += v;                    
                newVector.x += (v * Mathf.Sin(Rot + Mathf.PI / 2.0f));
                newVector.y += (v * Mathf.Cos(Rot + Mathf.PI / 2.0f));
                this.transform.position = newVector;
            }
        }

        // This check runs for every group on the scratch vector, which before launch still holds
        // the position set by InitNormalFish.
        if (Mathf.Abs(newVector.x) > (Define.SCREEN_WIDTH / 200.0f + 2.0f) || Mathf.Abs(newVector.y) > (Define.SCREEN_HEIGHT / 200.0f + 2.0f))
        {
            FishPoolMngr.Instance().DeleteFishForFormation(this.Index + 999);
        }
    }

    /// <summary>
    /// Shrimp rows slide vertically to a stop line and wait until 40 s, then leave at 1.5 times
    /// their speed. Other fish cross horizontally at 1.13 units/s.
    /// </summary>
    private void UpdateRedCarpet()
    {
        totalTime += Time.deltaTime;
        float ds = 1.13f * Time.deltaTime;

        newVector = this.gameObject.transform.position;
        if (m_FishType == FishType.Fish_Shrimp)
        {
            if (Rot == -Mathf.PI / 2.0f)
            {
                // A row rising from below (Rot exactly −π/2) stops once above −2.0 for even Index
                // or −1.9 for odd Index, which staggers the row by 0.1 units.
                if ((Index % 2 == 0 && newVector.y <= -2.0f) || (Index % 2 == 1 && newVector.y <= -1.9f))
                {
                    newVector.y += ds;
                    this.transform.position = newVector;
                }
                else if (totalTime >= 40.0f)
                {
                    // After 40 s it climbs at 1.695 units/s and is removed at the top edge,
                    // SCREEN_HEIGHT/200, with no margin.
                    newVector.y += 1.5f * ds;
                    this.transform.position = newVector;
                    if (newVector.y >= (Define.SCREEN_HEIGHT / 200.0f))
                    {
                        FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                    }
                }
            }
            else if (Rot == Mathf.PI / 2.0f)
            {
                // Mirror case for rows coming down from above: they stop below 2.0 (even Index) or
                // 2.1 (odd Index).
                if ((Index % 2 == 0 && newVector.y >= 2.0f) || (Index % 2 == 1 && newVector.y >= 2.1f))
                {
                    newVector.y -= ds;
                    this.transform.position = newVector;
                }
                else if (totalTime >= 40.0f)
                {
                    newVector.y -= 1.5f * ds;
                    this.transform.position = newVector;
                    if (newVector.y <= -(Define.SCREEN_HEIGHT / 200.0f))
                    {
                        FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                    }
                }
            }
        }
        else
        {
            // Non-shrimp fish go right when Rot is 0 and left when it is π, with a 4 unit margin
            // past the edge.
            if (Rot == 0.0f)
            {
                newVector.x += ds;
                this.transform.position = newVector;
                if (newVector.x >= (Define.SCREEN_WIDTH / 200.0f + 4.0f))
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                }
            }
            else if (Rot == Mathf.PI)
            {
                newVector.x -= ds;
                this.transform.position = newVector;
                if (newVector.x <= -(Define.SCREEN_WIDTH / 200.0f + 4.0f))
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                }
            }
        }
    }

    /// <summary>
    /// Works like the pool formation but with two rings, centred left and right at ±(SCREEN_WIDTH/4
    /// − 50)/100 units.
    /// </summary>
    private void UpdateTwoCircles()
    {
        float diff = -(Define.SCREEN_WIDTH / 4.0f);
        float spd = 0;
        int tmpIndex = Index - 1;

        totalTime += Time.deltaTime;
        float ds = 1 * Time.deltaTime;
        newVector = this.gameObject.transform.position;
        // Leave time is 20 + 2·(int)m_FishType seconds. The head golden shark and the two centre
        // fish, Index -999 (index 0) and -885 (index 114), leave at 40 s.
        if ((m_FishType != FishType.Fish_HeadGoldenShark && totalTime > (20 + 2 * (int)m_FishType)) || (m_FishType == FishType.Fish_HeadGoldenShark && totalTime > 40) || (Index == -999 && totalTime > 40) || (Index == -885 && totalTime > 40))
        {
            ds = 1.5f * Time.deltaTime;
            newVector.x += ds * Mathf.Sin(Rot + Mathf.PI / 2.0f);
            newVector.y += ds * Mathf.Cos(Rot + Mathf.PI / 2.0f);
            this.transform.position = newVector;
            if (Mathf.Abs(newVector.x) > (Define.SCREEN_WIDTH / 200.0f + 2.0f) || Mathf.Abs(newVector.y) > (Define.SCREEN_HEIGHT / 200.0f + 2.0f))
            {
                // The two centre fish are deleted under keys 1228 and 1229, the same keys that
                // FixedUpdate exempts.
                if (Index == -999)
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(1228);
                }
                else if (Index == -885)
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(1229);
                }
                else
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(this.Index + 999);
                }
            }
        }
        else
        {
            if (tmpIndex < 114)
            {
                // tmpIndex 0 is the still centre of the left ring. Radii then run 180 for tmpIndex
                // 1–12, 210 for 13–35, 240 for 36–74 and 255 for 75–113.
                if (tmpIndex < 1)
                {
                    r = 0.0f;
                    Rot += Time.deltaTime * 0.3f;
                }
                else
                {
                    if (tmpIndex < 13)
                    {
                        r = 180.0f;
                    }
                    else if (tmpIndex < 36)
                    {
                        r = 210.0f;
                    }
                    else if (tmpIndex < 75)
                    {
                        r = 240.0f;
                    }
                    else
                    {
                        r = 255.0f;
                    }
                    diff = -(Define.SCREEN_WIDTH / 4.0f) + 50;
                    Rot += Time.deltaTime * 0.3f;
                    // Position is absolute: the centre offset plus r on the angle Rot, which turns
                    // at 0.3 rad/s, then scaled by 1/100.
                    newVector.x = diff + r * Mathf.Sin(Rot);
                    newVector.y = spd + r * Mathf.Cos(Rot);
                    newVector.x = newVector.x / 100.0f;
                    newVector.y = newVector.y / 100.0f;
                    this.transform.position = newVector;
                }
            }
            else if (tmpIndex < 115)
            {
                // tmpIndex 114 is the still centre of the right ring.
                r = 0.0f;
                Rot += Time.deltaTime * 0.3f;
            }
            else
            {
                // Right ring radii: 180 for tmpIndex 115–127, 210 for 128–150, 240 for 151–189 and
                // 255 above that.
                if (tmpIndex < 128)
                {
                    r = 180.0f;
                }
                else if (tmpIndex < 151)
                {
                    r = 210.0f;
                }
                else if (tmpIndex < 190)
                {
                    r = 240.0f;
                }
                else
                {
                    r = 255.0f;
                }
                diff = (Define.SCREEN_WIDTH / 4.0f) - 50;
                Rot += Time.deltaTime * 0.3f;
                newVector.x = diff + r * Mathf.Sin(Rot);
                newVector.y = spd + r * Mathf.Cos(Rot);
                newVector.x = newVector.x / 100.0f;
                newVector.y = newVector.y / 100.0f;
                this.transform.position = newVector;
            }
            // Every fish still circling, centres included, spins about x at about 17.2 degrees per
            // second.
            this.transform.Rotate((Time.deltaTime * 0.3f / 3.1415927f) * 180.0f, 0, 0);
        }
    }

    /// <summary>
    /// Straight line at 1 unit/s along (cos Rot, −sin Rot). Index picks which screen edge triggers
    /// deletion: the right edge for Index up to 32 and the left edge for the rest, each with a 2
    /// unit margin.
    /// </summary>
    private void UpdateBigFishes()
    {
        float ds = 1.0f * Time.deltaTime;
        newVector = this.gameObject.transform.position;
        int tmpIndex = Index - 1;

        if (Index < 16)
        {
            newVector.x += ds * Mathf.Cos(Rot);
            newVector.y += -ds * Mathf.Sin(Rot);
            this.transform.position = newVector;
            if (newVector.x > (Define.SCREEN_WIDTH / 200.0f + 2.0f))
            {
                FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
            }
        }
        else if (tmpIndex < 32)
        {
            newVector.x += ds * Mathf.Cos(Rot);
            newVector.y += -ds * Mathf.Sin(Rot);
            this.transform.position = newVector;
            if (newVector.x > (Define.SCREEN_WIDTH / 200.0f + 2.0f))
            {
                FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
            }
        }
        else if (tmpIndex < 48)
        {
            newVector.x += ds * Mathf.Cos(Rot);
            newVector.y += -ds * Mathf.Sin(Rot);
            this.transform.position = newVector;
            if (newVector.x < -(Define.SCREEN_WIDTH / 200.0f + 2.0f))
            {
                FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
            }
        }
        else
        {
            newVector.x += ds * Mathf.Cos(Rot);
            newVector.y += -ds * Mathf.Sin(Rot);
            this.transform.position = newVector;
            if (newVector.x < -(Define.SCREEN_WIDTH / 200.0f + 2.0f))
            {
                FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
            }
        }
    }

    /// <summary>
    /// Fish types are released in waves by time, from shrimp at 1 s up to the silver head shark at
    /// 24 s. Types not listed never move. On release each fish snaps to the origin once and moves
    /// at 1 unit/s along (cos Rot, −sin Rot), adding to newVector without rereading the transform.
    /// </summary>
    private void UpdateNineCircle()
    {
        totalTime += Time.deltaTime;
        if ((totalTime > 1.0f && m_FishType == FishType.Fish_Shrimp) ||
            (totalTime > 3.5f && m_FishType == FishType.Fish_YellowSpot) ||
            (totalTime > 6.0f && m_FishType == FishType.Fish_Ugly) ||
            (totalTime > 9.0f && m_FishType == FishType.Fish_Hedgehog) ||
            (totalTime > 12.0f && m_FishType == FishType.Fish_Lamp) ||
            (totalTime > 15.0f && m_FishType == FishType.Fish_Turtle) ||
            (totalTime > 18.0f && m_FishType == FishType.Fish_Trailer) ||
            ((totalTime > 21.0f && m_FishType == FishType.Fish_Arrow) || (totalTime > 24.0f && m_FishType == FishType.Fish_HeadSilverShark)))
        {
            if (!m_onlyOnceFlag)
            {
                newVector = new Vector3(0, 0, 0);
                this.transform.position = newVector;
                m_onlyOnceFlag = true;
            }
            float ds = 1.0f * Time.deltaTime;
            newVector.x += ds * Mathf.Sin(Rot + Mathf.PI / 2.0f);
            newVector.y += ds * Mathf.Cos(Rot + Mathf.PI / 2.0f);
            this.transform.position = newVector;
            if (Mathf.Abs(newVector.x) > (Define.SCREEN_WIDTH / 200.0f + 2.0f) || Mathf.Abs(newVector.y) > (Define.SCREEN_HEIGHT / 200.0f + 2.0f))
            {
                FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
            }
        }
    }

    /// <summary>
    /// Rightward at Speed, removed 1 unit past the right edge.
    /// </summary>
    private void UpdateNoname1()
    {
        float ds = Speed * Time.deltaTime;
        newVector = this.gameObject.transform.position;
        newVector.x += ds;
        this.transform.position = newVector;
        if (newVector.x > (Define.SCREEN_WIDTH / 200.0f + 1.0f))
        {
            FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
        }
    }

    /// <summary>
    /// Works on localPosition, so the motion is relative to the parent. Rot 0 moves right and π
    /// moves left at Speed, with a 3 unit margin.
    /// </summary>
    private void UpdateYaoQianShu()
    {
        newVector = this.transform.localPosition;
        if (Rot == 0)
        {
            newVector.x += Speed * Time.deltaTime;
            if (newVector.x > (Define.SCREEN_WIDTH / 200.0f + 3.0f))
            {
                FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
            }
        }
        else if (Rot == Mathf.PI)
        {
            newVector.x -= Speed * Time.deltaTime;
            if (newVector.x < -(Define.SCREEN_WIDTH / 200.0f + 3.0f))
            {
                FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
            }
        }
        this.transform.localPosition = newVector;
    }

    /// <summary>
    /// Also uses localPosition. Shrimp rows move vertically to a stop line, shifted by s; other
    /// fish cross horizontally after a 0.9 s delay.
    /// </summary>
    private void UpdateYQSRedCarpet()
    {
        totalTime += Time.deltaTime;
        float ds = Speed * Time.deltaTime;

        newVector = this.gameObject.transform.localPosition;
        if (m_FishType == FishType.YQS_Fish_Shrimp)
        {
            if (Rot == -Mathf.PI / 2.0f)
            {
                // A rising row keeps moving while at or below −2.6 + s, and also moves in the
                // 38–40 s window.
                if (newVector.y <= -2.6f + s || (totalTime > 38.0f && totalTime < 40.0f))
                {
                    newVector.y += ds;
                }
                else if (totalTime >= 40.0f)
                {
                    // After 40 s the climb rate is 3·(sin(0.04·(Index%5 + 1)) + Speed). With Speed
                    // 0.8, Index%5 = 0 gives about 2.52 units/s and Index%5 = 4 gives about 3.0.
                    newVector.y += 3.0f * (Mathf.Sin(0.040000003f * (Index % 5 + 1)) * Time.deltaTime + Speed * Time.deltaTime);
                }
                if (newVector.y > (Define.SCREEN_HEIGHT / 200.0f + 2.0f))
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                }
            }
            else if (Rot == Mathf.PI / 2.0f)
            {
                // Mirror case from above, stopping at 2.6 + s.
                if (newVector.y >= 2.6 + s || (totalTime > 38.0 && totalTime < 40.0))
                {
                    newVector.y -= ds;
                }
                else if (totalTime >= 40.0f)
                {
                    newVector.y -= 3.0f * Mathf.Sin(0.040000003f * (Index % 5 + 1) * Time.deltaTime + Speed * Time.deltaTime);
                }
                if (newVector.y < -(Define.SCREEN_HEIGHT / 200.0f + 2.0f))
                {
                    FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                }
            }
        }
        else
        {
            // Non-shrimp fish wait 0.9 s, then move right when Rot is 0 or left when it is π, at
            // Speed (1.35 here), with a 3 unit margin.
            if (totalTime > 0.9)
            {
                if (Rot == 0.0f)
                {
                    newVector.x += ds;
                    if (newVector.x > (Define.SCREEN_WIDTH / 200.0f + 3.0f))
                    {
                        FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                    }
                }
                else if (Rot == Mathf.PI)
                {
                    newVector.x -= ds;
                    if (newVector.x < -(Define.SCREEN_WIDTH / 200.0f + 3.0f))
                    {
                        FishPoolMngr.Instance().DeleteFishForFormation(Index + 999);
                    }
                }
            }
        }
        // Written back every step, even when nothing moved.
        this.transform.localPosition = newVector;
    }

    /// <summary>
    /// True inside a box of half the screen plus 2 units on each axis. A position exactly on a
    /// bound still counts as inside.
    /// </summary>
    private bool IsInWindow()
    {
        Vector3 vec = this.transform.position;
        if (vec.x > (Define.SCREEN_WIDTH / 200.0f + 2.0f) || vec.x < -(Define.SCREEN_WIDTH / 200.0f + 2.0f))
            return false;
        if (vec.y > (Define.SCREEN_HEIGHT / 200.0f + 2.0f) || vec.y < -(Define.SCREEN_HEIGHT / 200.0f + 2.0f))
            return false;
        return true;
    }
}
