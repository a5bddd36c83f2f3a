/*
 * Animates a pooled effect object that either shows a score or carries a dropped item to a target.
 * The score methods restart tweeners and set labels, while the item methods set the icon and count
 * and then move the object with iTween, sometimes after a bounce from UpAndDownFly. Each flight
 * ends in FlyToEnd or FlyToEndForOther, which iTween calls by name through oncomplete; these
 * notify GameMgr for item 8201, spawn an energy particle and despawn the object into the
 * LiLianChangEffect pool. mCurItem and m_v3FlyToEndPos carry state from the setup call to these
 * callbacks.
 */
using UnityEngine;
using System.Collections;
using FrameWork;
using System.Collections.Generic;

public class RoundOnPlayer : MonoBehaviour
{
    /// <summary>
    /// Plays the sound, restarts all tweeners and writes the score. RedLabel then gets a text
    /// chosen by FishType, or the template's FishName when no case matches.
    /// </summary>
    public void PlayRoundOnPlayerAnimation(int score, FishTemplate fTemp)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_008_GOLDEXPLORE, false);
        Utils.GetAllComponents<UITweener>(this.transform).ForEach(t => t.Replay());

        transform.Find("Label").GetComponent<UILabel>().text = score.ToString();

        //装备与宝箱还没有加入游戏中为了不报错先加上判断
        if (transform.Find("RedLabel") == null)
        {
            // Objects without a RedLabel child stop after showing the score.
            return;
        }
        string s = fTemp.FishName.ToString();
        FishType type = (FishType)fTemp.FishType;
        // These range checks depend on FishType's declared order, so every value from
        // fish_swordfish through fish_dolphin maps to the same text.
        if (type >= FishType.fish_swordfish && type <= FishType.fish_dolphin)
        {
            s = "TEXT_ROUND_FISH_01";
        }
        else if (type >= FishType.combination_Ugly && type <= FishType.combination_Turtle)
        {
            // Within the combination range, Ugly, BlueAlgae and Turtle share one text and every
            // other member gets another.
            if (type == FishType.combination_Ugly ||type == FishType.combination_BlueAlgae||type ==FishType.combination_Turtle)
            {
                s = "TEXT_ROUND_FISH_02";
            }
            else
            {
                s = "TEXT_ROUND_FISH_03";
            }

        }
        else if (type == FishType.local_Bomb)
        {
            s = "TEXT_ROUND_FISH_04";
        }
        else if (type == FishType.fullScreen_Bomb)
        {
            s = "TEXT_ROUND_FISH_05";
        }
        else if (type == FishType.Fish_Boss_Dragon)
        {
            s = "破甲";
        }
        transform.Find("RedLabel").GetComponent<UILabel>().text = s;
    }

    public void PlayCashRound(int score, FishTemplate fTemp, int inTableID)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_SCORE, false);
        Vector3 endPoint = transform.localPosition;
        // The start point lies 300 units farther from the centre on the y axis than the current
        // position, e.g. y = -200 starts at -500, and slides back in 0.2 s.
        float xDistance = transform.localPosition.y + 300 * (transform.localPosition.y / System.Math.Abs(transform.localPosition.y));
        Vector3 startPoint = new Vector3(transform.localPosition.x, xDistance, 0);
        TweenPosition tp = transform.GetComponent<TweenPosition>();
        tp.from = startPoint;
        tp.to = endPoint;
        tp.duration = 0.2f;

        TweenRotation tRotation = (TweenRotation)transform.Find("Label").GetComponent<TweenRotation>();
        // Tables 2 and 3 swing the label between 195° and 165°, which is the 15° to -15° swing of
        // the other tables turned by 180°.
        Vector3 fromAngel = new Vector3(0f, 0f, (inTableID == 2 || inTableID == 3) ? 195f : 15f);
        Vector3 toAngel = new Vector3(0f, 0f, (inTableID == 2 || inTableID == 3) ? 165f : -15f);
        tRotation.from = fromAngel;
        tRotation.to = toAngel;

        TweenAlpha ta = transform.GetComponent<TweenAlpha>();
        ta.Replay();
        Utils.GetAllComponents<UITweener>(this.transform).ForEach(t => t.Replay());

        transform.Find("Label").GetComponent<UILabel>().text = score.ToString();
    }

    public void PlayRoundFlyTo(Item item, Vector3 startPos, Vector3 endPos, int index, int totalindex, int chairId)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ItemDiaoLuo, false);
        mCurItem = item.ItemTemplateId;
        // BaseplateSp is shown only for template ids 8201 and 4014.
        Utils.SetActive(transform.Find("BaseplateSp"), mCurItem == 8201 || mCurItem == 4014);
        transform.Find("Num").GetComponent<UILabel>().text = "X" + item.Num.ToString();
        GetComponent<TweenScale>().Replay();
        Utils.SetIcon(transform.Find("Picture").GetComponent<UISprite>(), item, 74);

        if (Singleton<GameMgr>.Instance().CheckUserPlayerChairId(chairId))      // 如果是玩家自己
        {
            // Spreads items left and right of the start. The integer division of sign × (index +
            // 1) by 2 gives 0, 1, -1, 2, -2…, which is scaled by 0.36; an even totalindex shifts
            // everything by -0.18 to centre the row. For example, with totalindex 2, index 0 sits
            // at -0.18 and index 1 at 0.18.
            float fromX = (index % 2 == 0 ? -1 : 1) * (index + 1) / 2 * 0.36f - 0.18f * (totalindex % 2 == 0 ? 1 : 0);
            // The player's own items spread out over 0.5 s, and the bounce starts after index ×
            // 0.5 + 2 s. For example, index 1 bounces at 2.5 s and, after 1.8 s of bouncing, flies
            // for 1 s.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(fromX + startPos.x, startPos.y, 0), "delay", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
            // Stored for FlyToEndForOther, which places the particle there once the final move
            // ends.
            m_v3FlyToEndPos = endPos;
            var delay = index * 0.5f;
            StartCoroutine(UpAndDownFly(endPos, delay + 2, 1, "FlyToEndForOther"));
        }
        else
        {
            m_v3FlyToEndPos = endPos;
            // Other players' items skip the spread and bounce sooner, after index × 0.25 s.
            StartCoroutine(UpAndDownFly(endPos, index * 0.25f, 1, "FlyToEndForOther"));
        }
    }

    public void MidPlayRoundFlyTo(Item item, Vector3 endPos, int index, int totalindex, int chairId)
    {
        mCurItem = item.ItemTemplateId;
        Utils.SetActive(transform.Find("BaseplateSp"), mCurItem == 8201 || mCurItem == 4014);
        transform.Find("Num").GetComponent<UILabel>().text = "X" + item.Num.ToString();
        GetComponent<TweenScale>().Replay();
        Utils.SetIcon(transform.Find("Picture").GetComponent<UISprite>(), item, 128);
        // 转盘中奖
        if (Singleton<GameMgr>.Instance().CheckUserPlayerChairId(chairId))
        {
            float fromX = (index % 2 == 0 ? -1 : 1) * (index + 1) / 2 * 0.36f - 0.18f * (totalindex % 2 == 0 ? 1 : 0);
            var delayTime = index * 0.25f;
            // Spreads to a fixed world height of 5.4 after a staggered delay. The second move
            // starts 2 s later, after the 0.5 s spread has finished, and ends in FlyToEnd.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(fromX, 5.4f, 0), "delay", delayTime, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
            iTween.MoveTo(gameObject, iTween.Hash("position", endPos, "time", 1, "easetype", iTween.EaseType.easeInQuad, "delay", delayTime + 2, "oncomplete", "FlyToEnd"));
        }
        else
            iTween.MoveTo(gameObject, iTween.Hash("position", endPos, "time", 1, "easetype", iTween.EaseType.easeInQuad, "delay", index * 0.25f, "oncomplete", "FlyToEnd"));
    }

    public void PlayItemFlyDirectTo(Item item, Vector3 endPos, int index, int totalindex, int chairId)
    {
        mCurItem = item.ItemTemplateId;
        Utils.SetActive(transform.Find("BaseplateSp"), mCurItem == 8201 || mCurItem == 4014);
        transform.Find("Num").GetComponent<UILabel>().text = "X" + item.Num.ToString();
        GetComponent<TweenScale>().Replay();
        Utils.SetIcon(transform.Find("Picture").GetComponent<UISprite>(), item, 74);

        // With no spread or bounce, the item waits index × 0.25 + 2 s and then flies straight to
        // endPos.
        iTween.MoveTo(gameObject, iTween.Hash("position", endPos, "time", 1, "easetype", iTween.EaseType.easeInQuad, "delay", index * 0.25f + 2, "oncomplete", "FlyToEnd"));
    }

    public void GraderAwardFlyTo(Item item, Vector3 endPos, int index, int totalindex)
    {
        var startPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        mCurItem = item.ItemTemplateId;
        Utils.SetActive(transform.Find("BaseplateSp"), mCurItem == 8201 || mCurItem == 4014);
        transform.Find("Num").GetComponent<UILabel>().text = "X" + item.Num.ToString();
        GetComponent<TweenScale>().Replay();
        Utils.SetIcon(transform.Find("Picture").GetComponent<UISprite>(), item, 74);

        // Uses the same spread as PlayRoundFlyTo, with 0.4 spacing and a 0.2 half-step, laid out
        // around this object's current world position.
        float fromX = (index % 2 == 0 ? -1 : 1) * (index + 1) / 2 * 0.4f - 0.2f * (totalindex % 2 == 0 ? 1 : 0);
        var delayTime = index * 0.25f;
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(fromX + startPos.x, startPos.y, 0), "delay", delayTime, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));               
        iTween.MoveTo(gameObject, iTween.Hash("position", endPos, "time", 1, "easetype", iTween.EaseType.easeInQuad, "delay", delayTime + 2, "oncomplete", "FlyToEnd"));
    }

    /// <summary>
    /// Template id of the item in flight, read by FlyToEnd and FlyToEndForOther. It is reset to 0
    /// after the 8201 notification, so a repeated callback cannot notify twice.
    /// </summary>
    private int mCurItem;
    /// <summary>
    /// iTween reaches this by its name string from oncomplete, so renaming it breaks the ending of
    /// those moves. The particle appears at a fixed point under UIRoot.
    /// </summary>
    public void FlyToEnd()
    {
        if (mCurItem == 8201)             // 奖劵
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Item_Voucher, null);
            mCurItem = 0;
        }

        EffectMngr.Instance().CreatEnergystroPar(UIMgr.UIRoot, new Vector3(-590, 30f, 0f), 0.8f, true);
		PoolManager.Pools["LiLianChangEffect"].Despawn(transform);
    }

    Vector3 m_v3FlyToEndPos;
    public void FlyToEndForOther()
    {
        if (mCurItem == 8201)             // 奖劵
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Item_Voucher, null);
            mCurItem = 0;
        }

        // Unlike FlyToEnd, the particle appears at the end position stored before the flight.
        EffectMngr.Instance().CreatEnergystroPar(UIMgr.UIRoot, m_v3FlyToEndPos, 0.8f, false);
        PoolManager.Pools["LiLianChangEffect"].Despawn(transform);
    }
    // 上下浮动
    IEnumerator UpAndDownFly(Vector3 destination, float delayTime, float time, string onComplete)
    {
        // After the delay, bounces in local space using this object's TweenPosition: up 50, 33.3
        // and 16.7 units and back, each leg 0.3 s and 1.8 s in all. It then hands the final move
        // to iTween, which calls onComplete by name.
        yield return new WaitForSeconds(delayTime);
        var startPos = this.transform.localPosition;
        TweenPosition uitp = this.transform.GetComponent<TweenPosition>();
        Vector3 offset = new Vector3(0, 50, 0);        
        float offsetTime = 0.3f;
        
        uitp.duration = offsetTime;
        uitp.from = startPos;
        uitp.to = startPos + offset;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = startPos + offset;
        uitp.to = startPos;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = startPos;
        uitp.to = startPos + offset * 2 / 3;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = startPos + offset * 2 / 3;
        uitp.to = startPos;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = startPos;
        uitp.to = startPos + offset * 1 / 3;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = startPos + offset * 1 / 3;
        uitp.to = startPos;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);

        iTween.MoveTo(gameObject, iTween.Hash("position", destination, "time", time, "easetype", iTween.EaseType.easeInQuad, "oncomplete", onComplete));
    }
}
