/*
 * The banner component that GloryMgr clones. Each Init overload plays the sound and the particle
 * layers under "Texture" and flies the banner from x -1100 to 1100 over 8 s. The VipTemplate
 * overload hides the player info and only clears IsPlay when done. The player overload fills face,
 * frame, name and VIP, sets IsPlay, and when done retires its queue entry and calls StartMove for
 * the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FrameWork;
using SimpleJson;

public class UIGlory : MonoBehaviour
{
	float m_time = 0.0f;
	List<ParticleLayer> effect;
	bool m_isEffectPlay = false;

    public void Init(VipTemplate vt,int depth)
    {
        MusicMngr.Instance().Play(vt.vipSoundPath, false);

        // The caller chooses the panel depth here. The player overload always uses 1.
        gameObject.GetComponent<UIPanel>().depth = depth;

        var info = transform.Find("PlayerInfo");

        Utils.SetActive(info,false);

        effect = Utils.GetAllComponents<ParticleLayer>(transform.Find("Texture"));
        effect.ForEach(e => e.Play());
        m_isEffectPlay = true;

        m_time = Time.time;

        FlyTween.Build(gameObject).
        FlyTweenSetType(FlyTweenType.LOCALPOSITON).
        SetStartPos(new Vector3(-1100f, 0f, 0f)).
        SetEndPos(new Vector3(1100f, 0f, 0f)).
        SetTotalTime(8f).
        SetOnComplete((GameObject o) => {
            DestroyObject(o);
            Singleton<GloryMgr>.Instance().IsPlay = false;
        }).SetPercentToValue(vipWait)
        .Run();
    }

    public void Init(Player m_player,string m_soundPath, UIPlayerGloryMessage msg)
    {
        MusicMngr.Instance().Play(m_soundPath, false);

        this.gameObject.GetComponent<UIPanel>().depth = 1;

        UISprite playerface = transform.Find("PlayerInfo").GetComponent<UISprite>();
        UISprite pictureFrame = playerface.transform.Find("PictureFrame").GetComponent<UISprite>();
        UILabel playerName = playerface.transform.Find("PlayerName").GetComponent<UILabel>();
        UILabel vipLevel = playerface.transform.Find("VipLevel").GetComponent<UILabel>();

        Utils.SetActive(playerface, true);
        effect = Utils.GetAllComponents<ParticleLayer>(transform.Find("Texture"));
        effect.ForEach(e => e.Play());

        m_isEffectPlay = true;

        m_time = Time.time;

        playerface.spriteName = Utils.GetFaceId(m_player.Icon);
        // The frame is shown only when the player's Title exists in the achievement templates.
        if (TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic.CheckID(m_player.Title))
        {
            pictureFrame.spriteName = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[m_player.Title].FaceIcon;
            Utils.SetActive(pictureFrame, true);
        }
        else
        {
            Utils.SetActive(pictureFrame, false);
        }
        // When CheckTextVip is false, a localized name built from the uid replaces the nickname.
        playerName.text = Utils.CheckTextVip() ? m_player.NickName : string.Format(Localization.Get("TEXT_PLAYERNICKNAME"), m_player.Uid);
        vipLevel.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_10"), m_player.VIP);
        // This is where GloryMgr becomes busy for queued banners. StartMove itself never sets the
        // flag.
        Singleton<GloryMgr>.Instance().IsPlay = true;

        // Both branches differ only in the curve: the local player's banner pauses at the centre,
        // while other players' banners move straight across.
        if (m_player.IsPlayer)
        {
            FlyTween.Build(gameObject).
                FlyTweenSetType(FlyTweenType.LOCALPOSITON).
                SetStartPos(new Vector3(-1100f, 0f, 0f)).
                SetEndPos(new Vector3(1100f, 0f, 0f)).
                SetTotalTime(8f).
                SetOnComplete((GameObject o) => {
                    DestroyObject(o);
                    msg.CurGloryAnim = null;
                    Singleton<GloryMgr>.Instance().IsPlay = false;
                    // Setting canPlay false before StartMove lets the sort move this entry behind
                    // any waiting ones.
                    msg.canPlay = false;
                    Singleton<GloryMgr>.Instance().StartMove();
                }).SetPercentToValue(vipWait)
                .Run();
        }
        else
        {
            FlyTween.Build(gameObject).
                FlyTweenSetType(FlyTweenType.LOCALPOSITON).
                SetStartPos(new Vector3(-1100f, 0f, 0f)).
                SetEndPos(new Vector3(1100f, 0f, 0f)).
                SetTotalTime(8f).
                SetOnComplete((GameObject o) => {
                    DestroyObject(o);
                    msg.CurGloryAnim = null;
                    Singleton<GloryMgr>.Instance().IsPlay = false;
                    msg.canPlay = false;
                    Singleton<GloryMgr>.Instance().StartMove();
                }).SetPercentToValue(vipNoWait)
                .Run();
        }
    }

    /// <summary>
    /// Maps tween progress to position. Over 0–0.4 the position covers 0–50% of the distance
    /// (×1.25). Over 0.4–0.6 it holds at 50%. Over 0.6–1 it uses (p−0.2)×1.25, which goes from 50%
    /// to 100%. On the 8 s, ±1100 run this means 3.2 s to reach x=0, a 1.6 s hold, then 3.2 s out.
    /// For example, p=0.2 gives −1100+2200×0.25 = −550.
    /// </summary>
    float vipWait(float start, float end, float percent)
    {
        if (percent <= 0.4f)
        {
            return start + (end - start) * percent * (1f / 0.8f);
        }
        else if (percent >= 0.4f && percent <= 0.6f)
        {
            return start + (end - start) * 0.5f;
        }
        else
        {
            return start + (end - start) * (percent - 0.2f) * 0.5f / 0.4f;
        }
    }

    /// <summary>
    /// Plain linear interpolation with no hold.
    /// </summary>
    float vipNoWait(float start, float end, float percent)
    {
        return start + (end - start) * percent;
    }
}
