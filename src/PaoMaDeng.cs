/*
 * Drives three scrolling text lines: a broadcast marquee, a world-chat line that is either one
 * fixed bar or random floating danmaku, and a maintenance-time line. All three are fed by one
 * notification handler. MessageCome parses each incoming JSON payload and fills placeholder tokens
 * in a message template. It then queues broadcast text, stores a pending chat string, or queues a
 * maintenance time, all in the shared PaoMaDengInfo singleton. Each line plays one TweenPosition
 * at a time: a Start method takes the next item, a ReStart method sizes and launches the tween,
 * and the tween's finished callback, wired in Awake, calls the Start method again. Awake runs
 * before OnEnable's first StartPaoMaDeng, which needs the children and guide manager it resolves.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaoMaDeng : MonoBehaviour
{
    private Transform m_paoMaDengLabelObj;

    private Transform m_paoMaDengBg;

    private UILabel m_paoMaDengLabel;

    private UISprite m_vipIcon;

    private TweenPosition m_paoMaDengTp;

    private BoxCollider m_paoMadengBox;

    private Transform m_normalLine;

    private Transform m_vipLine;

    private Transform m_danmuSingle;

    private Transform m_worldChatLabelObj;

    private Transform m_worldChatBg;

    private UILabel m_worldChatLabel;

    private TweenPosition m_worldChatTp;

    private Transform m_MaintainBg;

    private Transform m_MaintainObj;

    private UILabel m_MaintainLabel;

    private TweenPosition m_MaintainTp;

    private Action m_clickAction;

    private Transform m_tfNuclearWarLine;

    private UISprite m_spNuclearWarVipIcon;

    private UILabel m_labNuclearWarVip;

    private Transform m_tfNormalLaba;

    private UIPanel m_paLabel;

    /// <summary>
    /// Holds the maintenance value most recently passed to ReStartMaintainTime.
    /// </summary>
    private long m_time;

    /// <summary>
    /// Assigned at the end of Awake. The click lambda and StartPaoMaDeng read it only after Awake
    /// has finished.
    /// </summary>
    private GuideMgr m_guideMgr;

    private Transform m_tfOpenBroad;

    private void Awake()
    {
        // Every broadcast, world-chat and maintenance payload enters through MessageCome via this
        // registration.
        Utils.Register(FrameWork.UIGameMsgType.UINotify_PaoMaDengMsg, this, new NotifyCallBack(this.MessageCome));
        this.m_danmuSingle = base.transform.Find("GO/Label");
        this.m_paoMaDengBg = base.transform.Find("Bg");
        this.m_paoMaDengBg.gameObject.SetActive(false);
        this.m_paoMaDengLabelObj = base.transform.Find("Bg/Label/Label");
        this.m_paoMaDengLabel = this.m_paoMaDengLabelObj.GetComponent<UILabel>();
        this.m_vipIcon = base.transform.Find("Bg/Label/Label/icon").GetComponent<UISprite>();
        this.m_paoMadengBox = this.m_paoMaDengLabelObj.GetComponent<BoxCollider>();
        this.m_paoMaDengLabel.text = string.Empty;
        // Parks the label off to the right so nothing shows before the first tween positions it.
        this.m_paoMaDengLabelObj.localPosition = new Vector3(850f, 0f, 0f);
        this.m_paoMaDengTp = this.m_paoMaDengLabelObj.GetComponent<TweenPosition>();
        // Chains the marquee: when one message finishes scrolling, StartPaoMaDeng dequeues and
        // plays the next.
        this.m_paoMaDengTp.AddOnFinished(new EventDelegate.Callback(this.StartPaoMaDeng));
        this.m_normalLine = base.transform.Find("Bg/Line/normalLine");
        this.m_vipLine = base.transform.Find("Bg/Line/VipLine");
        this.m_worldChatLabelObj = base.transform.Find("WorlChatBg/Label/Label");
        this.m_worldChatBg = base.transform.Find("WorlChatBg");
        this.m_worldChatBg.gameObject.SetActive(false);
        this.m_worldChatLabel = this.m_worldChatLabelObj.GetComponent<UILabel>();
        this.m_worldChatLabel.text = string.Empty;
        this.m_worldChatLabelObj.localPosition = new Vector3(850f, 0f, 0f);
        this.m_worldChatTp = this.m_worldChatLabelObj.GetComponent<TweenPosition>();
        // When a bar-mode chat finishes, StartWorldChat runs again. It hides the bar unless a
        // newer chat arrived meanwhile.
        this.m_worldChatTp.AddOnFinished(new EventDelegate.Callback(this.StartWorldChat));
        this.m_MaintainBg = base.transform.Find("MaintainBg");
        this.m_MaintainObj = base.transform.Find("MaintainBg/Label/Label");
        this.m_MaintainLabel = this.m_MaintainObj.GetComponent<UILabel>();
        this.m_MaintainTp = this.m_MaintainObj.GetComponent<TweenPosition>();
        // Chains maintenance messages the same way, so queued times play one after another.
        this.m_MaintainTp.AddOnFinished(new EventDelegate.Callback(this.StartMaintainTime));
        Utils.SetActive<Transform>(this.m_MaintainBg, false);
        this.m_tfNuclearWarLine = base.transform.Find("Bg/Line/NuclearWarLine");
        this.m_tfNormalLaba = base.transform.Find("Bg/Sprite");
        this.m_spNuclearWarVipIcon = base.transform.Find("Bg/Line/NuclearWarLine/VipSprite").GetComponent<UISprite>();
        this.m_labNuclearWarVip = base.transform.Find("Bg/Line/NuclearWarLine/VipLabel").GetComponent<UILabel>();
        this.m_paLabel = base.transform.Find("Bg/Label").GetComponent<UIPanel>();
        this.m_tfOpenBroad = base.transform.Find("Bg/BroadRecord");
        Utils.OnClick(this.m_MaintainObj, new UIEventListener.VoidDelegate(this.MaintainNotice), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Opens the broadcast record. If the marquee guide step is active, it also advances the
        // new-player guide.
        Utils.OnClick(this.m_tfOpenBroad, delegate(GameObject go)
        {
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_BroadRecord, true);
            if (this.m_guideMgr.m_curGuidePage == GuidePage.Paoma_32)
            {
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
                this.m_guideMgr.CheckQuery();
            }
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Seeds the looping hall messages from the JSON the network manager already holds.
        // StartPaoMaDeng falls back to these when its queue is empty.
        Singleton<PaoMaDengInfo>.Instance().loopMessage.SetLoopMessage(MonoSingleton<NetMgr>.Instance().PaoMaDengJson);
        this.m_guideMgr = Singleton<GuideMgr>.Instance();
    }

    private void OnEnable()
    {
        // Restarts the marquee whenever the object is re-enabled. The enabled-tween guard in
        // StartPaoMaDeng prevents a double start.
        this.StartPaoMaDeng();
    }

    /// <summary>
    /// Appends a marquee message and re-sorts the queue using PaoMaoDengMessage's own ordering, so
    /// the head is not necessarily the oldest. The cap check runs before the insert, so a queue at
    /// 50 still accepts one more: it holds at most 51 items. Anything beyond that is silently
    /// dropped.
    /// </summary>
    private void EnMsg(string msg, int vip, int typeId)
    {
        if (Singleton<PaoMaDengInfo>.Instance().messageGame.Count > 50)
        {
            return;
        }
        Singleton<PaoMaDengInfo>.Instance().messageGame.Insert(Singleton<PaoMaDengInfo>.Instance().messageGame.Count, new PaoMaoDengMessage(vip, msg, typeId));
        Singleton<PaoMaDengInfo>.Instance().messageGame.Sort();
    }

    /// <summary>
    /// Queues a maintenance time. Because the check runs before the enqueue, the queue holds at
    /// most 11 entries.
    /// </summary>
    private void MaintainInsert(long msg)
    {
        if (Singleton<PaoMaDengInfo>.Instance().mainTainTimer.maintainList.Count > 10)
        {
            return;
        }
        Singleton<PaoMaDengInfo>.Instance().mainTainTimer.maintainList.Enqueue(msg);
    }

    /// <summary>
    /// Dispatches on payload shape, testing keys in a fixed order. A "channel" key makes a plain
    /// operator broadcast. "type" plus "data" makes a templated event or world chat. A bare
    /// "maintainTime" makes a maintenance notice. Anything else is ignored. msg is expected to be a
    /// JsonObject, since its fields are read straight from the cast.
    /// </summary>
    private void MessageCome(object msg)
    {
        NGUIDebug.Log(new object[]
        {
            "paomadeng " + msg
        });
        Debuger.Log("PaoMadeng Msg <color=yellow>" + msg.ToString() + "</color>");
        JsonObject jsonObject = msg as JsonObject;
        string text = string.Empty;
        if (jsonObject.ContainsKey("channel"))
        {
            int num = Utils.GetInt(jsonObject, "channel", -1);
            // A channel of -1, the default when the field fails to read, means all channels. The
            // text is queued with vip and type -1, so it shows without a VIP icon.
            if (num == MonoSingleton<SDKManager>.Instance().ChannelID || num == -1)
            {
                this.EnMsg(Utils.GetString(jsonObject, "content", string.Empty), -1, -1);
            }
        }
        else if (jsonObject.ContainsKey("type") && jsonObject.ContainsKey("data"))
        {
            int num2 = Utils.TryParseInt(jsonObject["type"]);
            // Type 24 carries world chat. It returns early, so it never reaches the StartPaoMaDeng
            // call at the end.
            if (num2 == 24)
            {
                JsonArray jsonArray = Utils.GetArray(jsonObject, "data");
                // In danmaku mode every non-empty chat in the batch is launched at once, each as
                // its own floating label. In bar mode only the last entry of the array is shown.
                if (Singleton<SetMgr>.Instance().Get(Toggle.pmd))
                {
                    for (int i = 0; i < jsonArray.Count; i++)
                    {
                        JsonObject jsonObject2 = (JsonObject)jsonArray[i];
                        text = Utils.GetString(jsonObject2, "chatMsg", string.Empty);
                        if (!string.IsNullOrEmpty(text))
                        {
                            Singleton<PaoMaDengInfo>.Instance().worldChat = Utils.GetString(jsonObject2, "chatMsg", string.Empty);
                            this.StartWorldChat();
                        }
                    }
                }
                else
                {
                    JsonObject jsonObject3 = (JsonObject)jsonArray[jsonArray.Count - 1];
                    text = "[FFFF00]" + Utils.GetString(jsonObject3, "nickName", string.Empty) + "[-]:" + Utils.GetString(jsonObject3, "chatMsg", string.Empty);
                    if (!string.IsNullOrEmpty(text))
                    {
                        // Only chatMsg is stored, not the nickname-prefixed text built just above.
                        Singleton<PaoMaDengInfo>.Instance().worldChat = Utils.GetString(jsonObject3, "chatMsg", string.Empty);
                        this.StartWorldChat();
                    }
                }
                return;
            }
            JsonObject json = (JsonObject)jsonObject["data"];
            // Room-scoped events show only to a player who is in a game and whose RoomId appears
            // in roomshowList. A missing or empty list drops the message.
            if (json.ContainsKey("roomshowList"))
            {
                if (!Singleton<GameMgr>.Instance().IsPlaying)
                {
                    return;
                }
                JsonArray array = Utils.GetArray(json, "roomshowList");
                if (array != null && array.Count > 0)
                {
                    bool flag = false;
                    for (int j = 0; j <= array.Count - 1; j++)
                    {
                        int num3 = Utils.TryParseInt(array[j]);
                        if (num3 == Singleton<GameMgr>.Instance().RoomId)
                        {
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            // The numeric type selects the template. A missing template, or one with show off,
            // drops the message.
            PaoMaDengTemplate paoMaDengTemplate = TemplateMgr<PaoMaDengTemplateMgr, PaoMaDengTemplate>.Dic[num2];
            if (paoMaDengTemplate == null || !paoMaDengTemplate.show)
            {
                return;
            }
            // Login-scene templates are suppressed only when both the version switch and the
            // server switch turn broadcasts off.
            if (paoMaDengTemplate.Scene == EN_SCENE_TYPE.LOGIN && !Singleton<VersionSwitch>.Instance().ShowBroadCast && !Singleton<ServerSwitch>.Instance().ShowBroadCast)
            {
                return;
            }
            text = paoMaDengTemplate.Message;
            // The tokens are replaced one after another on the same string. A value inserted for
            // one token is itself searched by the tokens checked after it.
            if (text.Contains("[name]"))
            {
                text = text.Replace("[name]", json["nickName"].ToString());
            }
            if (text.Contains("[nickName]"))
            {
                // The real nickname is used when CheckTextVip passes or no uid is sent. Otherwise
                // the localized TEXT_PLAYERNICKNAME string is formatted with the uid.
                if (Utils.CheckTextVip() || Utils.GetString(json, "uid", string.Empty) == string.Empty)
                {
                    text = text.Replace("[nickName]", Utils.GetString(json, "nickName", string.Empty));
                }
                else
                {
                    text = text.Replace("[nickName]", Localization.Get("TEXT_PLAYERNICKNAME", new object[]
                    {
                        Utils.GetString(json, "uid", string.Empty)
                    }));
                }
            }
            string str = string.Empty;
            // The Chinese language file always uses matchName. Other languages prefer foreignName
            // and fall back to matchName when it is empty. [matchName] and [gamename] both receive
            // the localized result.
            if (FrameWork.Define.LAUGUAGEFILE == "Language_zh")
            {
                str = Utils.GetString(json, "matchName", string.Empty);
            }
            else
            {
                str = ((!string.IsNullOrEmpty(Utils.GetString(json, "foreignName", string.Empty))) ? Utils.GetString(json, "foreignName", string.Empty) : Utils.GetString(json, "matchName", string.Empty));
            }
            if (text.Contains("[matchName]"))
            {
                text = text.Replace("[matchName]", Localization.Get(str));
            }
            if (text.Contains("[gamename]"))
            {
                text = text.Replace("[gamename]", Localization.Get(str));
            }
            if (text.Contains("[extraInfo]"))
            {
                text = text.Replace("[extraInfo]", Utils.GetString(json, "extraInfo", string.Empty));
            }
            if (text.Contains("[title]"))
            {
                text = text.Replace("[title]", Localization.Get(json["achieveName"].ToString()));
            }
            if (text.Contains("[content]"))
            {
                text = text.Replace("[content]", Localization.Get(json["content"].ToString()));
            }
            if (text.Contains("[caijin]"))
            {
                // Prefers the amount won from the pool. If gainFromAwardPool is absent, it uses
                // the current pool value.
                text = text.Replace("[caijin]", Utils.GetString(json, "gainFromAwardPool", Utils.GetString(json, "currentPoolValue", string.Empty)));
            }
            if (text.Contains("[time]"))
            {
                text = text.Replace("[time]", Utils.FomatTime(Utils.GetInt(json, "remainTime", -1), false));
            }
            if (text.Contains("[cardType]"))
            {
                text = text.Replace("[cardType]", TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[Utils.GetInt(json, "cardType", 0)].Desc);
            }
            if (text.Contains("[majoraward]"))
            {
                text = text.Replace("[majoraward]", MajorDefine.GetAwardString(Utils.GetInt(json, "awardType", 38)));
            }
            if (text.Contains("[dayTime]"))
            {
                // [dayTime] and [weekTime] are both filled from the same "extra" field.
                text = text.Replace("[dayTime]", Utils.GetString(json, "extra", string.Empty));
            }
            if (text.Contains("[weekTime]"))
            {
                text = text.Replace("[weekTime]", Utils.GetString(json, "extra", string.Empty));
            }
            if (text.Contains("[award]"))
            {
                // Builds the award text from the "1001" field of the outer object, then appends "
                // NameXcount" for each award key whose item template exists. For example, one key
                // named Gold with value 3 adds " GoldX3". Unknown item ids are skipped.
                JsonObject json2 = Utils.GetJson(json, "award");
                string text2 = Utils.GetString(json, "1001", string.Empty);
                foreach (string obj in json2.Keys)
                {
                    ItemTemplate itemTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[Utils.TryParseInt(obj)];
                    if (itemTemplate != null)
                    {
                        string oldValue = text2;
                        text2 = string.Concat(new object[]
                        {
                            oldValue,
                            " ",
                            itemTemplate.Name,
                            "X",
                            json2[obj.ToString()]
                        });
                    }
                }
                text = text.Replace("[award]", text2);
            }
            if (text.Contains("[catchname]"))
            {
                string text3 = string.Empty;
                // Fish-catch types take the name from fishType and type 19 takes a boss name from
                // bossID. An id missing from its table drops the whole message. Any other type
                // replaces the token with an empty string.
                switch (num2)
                {
                    case 200:
                    case 201:
                    case 202:
                    case 203:
                    case 18:
                    {
                        int num5 = Utils.GetInt(json, "fishType", 0);
                        if (TemplateMgr<FishTemplateMgr, FishTemplate>.Dic.CheckID(num5))
                        {
                            text3 = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[num5].FishName;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    }
                    case 19:
                    {
                        int num6 = Utils.GetInt(json, "bossID", -1);
                        if (TemplateMgr<BossTemplateMgr, BossTemplate>.Dic.CheckID(num6))
                        {
                            text3 = TemplateMgr<BossTemplateMgr, BossTemplate>.Dic[num6].Name;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    }
                }
                text = text.Replace("[catchname]", text3);
            }
            if (text.Contains("[equalNuclear]"))
            {
                string newValue = Utils.GetInt(json, "convetNuclearBomb", 0).ToString();
                text = text.Replace("[equalNuclear]", newValue);
            }
            // A message whose template scene matches the current scene is queued. Major-scene
            // messages wait 10 seconds first. From another scene, only types 200–206 are still
            // queued, under the same delay rule; all other types are dropped here.
            if (Singleton<GameMgr>.Instance().CurScene == paoMaDengTemplate.Scene)
            {
                int vipLevel = Utils.GetInt(json, "vip_level", -1);
                if (paoMaDengTemplate.Scene == EN_SCENE_TYPE.MAJOR)
                {
                    base.StartCoroutine(this.AddLater(10f, text, vipLevel, num2));
                }
                else
                {
                    this.EnMsg(text, vipLevel, num2);
                }
            }
            else
            {
                switch (num2)
                {
                    case 200:
                    case 201:
                    case 202:
                    case 203:
                    case 204:
                    case 205:
                    case 206:
                    {
                        int vipLevel2 = Utils.GetInt(json, "vip_level", -1);
                        if (paoMaDengTemplate.Scene == EN_SCENE_TYPE.MAJOR)
                        {
                            base.StartCoroutine(this.AddLater(10f, text, vipLevel2, num2));
                        }
                        else
                        {
                            this.EnMsg(text, vipLevel2, num2);
                        }
                        break;
                    }
                }
            }
        }
        else if (jsonObject.ContainsKey("maintainTime"))
        {
            // A zero or missing time is ignored. Execution still falls through to StartPaoMaDeng
            // below.
            long @long = Utils.GetLong(jsonObject, "maintainTime", 0L);
            if (@long != 0L)
            {
                this.MaintainInsert(@long);
                this.StartMaintainTime();
            }
        }
        else
        {
            return;
        }
        this.StartPaoMaDeng();
    }

    /// <summary>
    /// Waits laterTime seconds before queuing the message. If the player has left the major scene
    /// by then, the message is discarded.
    /// </summary>
    private IEnumerator AddLater(float laterTime, string msg, int vipLevel, int TypeId)
    {
        yield return new WaitForSeconds(laterTime);
        if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.MAJOR)
        {
            this.EnMsg(msg, vipLevel, TypeId);
            this.StartPaoMaDeng();
        }
        yield break;
    }

    /// <summary>
    /// Shows at most one marquee message at a time. While the tween is enabled the call returns,
    /// and the tween's finish callback calls this again to pull the next item. In the hall, with
    /// both broadcast switches off, nothing is shown.
    /// </summary>
    private void StartPaoMaDeng()
    {
        if (!Singleton<VersionSwitch>.Instance().ShowBroadCast && !Singleton<ServerSwitch>.Instance().ShowBroadCast && Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.HALL)
        {
            return;
        }
        if (this.m_paoMaDengTp.enabled)
        {
            return;
        }
        string text = string.Empty;
        int vipLevel = -1;
        int num = 0;
        if (Singleton<PaoMaDengInfo>.Instance().messageGame.Count > 0)
        {
            text = Singleton<PaoMaDengInfo>.Instance().messageGame[0].MessageData;
            vipLevel = Singleton<PaoMaDengInfo>.Instance().messageGame[0].VipLevel;
            num = Singleton<PaoMaDengInfo>.Instance().messageGame[0].TypeId;
            // The head is removed as it starts playing, so a message interrupted by a pause is not
            // shown again.
            Singleton<PaoMaDengInfo>.Instance().messageGame.RemoveAt(0);
        }
        if (string.IsNullOrEmpty(text))
        {
            // With the queue empty in the hall, the looping message at curIndex is shown, but only
            // when looping is on and both switches allow broadcasts. Otherwise the bar is cleared
            // and hidden, and an active marquee guide step is advanced, since there is nothing
            // left to point at.
            if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.HALL && Singleton<PaoMaDengInfo>.Instance().loopMessage.isShow && Singleton<VersionSwitch>.Instance().ShowBroadCast && Singleton<ServerSwitch>.Instance().ShowBroadCast)
            {
                this.ReStartPMD(Singleton<PaoMaDengInfo>.Instance().loopMessage.m_message[Singleton<PaoMaDengInfo>.Instance().loopMessage.curIndex], vipLevel, num, null);
            }
            else
            {
                this.m_paoMaDengLabel.text = string.Empty;
                if (this.m_guideMgr.m_curGuidePage == GuidePage.Paoma_32)
                {
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
                    this.m_guideMgr.CheckQuery();
                }
                this.m_paoMaDengBg.gameObject.SetActive(false);
            }
        }
        else
        {
            this.ReStartPMD(text, vipLevel, num, null);
        }
    }

    private void StartWorldChat()
    {
        // Only one pending chat is held. A newer one overwrites it, and the field is cleared once
        // the chat is launched.
        if (!string.IsNullOrEmpty(Singleton<PaoMaDengInfo>.Instance().worldChat))
        {
            this.ReStartWorldChat(Singleton<PaoMaDengInfo>.Instance().worldChat);
            Singleton<PaoMaDengInfo>.Instance().worldChat = null;
        }
        else
        {
            this.m_worldChatLabel.text = string.Empty;
            this.m_worldChatBg.gameObject.SetActive(false);
        }
    }

    private void StartMaintainTime()
    {
        // Same one-at-a-time guard as the marquee: a playing maintenance tween defers the next
        // item until it finishes.
        if (this.m_MaintainTp.enabled)
        {
            return;
        }
        long num = 0L;
        if (Singleton<PaoMaDengInfo>.Instance().mainTainTimer.maintainList.Count > 0)
        {
            num = Singleton<PaoMaDengInfo>.Instance().mainTainTimer.maintainList.Dequeue();
        }
        if (num != 0L)
        {
            this.ReStartMaintainTime(num);
        }
        else
        {
            this.m_MaintainBg.gameObject.SetActive(false);
        }
    }

    private void ReStartMaintainTime(long msg)
    {
        this.m_MaintainBg.gameObject.SetActive(true);
        this.m_time = msg;
        // The label shows msg / 60 with integer division, so 600 displays as 10.
        this.m_MaintainLabel.text = string.Format(Localization.Get("TEXT_PMD_SP"), msg / 60L);
        int width = this.m_MaintainLabel.width;
        // Duration grows with label width. A 410-pixel label gives (590 + 410) / 100 = 10 seconds,
        // and it scrolls from x = 300 + 205 = 505 to -505, fully off each side.
        float num = (590f + (float)width) / 100f;
        float num2 = 300f + (float)width / 2f;
        this.m_MaintainObj.localPosition = new Vector3(Mathf.Abs(num2), 0f, 0f);
        this.m_MaintainTp.from = new Vector3(Mathf.Abs(num2), 0f, 0f);
        this.m_MaintainTp.to = new Vector3(-Mathf.Abs(num2), 0f, 0f);
        this.m_MaintainTp.duration = num;
        this.m_MaintainTp.Replay();
    }

    private void MaintainNotice(GameObject go)
    {
        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_MaintainTime, null);
    }

    /// <summary>
    /// Resets every line and icon to the plain layout first, because the previous message may have
    /// used the VIP or nuclear-war layout. The BoxCollider is enabled only when an action is
    /// passed; each call in this class passes none. Any exception hides the bar instead of leaving
    /// a half-built message.
    /// </summary>
    private void ReStartPMD(string stringMsg, int viplevel, int typeId, Action action = null)
    {
        try
        {
            Utils.SetActive<Transform>(this.m_normalLine, true);
            Utils.SetActive<Transform>(this.m_vipLine, false);
            Utils.SetActive<Transform>(this.m_tfNuclearWarLine, false);
            Utils.SetActive<Transform>(this.m_paoMaDengBg, true);
            Utils.SetActive<UISprite>(this.m_vipIcon, false);
            this.m_paoMaDengLabel.text = stringMsg;
            int width = this.m_paoMaDengLabel.width;
            // A 420-pixel label scrolls for (580 + 420) / 100 = 10 seconds, from x = 510 to -510.
            float num = (580f + (float)width) / 100f;
            float num2 = 300f + (float)width / 2f;
            this.m_paoMaDengLabelObj.localPosition = new Vector3(Mathf.Abs(num2), 0f, 0f);
            this.m_paoMaDengTp.from = new Vector3(Mathf.Abs(num2), 0f, 0f);
            this.m_paoMaDengTp.to = new Vector3(-Mathf.Abs(num2), 0f, 0f);
            Utils.SetActive<Transform>(this.m_tfNormalLaba, true);
            // Type 203 uses the nuclear-war line. The badge index is 0 for VIP 10 and up, 1 for
            // 6–9, and 2 otherwise, so VIP 7 gives "icon_vip_01". The normal speaker sprite is
            // hidden for this type.
            if (typeId == 203)
            {
                Utils.SetActive<Transform>(this.m_normalLine, false);
                Utils.SetActive<Transform>(this.m_vipLine, false);
                this.m_labNuclearWarVip.text = viplevel.ToString();
                int num3 = 2;
                if (viplevel >= 10)
                {
                    num3 = 0;
                }
                else if (viplevel >= 6)
                {
                    num3 = 1;
                }
                else
                {
                    num3 = 2;
                }
                Utils.SetActive<Transform>(this.m_tfNormalLaba, false);
                this.m_spNuclearWarVipIcon.spriteName = string.Format("icon_vip_0{0}", num3);
                Utils.SetActive<Transform>(this.m_tfNuclearWarLine, true);
            }
            else
            {
                VipTemplate vipTemplate = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[viplevel];
                // Other types show a VIP icon only for a positive level whose template names an
                // icon. The icon sits at the label's left edge, and the tween range widens by half
                // the icon width (integer division) so the icon also clears the screen. The
                // duration is not changed.
                if (vipTemplate != null && viplevel > 0 && !string.IsNullOrEmpty(vipTemplate.VipIcon))
                {
                    this.m_vipIcon.spriteName = vipTemplate.VipIcon;
                    Utils.SetActive<UISprite>(this.m_vipIcon, true);
                    this.m_vipIcon.MakePixelPerfect();
                    Utils.SetActive<Transform>(this.m_normalLine, false);
                    Utils.SetActive<Transform>(this.m_vipLine, true);
                    this.m_vipIcon.transform.localPosition = new Vector3(-Mathf.Abs((float)width / 2f), (float)(-(float)this.m_vipIcon.height / 2), 0f);
                    this.m_paoMaDengTp.from = new Vector3(Mathf.Abs(num2) + (float)(this.m_vipIcon.width / 2), 0f, 0f);
                    this.m_paoMaDengTp.to = new Vector3(-Mathf.Abs(num2) - (float)(this.m_vipIcon.width / 2), 0f, 0f);
                }
            }
            this.m_paoMaDengTp.duration = num;
            // ResetToBeginning is needed before PlayForward. A finished tween would otherwise stay
            // at its end position.
            this.m_paoMaDengTp.ResetToBeginning();
            this.m_paoMaDengTp.PlayForward();
            this.m_paoMadengBox.enabled = (action != null);
            // The first marquee shown outside a running guide queues the Paoma_32 guide step,
            // once, because the flag is cleared here.
            if (!this.m_guideMgr.IsPlay && this.m_guideMgr.IsFirstPaomadeng)
            {
                this.m_guideMgr.IsFirstPaomadeng = false;
                this.m_guideMgr.SetGuideStatus();
                this.m_guideMgr.AddQuery(GuidePage.Paoma_32);
            }
        }
        catch
        {
            this.m_paoMaDengBg.gameObject.SetActive(false);
            Debuger.Log("   @Error PaoMaDeng Restart Error");
        }
    }

    private void ReStartWorldChat(string stringMsg)
    {
        try
        {
            // Danmaku mode spawns an independent pooled label for each chat, so several can be on
            // screen together. The fixed bar is hidden in this mode.
            if (Singleton<SetMgr>.Instance().Get(Toggle.pmd))
            {
                this.m_worldChatBg.gameObject.SetActive(false);
                Transform singleDm = PoolManager.Pools["PaoMaDengPool"].Spawn(this.m_danmuSingle);
                singleDm.localScale = Vector3.one;
                singleDm.GetComponent<UILabel>().text = stringMsg;
                int width = singleDm.GetComponent<UILabel>().width;
                // Height is randomized over [-0.18, 0.42] of the screen height. At 720 pixels that
                // is -129.6 to 302.4.
                float z = (UnityEngine.Random.value - 0.3f) * (float)FrameWork.Define.SCREEN_HEIGHT * 0.6f;
                // Speed is randomized: the base time (half the screen width plus the label width)
                // / 100 is scaled by 0.5 to 1.5. A 1280-wide screen and a 220-pixel label give 8.6
                // s, so 4.3 to 12.9 s.
                float duration = ((float)FrameWork.Define.SCREEN_WIDTH / 2f + (float)width) / 100f * (UnityEngine.Random.value + 0.5f);
                float num = (float)FrameWork.Define.SCREEN_WIDTH / 2f + (float)width / 2f;
                singleDm.localPosition = new Vector3(Mathf.Abs(num), z, 0f);
                TweenPosition component = singleDm.GetComponent<TweenPosition>();
                component.from = new Vector3(Mathf.Abs(num), z, 0f);
                component.to = new Vector3(-Mathf.Abs(num), z, 0f);
                component.duration = duration;
                component.Replay();
                // SetOnFinished replaces any earlier callback, so a reused pooled label returns to
                // the pool exactly once per flight.
                component.SetOnFinished(delegate
                {
                    PoolManager.Pools["PaoMaDengPool"].Despawn(singleDm);
                });
            }
            else
            {
                this.m_worldChatBg.gameObject.SetActive(true);
                this.m_worldChatLabel.text = stringMsg;
                int width2 = this.m_worldChatLabel.width;
                // The bar mode uses the same sizing as the marquee: (580 + width) / 100 seconds,
                // starting at 300 + width / 2.
                float num2 = (580f + (float)width2) / 100f;
                float num3 = 300f + (float)width2 / 2f;
                this.m_worldChatLabelObj.localPosition = new Vector3(Mathf.Abs(num3), 0f, 0f);
                this.m_worldChatTp.from = new Vector3(Mathf.Abs(num3), 0f, 0f);
                this.m_worldChatTp.to = new Vector3(-Mathf.Abs(num3), 0f, 0f);
                this.m_worldChatTp.duration = num2;
                this.m_worldChatTp.Replay();
            }
        }
        catch
        {
            this.m_worldChatBg.gameObject.SetActive(false);
            Debuger.Log("   @Error PaoMaDeng Restart Error");
        }
    }

    private void OnApplicationPause(bool isPause)
    {
        // Disabling the marquee tween on pause clears the guard in StartPaoMaDeng, so the resume
        // branch can start the next queued message.
        if (isPause)
        {
            this.m_paoMaDengBg.gameObject.SetActive(false);
            this.m_paoMaDengTp.enabled = false;
            this.m_worldChatBg.gameObject.SetActive(false);
            this.m_paoMaDengTp.enabled = false;
        }
        else
        {
            // On resume both lines restart from their beginning positions. The message that was on
            // screen at pause is not replayed.
            this.m_paoMaDengTp.ResetToBeginning();
            this.StartPaoMaDeng();
            this.m_worldChatTp.ResetToBeginning();
            this.StartWorldChat();
        }
    }

    /// <summary>
    /// Splits a number of seconds into days, hours, minutes and seconds, with each number in yellow
    /// and followed by its Chinese unit. For example, 90061 becomes 1 day, 1 hour, 1 minute, 1
    /// second.
    /// </summary>
    private string TimeToString(int time)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds((double)time);
        return string.Format("[FFFF00]{0}[-]天[FFFF00]{1}[-]时[FFFF00]{2}[-]分[FFFF00]{3}[-]秒", new object[]
        {
            timeSpan.Days,
            timeSpan.Hours,
            timeSpan.Minutes,
            timeSpan.Seconds
        });
    }
}
