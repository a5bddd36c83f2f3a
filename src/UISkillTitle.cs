/*
 * Plays the title effect after a skill is released. InitUseSkill shows the skill picture with an
 * animator clip, particles and a sound, then hides the object after 2.5 seconds. InitFlyToIcon
 * shows the same picture with a scale tween, particles and a voice line, then after a delay tweens
 * it toward a fixed local offset and hides the object. Leaving the room also hides it.
 */
using UnityEngine;

public class UISkillTitle : MonoBehaviour {
    //释放完技能后效果
    private UISprite m_sp;
    private Animator m_am;
    ParticleLayer m_pl;
    TweenScale m_ts;
    /// <summary>
    /// Local end position for the fly tween, 200 units below the centre.
    /// </summary>
    Vector3 m_vec3 = new Vector3(0, -200, 0);

    void Awake()
    {
        m_sp = transform.Find("Title").GetComponent<UISprite>();
        m_ts = transform.Find("Title").GetComponent<TweenScale>();
        m_am = transform.Find("Title").GetComponent<Animator>();
        m_pl = transform.Find("Pic").GetChild(0).GetComponent<ParticleLayer>();
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Player_Quit_Room, this, o => 
        {
            gameObject.SetActive(false);
        });
    }

    //技能释放出来的表现
    public void InitUseSkill(BulletTemplate bt)
    {
        // The scale tween is switched off so that only the animator drives the title here.
        m_ts.enabled = false;
        m_sp.enabled = true;
        m_sp.alpha = 1;
        m_sp.spriteName = bt.activePic;
        m_sp.MakePixelPerfect();
        // Position and scale are reset because an earlier fly tween may have moved the sprite.
        m_sp.transform.localPosition = Vector3.zero;
        m_sp.transform.localScale = Vector3.one;

        m_am.enabled = true;
        m_am.Play("VFX_ziti2");
        m_pl.Replay();
        
        MusicMngr.Instance().Play("Sounds/SkillSound/skillStar", false);
        StartCoroutine(Destory());
    }

    System.Collections.IEnumerator Destory()
    {
        yield return new WaitForSeconds(2.5f);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Stops a pending hide coroutine when the object is disabled early.
        StopAllCoroutines();
    }

    //技能飞到Icon身上
    public void InitFlyToIcon(BulletTemplate bt)
    {
        // The voice line is skipped for one language file; otherwise it follows the player's sex,
        // with 0 choosing soundBoy.
        if (FrameWork.Define.LAUGUAGEFILE != "Language_xj")
            MusicMngr.Instance().Play(Singleton<GameMgr>.Instance().Self.Sex == 0 ? bt.soundBoy : bt.soundGirl, false);
        m_sp.enabled = true;
        m_sp.alpha = 1;
        m_sp.spriteName = bt.activePic;
        m_sp.MakePixelPerfect();
        m_sp.transform.localPosition = Vector3.zero;
        m_sp.transform.localScale = Vector3.one;
        m_am.enabled = false;
        m_ts.Replay();
        m_pl.Replay();
        FlyTween.Build(m_sp.gameObject).FlyTweenSetType(FlyTweenType.LOCALPOSITON).SetOnStart(
            (g) =>
            {
                // Dropping alpha almost to zero makes the sprite nearly invisible once the move
                // begins.
                m_sp.alpha = 0.01f;
            }
            ).SetDelay(3).SetTotalTime(1).SetEndPos(m_vec3).SetOnComplete((g) => { gameObject.SetActive(false); }).Run();
    }
}
