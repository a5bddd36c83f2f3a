/*
 * Runs a world-chat panel where sending a message spends a chat item through UseItem. The message
 * is wrapped in an NGUI color tag chosen from the VIP-level colors. Each VIP template gets a color
 * swatch: swatches above the player's level show a lock and offer a recharge prompt, and the
 * chosen one shows a select mark. When UseItem calls AfterUse, a linear iTween drains the button's
 * cooldown fill and blocks sending until it completes. Item counts refresh on enable, after use
 * and after the cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;
using FrameWork;

public class UIWorldChat : MonoBehaviour
{
    private UIPart self;
    private Transform mCancel;
    private Transform mCommit;
    private UIInput mInput;
    private UILabel mNums;
    private UILabel mBuy;
    private UseItem mUseItem;
    private UIGrid mColorPar;
    private Transform mColorSingle;
    /// <summary>
    /// Maps each swatch object to its VIP level, which is also its key in the VIP template
    /// dictionary.
    /// </summary>
    private Dictionary<GameObject,int> mColorDic = new Dictionary<GameObject, int>();
    /// <summary>
    /// Hex color text inserted into the chat tag; it is reset to the player's own VIP color on
    /// every refresh.
    /// </summary>
    private string curColor = "FFFFFF";
    /// <summary>
    /// False while the cooldown tween runs; WorldChat refuses to send during that time.
    /// </summary>
    private bool mcanUse = true;
    private UISprite mButtonFront;

    private void Awake()
	{
        self = this.GetComponent<UIPart>();
        mCancel = self.Get( (int)Type.BTN_CANCEL);
        mCommit = self.Get((int)Type.BTN_COMMIT);
        mInput = self.Get<UIInput>((int)Type.INPUT);
        mNums = self.Get<UILabel>((int)Type.NUM);
        mBuy = self.Get<UILabel>((int)Type.BUY);
        mColorSingle = self.Get((int)Type.COLOR_SINGLE);
        mColorPar = self.Get<UIGrid>((int)Type.COLOR_PAR);
        mButtonFront = self.Get<UISprite>((int)Type.CD);
        // The first id passed here is the same item id that RefreshNum counts in the bag.
        mUseItem = new UseItem(3101, 30037, AfterUse);
        Utils.OnClick(mCommit, WorldChat);
        Utils.OnClick(mCancel, OnClose);
        CreateColorIndex();
        RefreshVipLevel();
        // The fill starts empty, so no cooldown is shown until AfterUse runs.
        mButtonFront.fillAmount = 0;
	}

    void Start()
    {
        // Repositioned in Start, after Awake has parented all swatches to the grid.
        mColorPar.Reposition();
    }

    private void AfterUse()
    {
        mcanUse = false;
        // The tween time is the item's CD, so the fill falls from 1 to 0 over that many seconds,
        // and then CallOnComplete re-enables sending.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", mUseItem.itemTem.ItemCD, "easetype", iTween.EaseType.linear, "onupdate", "CallOnUpdate", "oncomplete", "CallOnComplete"));
        RefreshNum();
    }
    void CallOnUpdate(float f)
    {
        mButtonFront.fillAmount = f;
    }
    void CallOnComplete()
    {
        RefreshNum();
        mcanUse = true;
    }

    private void OnEnable()
    {
        // Registers a back-button handler that closes the panel each time the panel is enabled.
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, (o) => OnClose(null));
        RefreshNum();
        RefreshVipLevel();
    }

    /// <summary>
    /// 生成颜色索引
    /// </summary>
    private void CreateColorIndex()
    {
        // Reads Dic[i] for i from 0 to Count-1, so it relies on the keys being exactly those
        // indexes.
        for (int i = 0; i < TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.Count;i++ )
        {
            UISprite singleColor = Instantiate(mColorSingle).GetComponent<UISprite>();
            singleColor.transform.parent = mColorPar.transform;
            singleColor.transform.localScale = Vector3.one;
            Utils.SetActive(singleColor.transform.Find("Lock"), false);
            Utils.SetActive(singleColor.transform.Find("Select"), false);
            singleColor.color = stringToColor(TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[i].TalkColor);
            mColorDic.Add(singleColor.gameObject, i);
            Utils.OnClick(singleColor.transform,SecletColor);
        }
    }

    private void RefreshVipLevel()
    {
        int selfVip = Singleton<GameMgr>.Instance().Self.VIP;
        Utils.ForEach(mColorDic, (k, v) =>
            {
                // Levels above the player's VIP are locked. Only the player's own level is marked,
                // and curColor resets to that level's color, which drops any earlier choice.
                Utils.SetActive(k.transform.Find("Lock"), selfVip < v);
                Utils.SetActive(k.transform.Find("Select"), selfVip == v);
            });
        curColor = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[selfVip].TalkColor;
    }

    private string ColorToHx16(Color c)
    {
        int br = 0;
        br |= Mathf.RoundToInt(c.r * 255) << (8 * 3);
        br |= Mathf.RoundToInt(c.g * 255) << (8 * 2);
        br |= Mathf.RoundToInt(c.b * 255) << (8 * 1);
        int value_show = (0x00FFFFFF & (br >> 8));
        return NGUIMath.DecimalToHex(value_show);
    }

    /// <summary>
    /// 将高位16进制字符串转化为UnityColor颜色
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    private Color stringToColor(string s)
    {
        byte r = 0;
        byte g = 0;
        byte b = 0;
        // Reads three two-digit hex pairs as red, green and blue, so "FF8000" gives (255,128,0). A
        // pair that fails to parse leaves that channel at 0.
        byte.TryParse(s.Substring(0, 2), NumberStyles.HexNumber,null ,out r);
        byte.TryParse(s.Substring(2, 2), NumberStyles.HexNumber, null, out g);
        byte.TryParse(s.Substring(4, 2), NumberStyles.HexNumber, null, out b);
        return new Color32(r, g,b, 255);
    }

    private void SecletColor(GameObject go)
    {
        int selectLevel = mColorDic[go];
        // Choosing a locked color opens a two-button pop. Its callback opens the VIP recharge
        // view, destroys the chat UI and closes this panel.
        if (Singleton<GameMgr>.Instance().Self.VIP < selectLevel)
        {
            PopObj po;
            po = new PopObj();
            po.TextKey = string.Format(Localization.Get("TEXT_RECHARGE_VIP"), Singleton<GameMgr>.Instance().Self.VIP, selectLevel);
            po.Type= PopType.Button2PopView;
            po.CallBack = (o) => 
                {
                    Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, FrameWork.CHARGE_TYPE.Vip);
                    MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UICHAT);
                    OnClose(null);
                };
            Singleton<UIPopsMgr>.Instance().CreatePop(po);
        }
        else
        {
            curColor = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[selectLevel].TalkColor;
            Utils.ForEach(mColorDic, (k, v) => Utils.SetActive(k.transform.Find("Select"), selectLevel == v));
        }
    }

    /// <summary>
    /// 世界聊天
    /// </summary>
    private void WorldChat(GameObject go)
    {
        if (mcanUse)
        {
            if (!string.IsNullOrEmpty(mInput.value))
            {
                SimpleJson.JsonObject json = new SimpleJson.JsonObject();
                // Sensitive words are filtered first. Then color tags and newlines the user typed
                // are removed, before the text is wrapped in the chosen color.
                string msg = Singleton<SensitiveWordMgr>.Instance().Filter(mInput.value);
                msg = ClearColor(msg);
                msg = msg.Replace("\n", string.Empty);
                // Builds an NGUI color-tagged line. For example, color FFFFFF, nickname nick and
                // text hi give "[FFFFFF]nick:hi[-]".
                json["chatMsg"] = string.Format("[{0}]{1}:{2}[-]", curColor, Singleton<GameMgr>.Instance().Self.NickName, msg);
                mUseItem.StartUse(json, false, 1);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_09");
            }
            // The panel closes after a send attempt or after the empty-input warning, but stays
            // open when sending is blocked by the cooldown.
            OnClose(null);
        }
        else
        { 
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_10");
        }
    }

    private string ClearColor(string s)
    {
        List<string> colorTags = new List<string>();
        for (int i = 0; i < s.Length; i++)
        {
            // Treats any '[' with a ']' seven characters later as an eight-character tag, such as
            // "[FF0000]". i += 6 plus the loop step resumes scanning at the closing bracket.
            if (s[i] == '[' && i + 7 < s.Length && s[i + 7] == ']')
            {
                colorTags.Add(s.Substring(i, 8));
                i += 6;
            }
        }
        // Every occurrence of each found tag is removed. "[-]" closers are removed only when at
        // least one tag was found.
        colorTags.ForEach(tag => s = s.Replace(tag, string.Empty));
        if (colorTags.Count > 0)
        {
            s = s.Replace("[-]", string.Empty);
        }
        return s;
    }

    private void OnClose(GameObject go)
    {

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新道具数量
    /// </summary>
    private void RefreshNum()
    {
        // With items in the bag, the count label is shown; with none, the buy label shows the cost
        // taken from the goods template.
        int n = Singleton<Bag>.Instance().GetItemNum(3101);

        Utils.SetActive(mNums, n > 0);
        Utils.SetActive(mBuy, n <= 0);
        if (n > 0)
        {
            mNums.text = string.Format(Localization.Get("TEXT_XNUM_01",n));
        }
        else
        {
            mBuy.text = string.Format(Localization.Get("TEXT_XNUM_01", mUseItem.goodTem.CostItemNums));
        }
    }

    /// <summary>
    /// Indexes passed to UIPart.Get in Awake to fetch each child.
    /// </summary>
    enum Type
	{
		BTN_CANCEL,
		BTN_COMMIT,
		INPUT,
        NUM,
        BUY,
        COLOR_SINGLE,
        COLOR_PAR,
        CD
	}
}
