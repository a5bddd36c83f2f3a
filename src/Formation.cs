/*
 * Spawns scripted fish formations. initFormation records the formation type and an optional
 * boss-type table, resets the running id counter, and starts one layout coroutine, chosen by the
 * type, on the singleton instance. Each coroutine loops over a fixed number of fish and picks a
 * FishType and a position by index range, often with a heading in radians. It divides the
 * coordinates by 100 and hands a new Fish to CreateAFish, which takes a transform from
 * FishPoolMngr, orients it and passes the layout data to its FishForFormation component. Many
 * coroutines yield WaitForFixedUpdate at chosen indices so that creation spreads over several
 * physics steps, and all of them share m_fomationTyp, fishIndex and rotVector.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

/// <summary>
/// Single-instance MonoBehaviour that owns formation layout. Its state is per formation run, so
/// starting a new formation resets fishIndex and replaces the formation type and boss table used by
/// any coroutine still running.
/// </summary>
public class Formation : MonoBehaviour
{
    /// <summary>
    /// Filled only by Awake, by the first Formation to wake. Instance() hands it out, and
    /// initFormation starts every coroutine on it.
    /// </summary>
    static private Formation _instance;
    /// <summary>
    /// Formation type passed to every created fish. initFormation sets it, and the YaoQianShu and
    /// YQS coroutines overwrite it with a fixed value before each fish.
    /// </summary>
    FISH_FORMATION m_fomationTyp;

	public Formation()
	{

	}
    /// <summary>
    /// Returns null until some Formation has run Awake. Calling initFormation before that fails
    /// when it starts its coroutine.
    /// </summary>
    static public Formation Instance()
    {
        return _instance;
    }

    /// <summary>
    /// Running count of fish created in the current formation. It is incremented before each id is
    /// formed, so the first id is 999 + 1 = 1000.
    /// </summary>
    int fishIndex = 0;
    /// <summary>
    /// Optional table from boss fish id to FishType. CreateFormationPool looks up key 1075, and
    /// CreateFormationTwoCircles looks up 1228 and 1229. A null table or a missing key falls back
    /// to a fixed default type.
    /// </summary>
    Dictionary<int, FishType> m_fisharrayBoss;

    /// <summary>
    /// Base id for the YQS formations. Their ids are _startFishId + index, so they start at 1000
    /// like the 999 + fishIndex ids elsewhere.
    /// </summary>
    static readonly int _startFishId = 1000;

    /// <summary>
    /// Entry point. It stores the type and boss table, then starts at most one coroutine, and an
    /// enum value with no case starts nothing. The coroutines run on the singleton, not necessarily
    /// on this component. A second call made before an earlier formation finishes makes both
    /// coroutines share fishIndex and m_fomationTyp.
    /// </summary>
    public void initFormation(FISH_FORMATION formationType, Dictionary<int, FishType> fisharrayBoss = null)
	{
        m_fomationTyp = formationType;
        // Reset before the coroutine starts, so the new formation's 999 + fishIndex ids begin
        // again at 1000.
        fishIndex = 0;

        m_fisharrayBoss = fisharrayBoss;
        switch (formationType)
        {
            case FISH_FORMATION.Formation_Gun:
                Instance().StartCoroutine(CreateGun());
                break;
            case FISH_FORMATION.Formation_Sharks:
                Instance().StartCoroutine(CreateFormationSharks());
                break;
            case FISH_FORMATION.Formation_SixCircles:
                Instance().StartCoroutine(CreateFormationSixCircles());
                break;
            case FISH_FORMATION.Formation_Pool:
                Instance().StartCoroutine(CreateFormationPool());
                break;
            case FISH_FORMATION.Formation_Ray1:
                Instance().StartCoroutine(CreateFormationRay1());
                break;
            case FISH_FORMATION.Formation_RedCarpet:
                Instance().StartCoroutine(CreateFormationRedCarpet());
                break;
            case FISH_FORMATION.Formation_TwoCircles:
                Instance().StartCoroutine(CreateFormationTwoCircles());
                break;
            case FISH_FORMATION.Formation_BigFishes:
                Instance().StartCoroutine(CreateFormationBigFishes());
                break;
            case FISH_FORMATION.Formation_NineCircle:
                Instance().StartCoroutine(CreateFormationNineCircle());
                break;
            case FISH_FORMATION.Formation_Noname1:
                Instance().StartCoroutine(CreateFormationNoname1());
                break;
            case FISH_FORMATION.Formation_Roatete:
                Instance().StartCoroutine(CreateFormationRotate());
                break;
            // The left and right variants share one coroutine. The argument 0 or 1 selects the
            // starting side and heading.
            case FISH_FORMATION.Formation_YaoQianShuL:
                Instance().StartCoroutine(CreateYaoQianShu(0));
                break;
            case FISH_FORMATION.Formation_YaoQuanShuR:
                Instance().StartCoroutine(CreateYaoQianShu(1));
                break;
            case FISH_FORMATION.Formation_YQS_RedCarpet:
                Instance().StartCoroutine(YQSCreateFormationRedCarpet());
                break;
            case FISH_FORMATION.Formation_YQS_BigFishes:
                Instance().StartCoroutine(YQSCreateFormationBigFishes());
                break;
        }
    }

    /// <summary>
    /// The first component to wake keeps the singleton slot. Later Formation components leave
    /// _instance unchanged and are never used by Instance().
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// Takes a pooled transform for the fish and returns quietly when the pool yields null.
    /// Otherwise it orients the transform and forwards the position, heading and id to
    /// FishForFormation.InitNormalFish. The prefab must carry a FishForFormation component for the
    /// last call to succeed.
    /// </summary>
    void CreateAFish(FISH_FORMATION formationType, float x, float y, float rot, Fish fish, int index = -1, int iPathId = 0)
    {
        Transform tmpFish = FishPoolMngr.Instance().CreateFish(fish,null,true);
        if (tmpFish == null)
            return;
		
        // The 90-degree turn about Y comes first. Only the X Euler angle is then replaced, so the
        // Y turn stays in the final orientation.
        tmpFish.Rotate(new Vector3(0, 1, 0), 90.0f);
        rotVector = tmpFish.gameObject.transform.eulerAngles;
        // Converts the heading from radians to degrees. For example, rot = PI/2 gives 90 and rot =
        // PI gives 180.
        rotVector.x = rot / Mathf.PI * 180.0f;
        tmpFish.gameObject.transform.eulerAngles = rotVector;
        // With the default index of -1 the fish's own FishId is forwarded. CreateFormationPool and
        // CreateFormationTwoCircles pass an explicit index (0 or 114) for their boss fish instead.
        tmpFish.GetComponent<FishForFormation>().InitNormalFish(formationType, x, y, rot, (index == -1)?fish.FishId:index, fish.FishType, iPathId);
    }

    /// <summary>
    /// Builds 65 fish, all placed left of -SCREEN_WIDTH/2 with heading 0. Each index range is a
    /// straight row, a column or a short diagonal, plus a few single large fish. The yields come
    /// before fish 8, 30 and 45, so creation spans four physics steps.
    /// </summary>
    private IEnumerator CreateGun()
    {
        float x = 0;
        float y = 0;

        for (int i = 0; i < 65; i++)
        {
            // The yield comes before fish i is created, so fish 8 is the first fish of the second
            // batch, not the last of the first.
            if (i == 8 || i == 30 || i == 45)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            // The first two trailers sit 100 units beyond the left edge. i = 0 gives y = 50 and i
            // = 1 gives y = -50.
            if (i < 2)
            {
                fish.FishType = FishType.Fish_Trailer;
                x = -Define.SCREEN_WIDTH/2 - 100.0f;
                y = 50 - 100*i;
            }
            else if (i < 8)
            {
                fish.FishType = FishType.Fish_Grass;
                x = -Define.SCREEN_WIDTH/2 - 180.0f;
                y = 100 - 40*(i - 2);
            }
            else if (i < 26)
            {
                fish.FishType = FishType.Fish_Grass;
                x = -Define.SCREEN_WIDTH/2 - 180.0f - 50*(i - 7);
                y = 100;
            }
            else if (i < 30)
            {
                fish.FishType = FishType.Fish_Grass;
                x = -Define.SCREEN_WIDTH/2 - 1080.0f;
                y = 100 - 40*(i - 25);
            }
            else if (i < 33)
            {
                fish.FishType = FishType.Fish_Grass;
                x = -Define.SCREEN_WIDTH/2 - 180.0f - 50*(i - 29);
                y = -100;
            }
            else if (i < 36)
            {
                fish.FishType = FishType.Fish_Grass;
                x = -Define.SCREEN_WIDTH/2 - 330 - 20*(i - 32);
                y = -80 - 40*(i - 32);
            }
            else if (i < 45)
            {
                fish.FishType = FishType.Fish_Grass;
                x = -Define.SCREEN_WIDTH/2 - 390 - 50*(i - 35);
                y = -200;
            }
            else if (i < 48)
            {
                fish.FishType = FishType.Fish_Grass;
                x = -Define.SCREEN_WIDTH/2 - 850 - 20*(i - 44);
                y = -220 + 40*(i - 44);
            }
            else if (i < 51)
            {
                fish.FishType = FishType.Fish_Grass;
                x = -Define.SCREEN_WIDTH/2 - 1120 + 50*(i - 47);
                y = -100;                
            }
            else if (i < 52)
            {
                fish.FishType = FishType.Fish_Turtle;
                x = -Define.SCREEN_WIDTH/2 - 330;
                y = 0;
            }
            else if (i < 53)
            {
                fish.FishType = FishType.Fish_HeadGoldenShark;
                x = -Define.SCREEN_WIDTH/2 - 630;
                y = 0;
            }
            else if (i < 54)
            {
                fish.FishType = FishType.Fish_Turtle;
                x = -Define.SCREEN_WIDTH/2 - 930;
                y = 0;
            }
            else if (i < 58)
            {
                fish.FishType = FishType.Fish_Zebra;
                x = -Define.SCREEN_WIDTH/2 - 960 - 20*(i - 53);
                y = -100 - 25*(i - 53);
            }
            else if (i < 60)
            {
                fish.FishType = FishType.Fish_Lamp;
                x = -Define.SCREEN_WIDTH/2 - 400 - 400*(i - 58);
                y = 170;
            }
            else if (i < 62)
            {
                fish.FishType = FishType.coralReef_SilverShark;
                x = -Define.SCREEN_WIDTH/2 - 1050 - 130*(i - 59);
                y = 60;
            }
            else if (i < 65)
            {
                fish.FishType = FishType.Fish_Ugly;
                x = -Define.SCREEN_WIDTH/2 - 370 - 130*(i - 61);
                y = -140;
            }

            // Layout values are written in units 100 times larger than those passed to
            // CreateAFish. For example, -500 becomes -5.
            x /= 100.0f;
            y /= 100.0f;

            // Ids follow creation order, so fish i of this formation gets id 1000 + i.
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, 0.0f, fish);
        }
    }

    /// <summary>
    /// Builds 23 sharks left of the screen with heading 0. One gold shark leads, followed by paired
    /// golden and silver sharks placed symmetrically above and below y = 0. The yields come before
    /// fish 9 and 13.
    /// </summary>
    private IEnumerator CreateFormationSharks()
    {
        float x = 0;
        float y = 0;

        for (int i = 0; i < 23; i++)
        {
            if (i == 9 || i == 13)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            if (i < 1)
            {
                fish.FishType = FishType.Fish_GoldShark;
                x = -Define.SCREEN_WIDTH/2 - 200;
                y = 0;
            }
            else if (i < 9)
            {
                fish.FishType = FishType.Fish_HeadGoldenShark;
                // (i - 1) / 2 is already integer division, so i = 1 and i = 2 share a column at
                // -W/2 - 700, and i = 3 and i = 4 sit 450 further left. Odd i gets y = -70 and
                // even i gets y = 70.
                x = -Define.SCREEN_WIDTH/2 - 700 - 450*Mathf.FloorToInt((i - 1)/2);
                y = (i%2==0)?70:-70;
            }
            else if (i < 23)
            {
                fish.FishType = FishType.Fish_HeadSilverShark;
                x = -Define.SCREEN_WIDTH / 2 - 450 - 300 * Mathf.FloorToInt((i - 9)/2);
                // The silver pairs start at i = 9 (odd, y = -200) and i = 10 (even, y = 200).
                // Seven pairs are spaced 300 apart, starting at -W/2 - 450.
                y = (i%2==0)?200:-200;
            }

            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, 0.0f, fish);
        }
    }

    /// <summary>
    /// Builds 195 fish as rings. One ring of 100 shrimp with radius 300 is centred at (-W + 200,
    /// 0). Four rings of radius 90 sit at (-W + 310 or -W + 90, ±110), and a fifth is centred on
    /// the big ring. The last five fish sit at the ring centres. Every ring angle comes from c *
    /// rot_c, and heading 0 is passed to every fish.
    /// </summary>
    private IEnumerator CreateFormationSixCircles()
    {
        float rot = 0;
        float x = 0;
        float y = 0;

        float rot_c = 0;
        float x0 = 0;
        float y0 = 0;

        float r = 0;
        float c = 0;

        for (int i = 0; i < 195; i++)
        {
            if (i == 50 || i == 100 || i == 130 || i == 145 || i == 160 || i == 175)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            if (i < 100)
            {
                fish.FishType = FishType.Fish_Shrimp;
                x0 = -Define.SCREEN_WIDTH+200;
                y0 = 0;
                r = 300.0f;
                // c is the raw index here. 100 steps of 2*PI/100 make exactly one full turn,
                // starting at angle 0.
                c = i;
                rot_c = Mathf.PI * 2 / 100;
            }
            else if (i < 130)
            {
                fish.FishType = FishType.Fish_Grass;
                x0 = -Define.SCREEN_WIDTH + 310;
                y0 = 110;
                r = 90.0f;
                // Using i instead of i - 100 only shifts the starting angle. 30 consecutive steps
                // of PI/15 still cover one full turn; i = 100 gives 100*PI/15, which equals 2*PI/3
                // after whole turns are removed.
                c = i;
                rot_c = Mathf.PI / 15;
            }
            else if (i < 145)
            {
                fish.FishType = FishType.Fish_BigEars;
                x0 = -Define.SCREEN_WIDTH+90;
                y0 = 110;
                r = 90.0f;
                c = i;
                rot_c = Mathf.PI / 7.5f;
            }
            else if (i < 160)
            {
                fish.FishType = FishType.Fish_YellowSpot;
                x0 = -Define.SCREEN_WIDTH + 310;
                y0 = -110;
                r = 90.0f;
                c = i;
                rot_c = Mathf.PI / 7.5f;
            }
            else if (i < 175)
            {
                fish.FishType = FishType.Fish_Zebra;
                x0 = -Define.SCREEN_WIDTH + 90;
                y0 = -110;
                r = 90.0f;
                c = i;
                rot_c = Mathf.PI / 7.5f;
            }
            else if (i < 190)
            {
                fish.FishType = FishType.Fish_Ugly;
                x0 = -Define.SCREEN_WIDTH+200;
                y0 = 0;
                r = 90.0f;
                c = i;
                rot_c = Mathf.PI / 7.5f;
            }
            else if (i < 195)
            {
                // The four golden sharks land on the small-ring centres. i = 190 gives (-W+310,
                // -110), 191 gives (-W+90, 110), 192 gives (-W+310, 110) and 193 gives (-W+90,
                // -110). The blue algae at i = 194 sits at the big ring's centre.
                fish.FishType = (i < 194) ? FishType.Fish_HeadGoldenShark : FishType.Fish_BlueAlgae;
                x0 = (i < 194) ? ((i % 2 == 0) ? -Define.SCREEN_WIDTH + 310 : -Define.SCREEN_WIDTH + 90) : -Define.SCREEN_WIDTH+200;
                // (i - 189) / 2 is integer division. It equals 1 only for i = 191 and 192, which
                // choose y0 = 110; the others get -110.
                y0 = (i < 194) ? ((i - 189) / 2 == 1 ? 110 : -110) : 0;
                r = 0;
                c = 0;
                rot_c = 0;
            }

            // Polar placement with angle 0 at the top of the circle. For example, in the big ring
            // i = 25 gives rot = PI/2, so x = x0 + 300 and y = 0.
            rot = c * rot_c;
            x = x0 + r * Mathf.Sin(rot);
            y = y0 + r * Mathf.Cos(rot);
            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, 0.0f, fish);
        }
    }

    /// <summary>
    /// Builds 75 fish as concentric rings about the origin. x0 and y0 stay 0. A boss fish sits at
    /// the centre, ringed by 10 blue algae, 14 ugly fish, 20 big ears and 30 grass fish. Unlike
    /// most layouts, the ring angle is also passed as the fish heading.
    /// </summary>
    private IEnumerator CreateFormationPool()
    {
        float rot = 0;
        float x0 = 0;
        float y0 = 0;

        float r = 0;
        float x = 0;
        float y = 0;

        int c = 0;
        float rot_c = 0;

        for (int i = 0; i < 75; i++)
        {
            if (i == 25 || i == 45)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            if (i < 1)
            {
                // The boss type comes from the table under id 1075 when the table exists and has
                // that key; otherwise a gold shark is used.
                fish.FishType = (m_fisharrayBoss != null && m_fisharrayBoss.ContainsKey(1075)) ? m_fisharrayBoss[1075] : FishType.Fish_GoldShark;
                r = 0;
                c = 0;
                rot_c = 0;
            }
            else if (i < 11)
            {
                fish.FishType = FishType.Fish_BlueAlgae;
                r = 250.0f;
                // Each ring's count times its step is one full turn: 10 × PI/5, 14 × PI/7, 20 ×
                // PI/10 and 30 × PI/15. The c = i - 1 offsets only rotate where each ring starts.
                c = i - 1;
                rot_c = Mathf.PI / 5;
            }
            else if (i < 25)
            {
                fish.FishType = FishType.Fish_Ugly;
                r = 280.0f;
                c = i - 1;
                rot_c = Mathf.PI / 7;
            }
            else if (i < 45)
            {
                fish.FishType = FishType.Fish_BigEars;
                r = 300.0f;
                c = i - 1;
                rot_c = Mathf.PI / 10;
            }
            else if (i < 75)
            {
                fish.FishType = FishType.Fish_Grass;
                r = 220.0f;
                c = i - 1;
                rot_c = Mathf.PI / 15;
            }

            // For the boss r = 0, so it lands at the origin whatever its angle. For fish 1, c = 0
            // and rot = 0 give (0, 2.5) after scaling.
            rot = c * rot_c;
            x = x0 + r * Mathf.Sin(rot);
            y = y0 + r * Mathf.Cos(rot);
            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            // The boss gets the fixed id 1075 and index 0. fishIndex is still incremented for it,
            // so the next fish gets 999 + 2 = 1001.
            if (i < 1)
            {
                fish.FishId = 1075;
                CreateAFish(m_fomationTyp, x, y, rot, fish, 0);//后台BOSS鱼
            }
            else
            {
                fish.FishId = 999 + fishIndex;
                CreateAFish(m_fomationTyp, x, y, rot, fish);
            }
        }
    }

    /// <summary>
    /// Builds 390 fish that all start at (SCREEN_WIDTH, 0) and differ only in heading, so the fish
    /// fan out from one point. One shark has heading 0, three big ears are spaced 120 degrees
    /// apart, and three bands of fish are grouped six per base angle with a small random spread.
    /// The formation yields twelve times.
    /// </summary>
    private IEnumerator CreateFormationRay1()
    {
        float x = 0;
        float y = 0;
        float rot = 0;

        // A fixed seed gives the same random sequence on every run, so the fan has the same shape
        // each time.
        System.Random ra = new System.Random(8);

        for (int i = 0; i < 390; i++)
        {
            if (i == 34 || i == 64 || i == 94 || i == 103 || i == 143 || i == 183 || i == 213 || i == 240 || i == 270 || i == 300 || i == 330 || i == 360)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            if (i < 1)
            {
                fish.FishType = FishType.coralReef_GoldenShark;
                rot = 0;
            }
            else if (i < 4)
            {
                fish.FishType = FishType.Fish_BigEars;
                rot = (i - 1) * 2 * Mathf.PI / 3;
            }
            else if (i < 94)
            {
                // Fish are grouped six per base angle. i = 4 gives CeilToInt(0) = 0 and t = -PI/4.
                // i = 5 through 10 give CeilToInt(1/6 .. 6/6) = 1 and t = 0. Each fish then adds a
                // random amount in [0, PI/7).
                float t = Mathf.PI / 4 * (Mathf.CeilToInt((i - 4) / 6f) - 1);
                rot = (float)ra.NextDouble() * Mathf.PI / 7 + t;
                fish.FishType = FishType.Fish_Zebra;
            }
            else if (i < 213)
            {
                // The same grouping, shifted by 15 degrees (PI*15/180) so this band interleaves
                // with the zebra band. The next band shifts by PI/3.
                float t = Mathf.PI / 4 * (Mathf.CeilToInt((i - 94) / 6f) - 1) + Mathf.PI * 15 / 180;
                rot = (float)ra.NextDouble() * Mathf.PI / 7 + t;
                fish.FishType = FishType.Fish_Grass;
            }
            else if (i < 390)
            {
                float t = Mathf.PI / 4 * (Mathf.CeilToInt((i - 213) / 6f) - 1) + Mathf.PI / 3;
                rot = (float)ra.NextDouble() * Mathf.PI / 7 + t;
                fish.FishType = FishType.Fish_Shrimp;
            }

            // The position does not depend on i. Every fish in this formation is created at the
            // same point.
            x = Define.SCREEN_WIDTH;
            y = 0;
            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, rot, fish);
        }
    }

    /// <summary>
    /// Lays 200 shrimp along the bottom and top screen edges facing inward. After one fixed-update
    /// pause it adds two files of 11 larger fish, one entering from each side.
    /// </summary>
    private IEnumerator CreateFormationRedCarpet()
    {
        float ds = 315;

        float rot = 0;
        float x = 0;
        float y = 0;

        for (int i = 0; i < 200; i++)
        {
            if (i == 33 || i == 67 || i == 100 || i == 133 || i == 167 || i == 200)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();
            fish.FishType = FishType.Fish_Shrimp;

            if (i < 100)
            {
                // Fish step across the screen in 100 steps of W/100. For example, i = 50 gives x =
                // 0 on the bottom edge, and i = 150 gives x = 0 on the top edge.
                x = -Define.SCREEN_WIDTH / 2 + i * Define.SCREEN_WIDTH / 100;
                y = -Define.SCREEN_HEIGHT / 2;
                // Bottom-edge fish get -PI/2 and top-edge fish get PI/2, so the two edges have
                // opposite headings.
                rot = -Mathf.PI / 2;
            }
            else
            {
                x = -Define.SCREEN_WIDTH / 2 + (i - 100) * Define.SCREEN_WIDTH / 100;
                y = Define.SCREEN_HEIGHT / 2;
                rot = Mathf.PI / 2;
            }

            // Raising every even-index fish by 10 turns each edge into a shallow zigzag instead of
            // a straight line.
            if (i % 2 == 0)
            {
                y += 10;
            }

            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, rot, fish);
        }
        // Separates the shrimp edges from the big-fish files by one physics step. The 22 fish
        // after it are created without further yields.
        yield return new WaitForFixedUpdate();
        for (int i = 0; i < 22; i++)
        {
            Fish fish = new Fish();

            if (i < 11)
            {
                if (i < 3)
                {
                    fish.FishType = FishType.Fish_Bat;
                }
                else if (i < 6)
                {
                    fish.FishType = FishType.Fish_HeadSilverShark;
                }
                else if (i < 9)
                {
                    fish.FishType = FishType.Fish_HeadGoldenShark;

                }
                else if (i < 11)
                {
                    fish.FishType = FishType.Fish_HeadGoldenShark;

                }
                // The left file is spaced 315 (ds) apart. i = 0 sits at -W/2 - 200 and i = 10 at
                // -W/2 - 3350, all at y = 90 with heading 0.
                x = -Define.SCREEN_WIDTH / 2 - ds * i - 200;
                y = 90;
                rot = 0;
            }
            else
            {
                if (i < 14)
                {
                    fish.FishType = FishType.Fish_Bat;
                }
                else if (i < 17)
                {
                    fish.FishType = FishType.Fish_HeadSilverShark;
                }
                else if (i < 20)
                {
                    fish.FishType = FishType.Fish_HeadGoldenShark;

                }
                else if (i < 21)
                {
                    fish.FishType = FishType.Fish_HeadGoldenShark;

                }
                else if (i < 22)
                {
                    fish.FishType = FishType.Sea_Dragon;
                }
                // The right file mirrors the left: x = W/2 + 200 + 315 * (i - 11), y = -90 and
                // heading PI. The Sea_Dragon at i = 21 comes last.
                x = Define.SCREEN_WIDTH / 2 + ds * (i - 11) + 200;
                y = -90;
                rot = Mathf.PI;
            }

            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, rot, fish);
        }
    }

    /// <summary>
    /// Builds two mirrored ring sets of 114 fish each. The left set is centred at x0 + 50 and the
    /// right at -x0 - 50, both at y = 0, each with a boss at its centre and four rings around it.
    /// The ring angle is also passed as the heading. The yields come before fish 36, 75, 114, 151
    /// and 190.
    /// </summary>
    private IEnumerator CreateFormationTwoCircles()
    {
        float rot = 0;
        float x = 0;
        float y = 0;

        float rot_c = 0;
        // x0 = -W/4, so the two centres are symmetric about x = 0. For example, with W = 1000 they
        // would be -200 and 200.
        float x0 = -Define.SCREEN_WIDTH / 4;
        float y0 = 0;

        for (int i = 0; i < 228; i++)
        {
            if (i == 151 || i == 114 || i == 36 || i == 75 || i == 190)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            float r;
            int c;

            if (i < 114)
            {
                if (i < 1)
                {
                    // The left boss type comes from the table under key 1228 when present;
                    // otherwise a golden shark is used. r, rot and c are zero, so it sits exactly
                    // on the centre.
                    fish.FishType = (m_fisharrayBoss != null && m_fisharrayBoss.ContainsKey(1228)) ? m_fisharrayBoss[1228] : FishType.Fish_HeadGoldenShark;
                    x = x0 + 50;
                    y = -y0;
                    r = 0;
                    rot = 0;
                    c = 0;
                }
                else
                {
                    if (i < 13)
                    {
                        fish.FishType = FishType.Fish_BlueAlgae;
                        r = 190.0f;
                        c = i - 1;
                        rot_c = Mathf.PI / 6;
                    }
                    else if (i < 36)
                    {
                        fish.FishType = FishType.Fish_Ugly;
                        r = 220.0f;
                        c = i - 14;
                        rot_c = Mathf.PI / 11.5f;
                    }
                    else if (i < 75)
                    {
                        fish.FishType = FishType.Fish_BigEars;
                        r = 250.0f;
                        c = i - 36;
                        rot_c = Mathf.PI / 19.5f;
                    }
                    else
                    {
                        fish.FishType = FishType.Fish_Grass;
                        r = 265.0f;
                        c = i - 75;
                        rot_c = Mathf.PI / 19.5f;
                    }
                    // For example, in the big-ears ring i = 36 gives c = 0 and rot = 0, so the
                    // fish sits 250 above the left centre.
                    rot = c * rot_c;
                    x = x0 + 50 + r * Mathf.Sin(rot);
                    y = -y0 + r * Mathf.Cos(rot);
                }
            }
            else if (i < 115)
            {
                // The right boss uses key 1229 with the same fallback, at the mirrored centre -x0
                // - 50.
                fish.FishType = (m_fisharrayBoss != null && m_fisharrayBoss.ContainsKey(1229)) ? m_fisharrayBoss[1229] : FishType.Fish_HeadGoldenShark;
                x = -x0 - 50;
                y = -y0;
                r = 0;
                rot = 0;
                c = 0;
            }
            else
            {
                if (i < 128)
                {
                    fish.FishType = FishType.Fish_Hedgehog;
                    r = 160.0f;
                    c = i - 115;
                    rot_c = Mathf.PI / 6;
                }
                else if (i < 151)
                {
                    fish.FishType = FishType.Fish_YellowSpot;
                    r = 220.0f;
                    // The subtractions re-base c within each ring of the right set. For example, i
                    // = 128 gives c = 0, so every right-hand ring starts at the top.
                    c = i - 115 - 13;
                    rot_c = Mathf.PI / 11.5f;
                }
                else if (i < 190)
                {
                    fish.FishType = FishType.Fish_Zebra;
                    r = 250.0f;
                    c = i - 115 - 36;
                    rot_c = Mathf.PI / 19.5f;
                }
                else
                {
                    fish.FishType = FishType.Fish_Shrimp;
                    r = 265.0f;
                    c = i - 115 - 75;
                    rot_c = Mathf.PI / 19.5f;
                }
                rot = c * rot_c;
                x = -x0 - 50 + r * Mathf.Sin(rot);
                y = -y0 + r * Mathf.Cos(rot);
            }

            // Subtracts one full turn only once. This is enough here because c * rot_c in these
            // branches stays below 4*PI.
            if (rot > Mathf.PI * 2)
            {
                rot -= Mathf.PI * 2;
            }

            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            // Both bosses get fixed ids 1228 and 1229 and pass their loop index (0 or 114) as the
            // index. fishIndex still counts them, so neighbouring fish keep 999 + fishIndex ids.
            if (i == 0 || i == 114)
            {
                fish.FishId = i == 0 ? 1228 : 1229;
                CreateAFish(m_fomationTyp, x, y, rot, fish, i);
            }
            else
            {
                fish.FishId = 999 + fishIndex;
                CreateAFish(m_fomationTyp, x, y, rot, fish);
            }
        }
    }

    /// <summary>
    /// Builds 64 fish in eight straight lines of eight. Each line starts near a screen corner and
    /// extends outward along a diagonal whose angle is ±atan(H/W), or that angle plus PI on the
    /// right side. The heading passed to the fish is the line's angle. The yields come before fish
    /// 24 and 48.
    /// </summary>
    private IEnumerator CreateFormationBigFishes()
    {
        float x = 0;
        float y = 0;

        float s = 450;

        float rot = 0;

        for (int i = 0; i < 64; i++)
        {
            if (i == 24 || i == 48)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            if (i < 8)
            {
                // The diagonal's angle comes from the screen aspect, and each line reuses it with
                // sign and PI added.
                rot = (Mathf.Atan(Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH));
                fish.FishType = FishType.Fish_HeadSilverShark;
                // Fish k of a line sits 100 + k*450 units from the line's start. Because the term
                // is subtracted from x and added to y along (cos, sin), the line extends away from
                // the corner. k = 0 is 100 out and k = 1 is 550 out.
                x = -Define.SCREEN_WIDTH / 2 - 50 - (100 + i * s) * Mathf.Cos(rot);
                y = Define.SCREEN_HEIGHT / 2 + 100 + (100 + i * s) * Mathf.Sin(rot);
            }
            else if (i < 16)
            {
                rot = (Mathf.Atan(Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH));
                fish.FishType = FishType.Fish_Arrow;
                x = -Define.SCREEN_WIDTH / 2 - 50 - (100 + (i - 8) * s) * Mathf.Cos(rot);
                y = Define.SCREEN_HEIGHT / 2 - 50 + (100 + (i - 8) * s) * Mathf.Sin(rot);
            }
            else if (i < 24)
            {
                rot = -Mathf.Atan(Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH);
                fish.FishType = FishType.Fish_HeadGoldenShark;
                x = -Define.SCREEN_WIDTH / 2 - 100 - (100 + (i - 16) * s) * Mathf.Cos(rot);
                y = -Define.SCREEN_HEIGHT / 2 + 100 + (100 + (i - 16) * s) * Mathf.Sin(rot);
            }
            else if (i < 32)
            {
                rot = -Mathf.Atan(Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH);
                fish.FishType = FishType.Fish_Bat;
                x = -Define.SCREEN_WIDTH / 2 - 50 - (100 + (i - 24) * s) * Mathf.Cos(rot);
                y = -Define.SCREEN_HEIGHT / 2 - 50 + (100 + (i - 24) * s) * Mathf.Sin(rot);
            }
            else if (i < 40)
            {
                rot = (Mathf.Atan(Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH) + Mathf.PI);
                fish.FishType = FishType.Fish_HeadSilverShark;
                x = Define.SCREEN_WIDTH / 2 + 50 - (100 + (i - 32) * s) * Mathf.Cos(rot);
                y = -Define.SCREEN_HEIGHT / 2 - 100 + (100 + (i - 32) * s) * Mathf.Sin(rot);
            }
            else if (i < 48)
            {
                rot = (Mathf.Atan(Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH) + Mathf.PI);
                fish.FishType = FishType.Fish_Butterfly;
                x = Define.SCREEN_WIDTH / 2 + 80 - (100 + (i - 40) * s) * Mathf.Cos(rot);
                y = -Define.SCREEN_HEIGHT / 2 + 80 + (100 + (i - 40) * s) * Mathf.Sin(rot);
            }
            else if (i < 56)
            {
                rot = -Mathf.Atan(Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH) + Mathf.PI;
                fish.FishType = FishType.Fish_HeadGoldenShark;
                x = Define.SCREEN_WIDTH / 2 + 80 - (100 + (i - 48) * s) * Mathf.Cos(rot);
                y = Define.SCREEN_HEIGHT / 2 - 80 + (100 + (i - 48) * s) * Mathf.Sin(rot);
            }
            else
            {
                rot = (-Mathf.Atan(Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH) + Mathf.PI);
                fish.FishType = FishType.Fish_Beauty;
                x = Define.SCREEN_WIDTH / 2 - 80 - (100 + (i - 56) * s) * Mathf.Cos(rot);
                y = Define.SCREEN_HEIGHT / 2 + 80 + (100 + (i - 56) * s) * Mathf.Sin(rot);
            }

            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, rot, fish);
        }
    }

    /// <summary>
    /// Builds 160 fish that all start at (SCREEN_WIDTH, 0) with headings spread evenly around a
    /// full turn, in nine groups: 60, 30, 20, 15, 12, 10, 6, 4 and 3 fish. The yields come before
    /// fish 30, 60, 90, 110 and 125.
    /// </summary>
    private IEnumerator CreateFormationNineCircle()
    {
        float rot = 0;
        float x = 0;
        float y = 0;

        float rot_c = 0;
        float x0 = 0;
        float y0 = 0;

        int c = 0;

        for (int i = 0; i < 160; i++)
        {
            if (i == 30 || i == 60 || i == 90 || i == 110 || i == 125)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            // Each group's count times its step is one full turn. For example, 60 × PI/30, 12 ×
            // PI/6 and 3 × 2*PI/3 all equal 2*PI, so every group is an evenly spaced burst.
            if (i < 60)
            {
                fish.FishType = FishType.Fish_Shrimp;
                rot_c = Mathf.PI / 30;
                c = i;
            }
            else if (i < 90)
            {
                fish.FishType = FishType.Fish_YellowSpot;
                c = i - 60;
                rot_c = Mathf.PI / 15; ;
            }
            else if (i < 110)
            {
                fish.FishType = FishType.Fish_Ugly;
                c = i - 90;
                rot_c = Mathf.PI / 10;
            }
            else if (i < 125)
            {
                fish.FishType = FishType.Fish_Hedgehog;
                c = i - 110;
                rot_c = Mathf.PI / 7.5f;
            }
            else if (i < 137)
            {
                fish.FishType = FishType.Fish_Lamp;
                c = i - 125;
                rot_c = Mathf.PI / 6;
            }
            else if (i < 147)
            {
                fish.FishType = FishType.Fish_Turtle;
                c = i - 137;
                rot_c = Mathf.PI / 5;
            }
            else if (i < 153)
            {
                fish.FishType = FishType.Fish_Trailer;
                c = i - 147;
                rot_c = Mathf.PI / 3;
            }
            else if (i < 157)
            {
                fish.FishType = FishType.Fish_Arrow;
                c = i - 153;
                rot_c = Mathf.PI / 2;
            }
            else if (i < 160)
            {
                fish.FishType = FishType.Fish_HeadSilverShark;
                c = i - 157;
                rot_c = Mathf.PI * 2 / 3;
            }

            rot = c * rot_c;
            // x0 and y0 stay 0 here, so position never varies. Only the heading distinguishes the
            // fish.
            x = x0 + Define.SCREEN_WIDTH;
            y = y0;
            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, rot, fish);
        }
    }

    /// <summary>
    /// Builds 194 fish left of the screen. Three overlapping shrimp and yellow-spot rings of radius
    /// 250 are centred 230 apart. Two half rings of radius 220 are made of blue algae, and four
    /// bats sit in two columns. Heading 0 is passed for every fish, so the angle only places them.
    /// </summary>
    private IEnumerator CreateFormationNoname1()
    {
        float rot = 0;
        float x = 0;
        float y = 0;

        float rot_c = 0;
        float x0 = 0;
        float y0 = 0;

        float r = 0;
        float c = 0;

        for (int i = 0; i < 194; i++)
        {
            if (i == 50 || i == 100 || i == 150 || i == 170)
            {
                yield return new WaitForFixedUpdate();
            }

            Fish fish = new Fish();

            if (i < 50)
            {
                fish.FishType = FishType.Fish_Shrimp;
                x0 = -Define.SCREEN_WIDTH + 200.0f;
                r = 250.0f;
                c = i;
                rot_c = Mathf.PI / 25;
            }
            else if (i < 100)
            {
                fish.FishType = FishType.Fish_Shrimp;
                x0 = -Define.SCREEN_WIDTH + 200.0f - 460;
                r = 250.0f;
                // The extra 0.5 shifts this ring by half a step (PI/50). Its shrimp fall between
                // the angles used by the first ring.
                c = i - 50 + 0.5f;
                rot_c = Mathf.PI / 25;
            }
            else if (i < 150)
            {
                fish.FishType = FishType.Fish_YellowSpot;
                x0 = -Define.SCREEN_WIDTH + 200.0f - 230;
                r = 250.0f;
                c = i - 100;
                rot_c = Mathf.PI / 25;
            }
            else if (i < 170)
            {
                fish.FishType = FishType.Fish_BlueAlgae;
                x0 = -Define.SCREEN_WIDTH + 200.0f - 50;
                r = 220.0f;
                // 20 steps of PI/20 cover only half a turn. With c = 0..19 this group forms the
                // half ring where sin is non-negative, centred at -W + 150.
                c = i - 150;
                rot_c = Mathf.PI / 20;
            }
            else if (i < 190)
            {
                fish.FishType = FishType.Fish_BlueAlgae;
                x0 = -Define.SCREEN_WIDTH + 200.0f - 410;
                r = 220.0f;
                // c continues at 20..39, giving angles PI to 39*PI/20. This group is the other
                // half ring, drawn around a different centre, -W - 210.
                c = i - 150;
                rot_c = Mathf.PI / 20;
            }
            else if (i < 192)
            {
                fish.FishType = FishType.Fish_Bat;
                c = i - 190;
                x0 = -Define.SCREEN_WIDTH + 200.0f-135;
                // These branches are the first to change y0, which is never reset. They are the
                // last four fish, so the rings are unaffected. c = 0 gives y0 = 80 and c = 1 gives
                // -80.
                y0 = 80 - 160 * c;
                r = 0;
                rot_c = 0;
            }
            else if (i < 194)
            {
                fish.FishType = FishType.Fish_Bat;
                c = i - 192;
                x0 = -Define.SCREEN_WIDTH + 200.0f-375;
                y0 = 80 - 160 * c;
                r = 0;
                rot_c = 0;
            }
            rot = c * rot_c;
            x = x0 + r * Mathf.Sin(rot);
            y = y0 + r * Mathf.Cos(rot);
            x /= 100.0f;
            y /= 100.0f;
            fishIndex++;
            fish.FishId = 999 + fishIndex;
            CreateAFish(m_fomationTyp, x, y, 0.0f, fish);
        }
    }

    /// <summary>
    /// Hands a fish object back to the pool through FishPoolMngr.DestroyFish.
    /// </summary>
    public void ReleaseAFish(GameObject fish)
    {
        FishPoolMngr.Instance().DestroyFish(fish);
    }

    /// <summary>
    /// Scratch vector reused by every CreateAFish call to read, edit and write back Euler angles.
    /// </summary>
    Vector3 rotVector = new Vector3();


    /// <summary>
    /// Creates 60 grass fish at the origin with heading 0 in one frame, because the only yield
    /// comes after the loop. Ids come straight from i (1000..1059), and fishIndex is left
    /// unchanged.
    /// </summary>
    private IEnumerator CreateFormationRotate()
    {
        float x = 0;
        float y = 0;
        FishType fishType = FishType.Fish_Grass;
        float rot = 0;
        for (int i = 0; i < 60; i++)
        {


            Fish fish = new Fish();
            fish.FishId = 999 + i + 1;
            fish.FishType = fishType;
            CreateAFish(m_fomationTyp, x, y, rot, fish);
        }

        yield return new WaitForFixedUpdate();
    }

    //nLeft  0 初始偏左    1：初始 偏右
    private IEnumerator CreateYaoQianShu(int left)
    {
        // The coroutine places 340 shrimp in three blocks of straight and slanted strokes, then
        // six large fish in three columns. Every x is offset by StartX, so the whole picture
        // shifts with the side chosen.
        float x = 0;
        float y = 0;
        float StartX = 0;
        float rot = 0;
        int index = 0;

        // The argument is reused as a direction sign. 0 gives heading 0, StartX = -1150 and sign
        // 1. 1 gives heading PI, StartX = 720 and sign -1. Any other value keeps StartX = 0,
        // heading 0 and the argument unchanged.
        if (left == 0)
        {
            rot = 0;
            left = 1;
            StartX = -850 - 300;
        }
        else if (left == 1)
        {
            rot = Mathf.PI;
            left = -1;
            StartX = 720;
        }

        // All three stroke blocks use this one type. Only the six-fish loop at the end changes
        // fishType.
        FishType fishType = FishType.YQS_Fish_Shrimp;
        for (int i = 0; i < 149; i++)
        {
            float StartXX = StartX;
            float StartY = 100;
            if (i < 10)
            {
                // For example, with the left start StartX = -1150, i = 2 gives x = -1114 and y =
                // 80, which become (-11.14, 0.8).
                x = StartXX + i * 18;
                y = StartY - 20;
            }
            else if (i < 32)
            {
                x = StartXX + 120;
                y = StartY - 20 + 50 - (i - 10) * 12;
            }
            else if (i < 34)
            {
                x = StartXX + 120 - 30 - (i - 32) * 25;
                y = StartY - 20 + 50 - 240 - 5 + (i - 32) * 20;
            }
            else if (i < 50)
            {
                // Strokes at an angle step along (cos, sin) of a fixed degree value converted to
                // radians. Here each step moves 10 units along a 36-degree slant.
                x = StartXX + 162 - (i - 34) * 10 * Mathf.Cos(36 * Mathf.PI / 180);
                y = StartY - 20 - 30 - (i - 34) * 10 * Mathf.Sin(36 * Mathf.PI / 180);
            }
            else if (i < 57)
            {
                x = StartXX + 250 + (i - 50) * 18 * Mathf.Cos(10 * Mathf.PI / 180);
                y = StartY + 40 + (i - 50) * 10 * Mathf.Sin(10 * Mathf.PI / 180);
            }
            else if (i < 65)
            {
                x = StartXX + 250 + 54;
                y = StartY + 35 - (i - 57) * 8;
            }
            else if (i < 74)
            {
                x = StartXX + 250 - 18 + (i - 65) * 18 * Mathf.Cos(75 * Mathf.PI / 180);
                y = StartY + 40 - (i - 65) * 8 * Mathf.Sin(75 * Mathf.PI / 180);
            }
            else if (i < 82)
            {
                x = StartXX + 250 + 126 * Mathf.Cos(10 * Mathf.PI / 180) - (i - 74) * 18 * Mathf.Cos(76.363636f * Mathf.PI / 180);
                y = StartY + 40 - 5 - (i - 74) * 8 * Mathf.Sin(76.363636f * Mathf.PI / 180);
            }
            else if (i < 92)
            {
                x = StartXX + 250 - (i - 82) * 12 * Mathf.Cos(75 * Mathf.PI / 180);
                y = StartY - 50 - (i - 82) * 8 * Mathf.Sin(75 * Mathf.PI / 180);
            }
            else if (i < 98)
            {
                x = StartXX + 280 + (i - 92) * 18;
                y = StartY - 50;
            }
            else if (i < 105)
            {
                x = StartXX + 280 - 12 + (i - 98) * 18;
                y = StartY - 50 - 50;
            }
            else if (i < 125)
            {
                x = StartXX + 250 + 54;
                y = StartY - 50 - (i - 105) * 8;
            }
            else if (i < 133)
            {
                x = StartXX + 250 + (i - 125) * 18;
                y = StartY - 50 - 160;
            }
            else if (i < 141)
            {
                x = StartXX + 250 - 28;
                y = StartY - 50 - 160 + 40 - (i - 133) * 8;
            }
            else if (i < 149)
            {
                x = StartXX + 250 + 108 + 28;
                y = StartY - 50 - 160 + 40 - (i - 141) * 8;
            }
            x /= 100.0f;
            y /= 100.0f;
            index = i;
            Fish FishType0 = new Fish();
            FishType0.FishId = index + 1000;
            FishType0.FishType = fishType;
            // Set before every fish, so both the left and right variants create fish as
            // Formation_YaoQianShuL. The field keeps that value after the coroutine ends.
            m_fomationTyp = FISH_FORMATION.Formation_YaoQianShuL;
            CreateAFish(m_fomationTyp, x, y, rot, FishType0);
        }
        // The second stroke block. Its origin is -350 or +620 from StartX, depending on the
        // direction sign set above.
        for (int i = 0; i < 94; i++)
        {
            float StartXX = 0;
            if (left == 1)
                StartXX = - 350;
            else if (left == -1)
                StartXX = 620;

            StartXX += StartX;
            float StartY = 120;
            if (i < 10)
            {
                x = StartXX - i * 15 * Mathf.Cos(60 * Mathf.PI / 180);
                y = StartY - i * 15 * Mathf.Sin(60 * Mathf.PI / 180);
            }
            else if (i < 18)
            {
                x = StartXX + 90 + (i - 10) * 18;
                y = StartY - 120 * Mathf.Sin(60 * Mathf.PI / 180);
            }
            else if (i < 28)
            {
                x = StartXX + 25 + (i - 18) * 18 * Mathf.Cos(60 * Mathf.PI / 180);
                y = StartY - (i - 18) * 15 * Mathf.Sin(60 * Mathf.PI / 180);
            }
            else if (i < 33)
            {
                x = StartXX - 10 + (i - 28) * 12;
                y = StartY - 75 * Mathf.Sin(60 * Mathf.PI / 180);
            }
            else if (i < 38)
            {
                x = StartXX - 10 + (i - 33) * 12;
                y = StartY - 135 * Mathf.Sin(60 * Mathf.PI / 180);
            }
            else if (i < 41)
            {
                x = StartXX + 30 + (i - 38) * 20;
                y = StartY - 75 * Mathf.Sin(60 * Mathf.PI / 180) - 195 + 15 + (i - 38) * 15;
            }
            else if (i < 57)
            {
                x = StartXX + 20;
                y = StartY - 75 * Mathf.Sin(60 * Mathf.PI / 180) - (i - 41) * 13;

            }
            else if (i < 62)
            {
                x = StartXX + 120 + (i - 57) * 18;
                y = StartY - 60 * Mathf.Sin(60 * Mathf.PI / 180);
            }
            else if (i < 82)
            {
                x = StartXX + 125 + (i - 62) * 15 * Mathf.Cos(75 * Mathf.PI / 180);
                y = StartY + 30 * Mathf.Sin(60 * Mathf.PI / 180) - (i - 62) * 15 * Mathf.Sin(75 * Mathf.PI / 180);
            }
            else if (i < 84)
            {
                x = StartXX + 170 + (i - 82) * 18;
                y = StartY + 30 * Mathf.Sin(60 * Mathf.PI / 180) - (i - 82) * 20;
            }
            else if (i < 94)
            {
                x = StartXX + 60 + 144 - (i - 84) * 15 * Mathf.Cos(60 * Mathf.PI / 180);
                y = StartY - 150 * Mathf.Sin(60 * Mathf.PI / 180) - (i - 84) * 15 * Mathf.Sin(60 * Mathf.PI / 180);
            }

            x /= 100.0f;
            y /= 100.0f;
            // Indexes continue after the first block (149..242), so ids stay contiguous from 1149
            // to 1242.
            index = i + 149;
            m_fomationTyp = FISH_FORMATION.Formation_YaoQianShuL;
            Fish FishType0 = new Fish();
            FishType0.FishId = index + 1000;
            FishType0.FishType = fishType;
            CreateAFish(m_fomationTyp, x, y, rot, FishType0);
        }
        // The third stroke block. The initial -950 is replaced when the sign is 1 or -1: -950 for
        // sign 1 and 1020 for sign -1.
        for (int i = 0; i < 97; i++)
        {
            float StartXX = -1100 + 150;
            if (left == 1)
                StartXX = -1100 + 150;
            else if (left == -1)
                StartXX = 870 + 150;
            StartXX += StartX;
            float StartY = 70;
            if (i < 10)
            {
                x = StartXX + i * 12;
                y = StartY;
            }
            else if (i < 20)
            {
                x = StartXX + 48 - (i - 10) * 15 * Mathf.Cos(60 * Mathf.PI / 180);
                y = StartY - (i - 10) * 15 * Mathf.Sin(60 * Mathf.PI / 180);
            }
            else if (i < 40)
            {
                x = StartXX + 60;
                y = StartY + 60 - (i - 20) * 15;
            }
            else if (i < 50)
            {
                x = StartXX + 60 + (i - 40) * 15 * Mathf.Cos(60 * Mathf.PI / 180);
                y = StartY - (i - 40) * 15 * Mathf.Sin(60 * Mathf.PI / 180);
            }
            else if (i < 55)
            {
                x = StartXX + 150 + 75 - (i - 50) * 20 * Mathf.Cos(36 * Mathf.PI / 180);
                y = StartY - 30 - (i - 50) * 25 * Mathf.Sin(36 * Mathf.PI / 180);
            }
            else if (i < 60)
            {
                x = StartXX + 150 + 15 + (i - 55) * 15;
                y = StartY - 30;
            }
            else if (i < 65)
            {
                x = StartXX + 150 + (i - 60) * 20 * Mathf.Cos(36 * Mathf.PI / 180);
                y = StartY - 30 - (i - 60) * 25 * Mathf.Sin(36 * Mathf.PI / 180);
            }
            else if (i < 73)
            {
                x = StartXX + 160 + 120 + (i - 65) * 15;
                y = StartY;
            }
            else if (i < 93)
            {
                x = StartXX + 160 + 25 + 75 + 105;
                y = StartY + 60 - (i - 73) * 15;
            }
            else if (i < 95)
            {
                x = StartXX + 160 + 25 + 75 + 60 - (i - 93) * 20;
                y = StartY + 60 - 285 + (i - 93) * 15;
            }
            else if (i < 97)
            {
                x = StartXX + 160 + 75 + 45 + (i - 95) * 25;
                y = StartY + 60 - 150 + 8 - (i - 95) * 20;
            }

            x /= 100.0f;
            y /= 100.0f;

            // Indexes 243..339 give ids 1243..1339.
            index = i + 149 + 94;
            m_fomationTyp = FISH_FORMATION.Formation_YaoQianShuL;
            Fish ft = new Fish();
            ft.FishId = index + 1000;
            ft.FishType = fishType;
            CreateAFish(m_fomationTyp, x, y, rot, ft);
        }
        // Places three columns of two fish at y = 250 and y = -250: golden dragons, then silver
        // dragons, then gold sharks, with each column 500 further along the sign's direction.
        for (int i = 0; i < 6; i++)
        {
            if (i < 2)
            {
                x = 240;
                y = 250 - i * 500;
                fishType = FishType.YQS_Fish_GoldenDragon;
            }
            else if (i < 4)
            {
                // With sign 1 the silver column sits at 240 - 500 = -260 before StartX is added.
                // With sign -1 it sits at 740.
                x = 240 - 500 * left;
                y = 250 - (i - 2) * 500;
                fishType = FishType.YQS_Fish_SilverDragon;
            }
            else if (i < 6)
            {
                x = 240 - 500 * left - 500 * left;
                y = 250 - (i - 4) * 500;
                fishType = FishType.YQS_Fish_GoldShark;
            }

            x += StartX;
            x /= 100.0f;
            y /= 100.0f;
            // Indexes 340..345 give ids 1340..1345. These are the last ids in this formation.
            index = i + 149 + 94 + 97;
            m_fomationTyp = FISH_FORMATION.Formation_YaoQianShuL;
            Fish FishType0 = new Fish();
            FishType0.FishId = index + 1000;
            FishType0.FishType = fishType;
            CreateAFish(m_fomationTyp, x, y, rot, FishType0);
        }

        // The single yield comes after all 346 fish, so the whole picture is created in one frame.
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Creates 160 shrimp in two jittered rows, 80 below and 80 above, with opposite headings. Then
    /// it adds 22 larger fish in two lines entering from opposite sides. Positions are absolute and
    /// do not use Define. All fish are created in one frame and get ids _startFishId + 0..181.
    /// </summary>
    private IEnumerator YQSCreateFormationRedCarpet()
    {
        int index = 0;

        for (int i = 0; i < 160; i++)
        {
            FishType fishType = FishType.YQS_Fish_Shrimp;
            float x, y, rot;
            int c;
            if (i < 80)
            {
                if (i % 2 == 0)
                {
                    // i * 1200 / 80 is integer division. For i = 4 it gives 60, so x = -620 + 60 +
                    // 4 = -556 and y = -350 - 4*200/6 - 4 ≈ -487.33. The ±i terms and the i % 6
                    // cycle spread the row into a band.
                    x = -620 + i * 1200 / 80 + i;
                    y = -350 - (i % 6) * 200f / 6 - i;
                }
                else
                {
                    x = -620 + i * 1200 / 80 - i;
                    y = -350 - (i % 6) * 200f / 6 + i;
                }
                rot = -Mathf.PI / 2;
                c = i;
            }
            else
            {
                if (i % 2 == 0)
                {
                    x = -620 + (i - 80) * 1200 / 80 - (i - 80);
                    // The top row uses the same pattern re-based at i - 80, with the signs
                    // flipped. It mirrors the bottom row about y = 0.
                    y = 350 + ((i - 80) % 6) * 200f / 6 + (i - 80);
                }
                else
                {
                    x = -620 + (i - 80) * 1200 / 80 + (i - 80);
                    y = 350 + ((i - 80) % 6) * 200f / 6 - (i - 80);
                }
                rot = Mathf.PI / 2;
                c = i - 80;
            }

            x /= 100.0f;
            y /= 100.0f;
            index = i;
            m_fomationTyp = FISH_FORMATION.Formation_YQS_RedCarpet;
            Fish ft = new Fish();
            ft.FishId = index + _startFishId;
            ft.FishType = fishType;
            CreateAFish(m_fomationTyp, x, y, rot, ft);
        }

        for (int i = 0; i < 22; i++)
        {
            FishType fishType;
            float x, y, rot, ds;
            ds = 700;
            if (i < 11)
            {
                if (i < 3)
                {
                    fishType = FishType.YQS_Fish_Bat;
                    // The left line runs outward from -700: three bats 300 apart, then silver and
                    // gold sharks 400 apart, then the butterfly group and a silver dragon furthest
                    // out, all at y = -120 with heading 0.
                    x = -ds - i * 300;
                }
                else if (i < 6)
                {
                    fishType = FishType.YQS_Fish_SilverShark;
                    x = -ds - 900 - (i - 3) * 400;
                }
                else if (i < 9)
                {
                    fishType = FishType.YQS_Fish_GoldShark;
                    x = -ds - 900 - 1200 - (i - 6) * 400;
                }
                else if (i < 10)
                {
                    fishType = FishType.YQS_Fish_Knife_Butterfly_Group;
                    x = -ds - 900 - 1200 - 1200 - 100;
                }
                else
                {
                    fishType = FishType.YQS_Fish_SilverDragon;
                    x = -ds - 900 - 1200 - 1200 - 100 - 500;
                }

                y = -120;
                rot = 0;
            }
            else
            {
                if (i < 14)
                {
                    fishType = FishType.YQS_Fish_Bat;
                    // The right line mirrors it on the positive side at y = 120 with heading PI.
                    x = ds + (i - 11) * 300;
                }
                else if (i < 17)
                {
                    fishType = FishType.YQS_Fish_SilverShark;
                    x = ds + 900 + (i - 14) * 400;
                }
                else if (i < 20)
                {
                    fishType = FishType.YQS_Fish_GoldShark;
                    x = ds + 900 + 1200 + (i - 17) * 400;
                }
                else if (i < 21)
                {
                    fishType = FishType.YQS_Fish_Knife_Butterfly_Group;
                    x = ds + 900 + 1200 + 1200 + 100;
                }
                else
                {
                    fishType = FishType.YQS_Fish_SilverDragon;
                    x = ds + 900 + 1200 + 1200 + 100 + 500;
                }

                y = 120;
                rot = Mathf.PI;
            }

            x /= 100.0f;
            y /= 100.0f;
            // Indexes continue from 160, so the big fish get ids 1160..1181 after the shrimp.
            index = 160 + i;
            m_fomationTyp = FISH_FORMATION.Formation_YQS_RedCarpet;
            Fish ft = new Fish();
            ft.FishId = index + _startFishId;
            ft.FishType = fishType;
            CreateAFish(m_fomationTyp, x, y, rot, ft);
        }

        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Creates 64 fish in eight diagonal lines of eight from fixed start points, with XX and YY as
    /// shared offsets. The four left lines and four right lines use the same slope with mirrored
    /// signs. All fish are created in one frame, and ids run from 1000 to 1063.
    /// </summary>
    private IEnumerator YQSCreateFormationBigFishes()
    {
        float XX = 650;
        float YY = 350;
        float x0 = -200;
        float x = 0;
        float y = 0;

        float rot = 0;

        for (int i = 0; i < 64; i++)
        {
            FishType fishType;

            if (i < 8)
            {
                fishType = FishType.YQS_Fish_SilverDragon;
                // The step is integer arithmetic. For i = 1, 600*1366/1567 is 523 and 600*768/1567
                // is 294, so each fish moves about 523 left and 294 up from the previous one.
                x = x0 - XX - i * 600 * 1366 / 1567;
                y = 750 - YY + i * 600 * 768 / 1567;
                // Every line uses the same angle magnitude, Acos of one constant. Only its sign
                // and the added or subtracted PI change between lines, and they set the direction
                // each line faces.
                rot = Mathf.Acos(0.87172943f);
            }
            else if (i < 16)
            {

                fishType = FishType.YQS_Fish_Beauty;
                x = x0 - XX + 150 - (i - 8) * 600 * 1366 / 1567;
                y = 900 - YY + (i - 8) * 600 * 768 / 1567;
                rot = Mathf.Acos(0.87172943f);
            }
            else if (i < 24)
            {
                fishType = FishType.YQS_Fish_Knife_Butterfly_Group;
                x = x0 - XX - (i - 16) * 600 * 1366 / 1567;
                y = -412.44f - (i - 16) * 600 * 768 / 1567;
                rot = -Mathf.Acos(0.87172943f);
            }
            else if (i < 32)
            {

                fishType = FishType.YQS_Fish_Butterfly;
                x = x0 - XX + 160 - (i - 24) * 600 * 1366 / 1567;
                y = -650 - (i - 24) * 600 * 768 / 1567;
                rot = -Mathf.Acos(0.87172943f);
            }
            else if (i < 40)
            {

                fishType = FishType.YQS_Fish_Arrow;
                x = 1466 - XX + (i - 32) * 600 * 1366 / 1567;
                y = -550 - (i - 32) * 600 * 768 / 1567;
                rot = -Mathf.PI + Mathf.Acos(0.87172943f);
            }
            else if (i < 48)
            {
                fishType = FishType.YQS_Fish_GoldShark;
                x = 1566 - XX + (i - 40) * 600 * 1366 / 1567;
                y = -400 - (i - 40) * 600 * 768 / 1567;
                rot = -Mathf.PI + Mathf.Acos(0.87172943f);
            }
            else if (i < 56)
            {

                fishType = FishType.YQS_Fish_SilverShark;
                x = 1616 - XX + (i - 48) * 600 * 1366 / 1567;
                y = 800 - YY + (i - 48) * 600 * 768 / 1567;
                rot = Mathf.PI - Mathf.Acos(0.87172943f);


            }
            else
            {

                fishType = FishType.YQS_Fish_Bat;
                x = 1466 - XX + (i - 56) * 600 * 1366 / 1567;
                y = 950 - YY + (i - 56) * 600 * 768 / 1567;
                rot = Mathf.PI - Mathf.Acos(0.87172943f);
            }


            x /= 100.0f;
            y /= 100.0f;
            m_fomationTyp = FISH_FORMATION.Formation_YQS_BigFishes;
            Fish ft = new Fish();
            // Ids come straight from the loop index, so fish i gets 1000 + i, and fishIndex is not
            // used.
            ft.FishId = i + _startFishId;
            ft.FishType = fishType;
            CreateAFish(m_fomationTyp, x, y, rot, ft);
        }
        yield return new WaitForFixedUpdate();
    }
}
