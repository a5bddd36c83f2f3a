/*
 * Animates a coin sprite from a drop point to a destination and then hands it back to EffectMngr.
 * WaitFlyTo first lays coins out: up to 8 in a row that jump up through TweenPosition, or 9 or
 * more scattered in a ring around pos. After a delay, CountSeconds starts an iTween move whose
 * completion calls FlyToEnd, which may play a fish-death sound and then removes the coin.
 * CashCoinWaitFlyTo places coins in a sloped line and starts a 2 s flight at once. FlyTo is a
 * separate path that ends in BossEffectFlyToEnd.
 */
using UnityEngine;
using System.Collections;
using FrameWork;

public class FlyObj : MonoBehaviour
{
    public AnimationCurve jumpType;
    public AnimationCurve roundType;
    static float width = 0.45f;
    static float height = 0.45f;
    static float shake = 0.1f;

    /// <summary>
    /// Whether FlyToEnd may play a sound; each entry method sets it.
    /// </summary>
    bool _needMusic = false;
    /// <summary>
    /// Fish type kept for FlyToEnd; -1 means none, and any value of 0 or less plays no sound.
    /// </summary>
    int fishTp = -1;

    public void WaitFlyTo(int coinnum, Vector3 pos, int index, Vector3 dest, int tp, bool needMusic = true)
    {
        _needMusic = needMusic;

        transform.localScale = new Vector3(0.28f, 0.32f, 1f);

        // Room 1070 uses 0 degrees and the "nuclear" clip; every other room rotates 90 degrees and
        // uses "gold".
        transform.eulerAngles = new Vector3(0f, 0f, Singleton<GameMgr>.Instance().RoomId == 1070 ? 0 : 90);

        GetComponent<Renderer>().sortingOrder = 1900;

        float delayTime = 0f;

        Vector3 destination = Vector3.zero;

        TweenPosition uitp = GetComponent<TweenPosition>();

        // Row layout: coin index i sits 0.5·i to the right and jumps 1.2 up, staggered by 0.05 s
        // per coin; for example, index 3 has a 0.15 s delay and starts flying after 0.95 s.
        if (coinnum <= 8)
        {
            destination = pos + new Vector3(0.5f * index, 0, 0);
            destination.z = 0;
            uitp.from = destination;

            uitp.animationCurve = jumpType;
            uitp.to = destination + new Vector3(0, 1.2f, 0);
            uitp.delay = index * 0.05f;
            uitp.duration = 0.95f;
            delayTime = 0.8f + uitp.delay;
        }
        else if (coinnum >= 9)
        {
            //  金币数量>=9时显示环形样式
            float _radius = Mathf.Floor((coinnum / 15) + 1) * 1;
            destination = pos + Getpos(_radius, 360f * index / coinnum);
            destination.z = 0;
            uitp.from = pos;
            uitp.animationCurve = roundType;
            uitp.delay = 0f;
            uitp.to = destination;
            uitp.duration = 0.5f;
            delayTime = 1.8f;
        }
        // Resetting before playing makes a reused coin start from the new from value.
        uitp.ResetToBeginning();
        uitp.PlayForward();

        tk2dSpriteAnimator ani = GetComponent<tk2dSpriteAnimator>();
        ani.Stop();
        string str = Singleton<GameMgr>.Instance().RoomId == 1070 ? "nuclear" : "gold";
        if (coinnum >= 9)
        {
            //  金币随机显示
            ani.Play(str, Random.Range(0f, 0.35f));
        }
        else
        {
            ani.Play(str);
        }

        fishTp = tp;
        // The flight duration is random between 0.8 and 1.2 s, so the coins arrive at different
        // times.
        StartCoroutine(CountSeconds(delayTime, dest, Random.Range(0.8f, 1.2f), tp));
    }
    public void CashCoinWaitFlyTo(int coinType,Vector3 pos, int index, Vector3 dest, int tp, bool needMusic = true)
    {
        _needMusic = needMusic;

        GetComponent<Renderer>().sortingOrder = 1900;

        // Type 1 steps 0.8 right and 0.08 down per index; other types step 0.5 right and 0.07 up.
        float offsetX =coinType== 1?0.8f:0.5f   ;
        float offsetY = coinType == 1 ? -0.08f : 0.07f;
        transform.position = pos + new Vector3(offsetX * index, offsetY* index, 0);

        float delayTime = 0f;

        Vector3 destination = Vector3.zero;
        tk2dSpriteAnimator ani = GetComponent<tk2dSpriteAnimator>();
        ani.Stop();
        // Type 0 plays "silver"; any other type plays "coin5gold".
        string str = coinType == 0? "silver":"coin5gold";
        ani.Play(str);

        fishTp = tp;
        // The delay is 0, so the flight begins on the coroutine's first resume.
        StartCoroutine(CountSeconds(delayTime, dest, 2f, tp));
    }

    IEnumerator CountSeconds(float waitTime, Vector3 destination, float _time, int fisht)
    {
        yield return new WaitForSeconds(waitTime);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", destination,
                "time", _time, "easetype", iTween.EaseType.easeInSine, "oncomplete", "FlyToEnd"));
    }

    // 代替动态文字飞向指定位置，主要用于Boss死亡表现
    public void FlyTo(Vector3 destination, float time = 2f)
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", destination,
                "time", time, "easetype", iTween.EaseType.easeInSine, "oncomplete", "BossEffectFlyToEnd"));
    }

    void FlyToEnd()
    {
        if (fishTp > 0 && _needMusic)
        {
            MusicMngr.Instance().PlayAllKindsOfDieFish((FrameWork.FishType)fishTp);
        }
        fishTp = -1;
        EffectMngr.Instance().RemoveCoin(this);
    }

    void BossEffectFlyToEnd()
    {
        EffectMngr.Instance().RemoveFromList("BossEffectPools", this.gameObject.transform, 1f);
    }

    Vector3 Getpos(float x, float curRad = -1f)
    {
        // Distance from the centre is random, between 0.1 and 0.1 + x.
        double len = 0.1 + UnityEngine.Random.value * x;

        double rad = 0;
        if (curRad < 0f)
        {
            rad = (UnityEngine.Random.value) * 360f;
        }
        else
        {
            rad = curRad;
        }

        // Converts degrees to radians: PI / (180 / rad) equals rad·PI/180, so 90 gives PI/2, and 0
        // gives 180/0 = infinity, which yields 0.
        double x_r = (Mathf.PI) / (180f / rad);
        double x_x = len * Mathf.Cos((float)x_r);
        double x_y = len * Mathf.Sin((float)x_r);
        return new Vector3((float)x_x, (float)x_y, 0);

    }
}
