/*
 * Shows a floating score number. It places, scales and orients the object, replays its tweens, and
 * returns it to the "CoinPool" list through EffectMngr. ScoreAnimation lifts the number and
 * releases it after one second. CashScoreAnimation lifts it, pulls it back, fades it and then
 * releases it, also turning it for seats 2 and 3.
 */
using UnityEngine;
using System.Collections;

public class ScoreObj : MonoBehaviour
{
    /// <summary>
    /// 分数跳动的显示
    /// </summary>
    public void ScoreAnimation(bool isCritical, Vector3 pos, int mScore)
    {
        // Starts half a unit above the hit point.
        pos += new Vector3(0f, 0.5f, 0f);

        // Below 500 the number is shown at 0.2 scale, from 1000 to 1499 at 0.3, and from 1500 to
        // 1999 at unit scale. Every other score falls to the last branch at 1.5.
        if (mScore < 500)
        {
            transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        }
        else if (mScore >= 1000 && mScore < 1500)
        {
            transform.localScale = new Vector3(0.3f, 0.3f, 1f);
        }
        else if (mScore >= 1500 && mScore < 2000)
        {
            transform.localScale = Vector3.one;
        }
        else
        {
            transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        }

        // Keeps the number within x ±5.6 and y −3 to 2.9 so it stays on screen.
        pos.x = Mathf.Clamp(pos.x, -5.6f, 5.6f);
        pos.y = Mathf.Clamp(pos.y, -3f, 2.9f);
        transform.position = pos;
        //转换角度后有偏差
        if (Singleton<GameMgr>.Instance().IsRotated)
        {
            //反转
            transform.Rotate(0, 0, 180);
        }

        ///位移动画开始
        GetComponent<TweenScale>().Replay();
        GetComponent<TweenPosition>().from = pos;
        // On a rotated table the object is turned 180°, so moving down in world space looks like
        // rising to the viewer.
        GetComponent<TweenPosition>().to = pos + new Vector3(0f, Singleton<GameMgr>.Instance().IsRotated ? -0.5f : 0.5f, 0f);
        GetComponent<TweenPosition>().Replay();

        GetComponent<tk2dTextMesh>().text = mScore.ToString();
        transform.Find("critical").gameObject.SetActive(isCritical);
        // Hands the object back to the pool one second after the tweens start.
        StartCoroutine(DestroyScoreDelay());
    }

    public void CashScoreAnimation(Vector3 pos,int mScore,int chairID)
    {
        transform.Find("critical").gameObject.SetActive(false);
        if (Singleton<GameMgr>.Instance().RoomId != 1100)
        {//新手场分数需要出界
            pos.x = Mathf.Clamp(pos.x, -5.6f, 5.6f);
            pos.y = Mathf.Clamp(pos.y, -3f, 2.9f);
        }
        transform.position = pos;
        int inTableID = Singleton<GameMgr>.Instance().UIPlayerList[chairID].inTableID;
        bool isRotated = Singleton<GameMgr>.Instance().IsRotated;
        //转换角度后有偏差
        if (Singleton<GameMgr>.Instance().IsRotated)
        {
            //反转
            transform.Rotate(0, 0, 180);
        }
        // Seats 2 and 3 get a further half turn and the opposite move direction. For example, on a
        // rotated table a seat-2 number is turned twice, isRotated becomes false, and it moves
        // +0.5 upward.
        if (inTableID == 2 || inTableID == 3)
        {
            transform.Rotate(0, 0, 180);
            isRotated = !isRotated;
        }
        ///位移动画开始
        GetComponent<TweenPosition>().from = pos;
        GetComponent<TweenPosition>().to = pos + new Vector3(0f, isRotated ? -0.5f : 0.5f, 0f);
        // Delay and duration are set here because the pooled object may still hold values from an
        // earlier run.
        GetComponent<TweenPosition>().delay = 0;
        GetComponent<TweenPosition>().duration = 0.5f;
        GetComponent<TweenPosition>().Replay();

        GetComponent<tk2dTextMesh>().text = mScore.ToString();

        StartCoroutine(CashScoreJump(pos));
    }

    /// <summary>
    /// Runs 0.5 s rise, then 0.3 s back to the start point, then a 0.9 s wait. It then starts a 0.3
    /// fade and releases the object 0.4 s later, about 1.8 s in all.
    /// </summary>
    IEnumerator CashScoreJump(Vector3 pos)
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<TweenPosition>().from = transform.position;
        GetComponent<TweenPosition>().to = pos;
        GetComponent<TweenPosition>().delay = 0;
        GetComponent<TweenPosition>().duration = 0.3f;
        GetComponent<TweenPosition>().Replay();
        yield return new WaitForSeconds(0.9f);
        GetComponent<Tk2dSpAlpha>().StartAlpha(0.3f);
        yield return new WaitForSeconds(0.4f);
        DestroyScore();
    }

    void DestroyScore()
    {
        // Returns the object to the effect manager's "CoinPool" instead of destroying it.
        EffectMngr.Instance().RemoveFromList("CoinPool", transform);
    }

    IEnumerator DestroyScoreDelay()
    {
        yield return new WaitForSeconds(1f);
        DestroyScore();
    }
}
