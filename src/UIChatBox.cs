/*
 * Shows a timed speech bubble beside a player's seat. The bubble is a text label, or an animated
 * sprite with a matching sound when the message starts with a slash and names a known emoji.
 * InitView sets the content, arrows and position, then schedules OnClose after 5 s. Calling it
 * again while visible cancels and restarts that timer, and OnDisable drops any pending close.
 */
using FrameWork;
using System;
using UnityEngine;

public class UIChatBox : MonoBehaviour
{
    [NguiBufField(0)]
    private Transform m_tfBaseplate;
    [NguiBufField(1)]
    private UILabel m_tfMessage;
    [NguiBufField(2)]
    private UISprite m_tfEmoji;
    [NguiBufField(3)]
    private UISprite m_tfArrowTop;
    [NguiBufField(4)]
    private UISprite m_tfArrowBottom;
    [NguiBufField(5)]
    private Transform m_tfEmojiBaseplate;
    [NguiBufField(6)]
    private UISprite m_tfAniEmoji;
    private const int ANI_MIN_LENGTH = 5;
    /// <summary>
    /// True while a close is scheduled, so a new message can cancel it first.
    /// </summary>
    private bool _isPlay;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        this.m_tfAniEmoji.GetComponent<UISpriteAnimation>().framesPerSecond = 15;
    }

    private void OnClose()
    {
        this._isPlay = false;
        base.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        base.CancelInvoke("OnClose");
    }

    /// <summary>
    /// Expects a non-empty message, since the first character is read directly.
    /// </summary>
    public void InitView(int chairId, string message)
    {
        int num;
        this.m_tfMessage.text = message;
        bool state = false;
        Utils.SetActive(this.m_tfAniEmoji, state);
        if (message.Substring(0, 1).Equals("/"))
        {
            num = 0;
            string str = message.Substring(1, message.Length - 1);
            // num takes the ID of each template checked, so after the loop it holds the matching
            // template's ID when one is found.
            foreach (EmojiTemplate template in TemplateMgr<EmojiTemplateMgr, EmojiTemplate>.Dic.GetTotalDic)
            {
                state = template.Name.Equals(str);
                num = template.ID;
                if (state)
                {
                    break;
                }
            }
            if (state)
            {
                // A known emoji name still falls back to no animation if the atlas lacks that
                // sprite.
                if (this.m_tfAniEmoji.GetComponent<UISprite>().atlas.GetListOfSprites().Contains(str))
                {
                    string s = str.Substring(0, str.Length);
                    this.m_tfAniEmoji.GetComponent<UISpriteAnimation>().namePrefix = s;
                    this.m_tfAniEmoji.GetComponent<UISpriteAnimation>().Reset();
                }
                else
                {
                    state = false;
                }
            }
            Utils.SetActive(this.m_tfAniEmoji, state);
            if (state)
            {
                // Template IDs 0 to 3 pick a sound; any other ID plays MUSIC_NONE.
                EN_MUSIC_TYPE musictype = EN_MUSIC_TYPE.MUSIC_NONE;
                if (num == 0)
                {
                    musictype = EN_MUSIC_TYPE.MUSIC_EMOJI_LIKE;
                }
                else if (num == 1)
                {
                    musictype = EN_MUSIC_TYPE.MUSIC_EMOJI_ANGER;
                }
                else if (num == 2)
                {
                    musictype = EN_MUSIC_TYPE.MUSIC_EMOJI_SORROW;
                }
                else if (num == 3)
                {
                    musictype = EN_MUSIC_TYPE.MUSIC_EMOJI_HAPPY;
                }
                MusicMngr.Instance().PlayUISound(musictype, false);
            }
            // Any slash message hides the text label, even when no emoji matched.
            Utils.SetActive(this.m_tfMessage, false);
        }
        else
        {
            Utils.SetActive(this.m_tfMessage, true);
        }
        Utils.SetActive(this.m_tfEmojiBaseplate, state);
        // Both arrows anchor to whichever baseplate is visible.
        this.m_tfArrowTop.bottomAnchor.target = state ? this.m_tfEmojiBaseplate : this.m_tfBaseplate;
        this.m_tfArrowTop.topAnchor.target = state ? this.m_tfEmojiBaseplate : this.m_tfBaseplate;
        this.m_tfArrowTop.ResetAnchors();
        this.m_tfArrowBottom.bottomAnchor.target = state ? this.m_tfEmojiBaseplate : this.m_tfBaseplate;
        this.m_tfArrowBottom.topAnchor.target = state ? this.m_tfEmojiBaseplate : this.m_tfBaseplate;
        this.m_tfArrowBottom.ResetAnchors();
        if (this.m_tfMessage.gameObject.activeSelf)
        {
            // Chairs above 1 get the top arrow and chairs 0 and 1 get the bottom one; a rotated
            // table swaps them. Both arrows are hidden when no text is shown.
            if (!Singleton<GameMgr>.Instance().IsRotated)
            {
                Utils.SetActive(this.m_tfArrowTop, chairId > 1);
                Utils.SetActive(this.m_tfArrowBottom, chairId <= 1);
            }
            else
            {
                Utils.SetActive(this.m_tfArrowTop, chairId <= 1);
                Utils.SetActive(this.m_tfArrowBottom, chairId > 1);
            }
        }
        else
        {
            Utils.SetActive(this.m_tfArrowTop, false);
            Utils.SetActive(this.m_tfArrowBottom, false);
        }
        // The bubble is placed at the player's PosBattrey only when that player object is active;
        // otherwise the offset below is added to the current position.
        UIPlayer player = Singleton<GameMgr>.Instance().UIPlayerList[chairId];
        if ((player != null) && player.gameObject.activeInHierarchy)
        {
            base.transform.position = player.PosBattrey;
        }
        // The offset is 100 plus half the content height, upward when the bubble is below world y
        // 5 and downward otherwise. Example: a label 40 high gives 20, so the bubble moves 120
        // units; an emoji uses a fixed 64, giving 132.
        float num3 = (state ? 64 : this.m_tfMessage.height) / 2f;
        num = (base.transform.position.y < 5f) ? 1 : -1;
        base.transform.localPosition += new Vector3(0f, (100f + num3) * num, 0f);
        base.gameObject.SetActive(true);
        if (this._isPlay)
        {
            base.CancelInvoke("OnClose");
        }
        base.Invoke("OnClose", 5f);
        this._isPlay = true;
    }
}
