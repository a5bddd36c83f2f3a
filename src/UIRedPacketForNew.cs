/*
 * Shows the newcomer red-packet panel: four missions, a cash button or lucky-draw wheel, a balance
 * label and a withdraw entry. Mission data arrives either from the OnEnable request through Init2,
 * or from the refresh message through Init. Both paths fill the four packet slots, pick the first
 * unfinished or claimable mission for the content area, and set the balance. Claiming cash or
 * spinning the wheel sends the same request with m_intCurrentMissionIndex, then asks the manager
 * to refresh mission data. The wheel's finish event reads the stored response to pay out.
 */
using System;
using System.Text;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class UIRedPacketForNew : UIPopView
{
    [SerializeField]
    RedPacket m_trPacketPre;

    [SerializeField]
    Transform m_trPacketParent;

    [SerializeField]
    Transform m_trCloseBtn;

    [SerializeField]
    Transform m_trPacketContent;

    [SerializeField]
    Transform m_trPacketOpenBtn;

    [SerializeField]
    Transform m_trLuckyDraw;

    [SerializeField]
    Transform m_trPlayBtn;

    [SerializeField]
    TweenRotation m_twLuckyDraw;

    [SerializeField]
    Transform m_trTableAwardParent;

    /// <summary>
    /// Response from the latest spin request; GetAward reads it once the wheel tween finishes.
    /// </summary>
    JsonObject awardDataOnTable;

    Utils.SimplePool<RedPacket> m_Pools;

    /// <summary>
    /// One-based index of the mission currently claimable, sent as the mission key. It stays -1
    /// until ShowContent finds a state-1 mission.
    /// </summary>
    int m_intCurrentMissionIndex = -1;

    [SerializeField]
    Transform m_trMorePacketBtn;

    [SerializeField]
    Transform m_trMorePacketNew;

    [SerializeField]
    Transform m_trWithDraw;

    [SerializeField]
    UILabel m_labPacketSum;

    /// <summary>
    /// Local copy of the displayed balance; AddPacketSum and GetAward add winnings to it without
    /// refetching.
    /// </summary>
    float m_ftPacketSum = 0;

    void Awake()
    {
        m_Pools = new Utils.SimplePool<RedPacket>(m_trPacketPre.transform);

        Utils.OnClick(m_trPacketOpenBtn, OnOpenCash, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_trPlayBtn, Rotate, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_trCloseBtn, OnBackEvent);

        Utils.OnClick(m_trWithDraw, WithDraw);

        Utils.OnClick(m_trMorePacketBtn, (go) =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIINVITE);
        });

        // The wheel tween's finish callback, not the spin request, triggers the payout display.
        m_twLuckyDraw.AddOnFinished(GetAward);

        // The counter refresh message carries remaining seconds for the timed missions.
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_RedPacketForNewbeeCounter, this, SetRedPacketProgress);

        // The refresh message carries a ready RedPacketMissionInfo rather than raw JSON.
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_RedPacketForNewbee, this, Init);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketData, null,
    (obj) =>
    {
        Init2(obj);
    }, true, true, string.Empty, null, 60);

        // Seeds the timed-mission labels from the manager's cached LeftTime so they show before
        // the next counter message.
        SetRedPacketProgress(Singleton<RedPacketForNewMgr>.Instance().LeftTime);
        SetWithDrawTable();
    }


    /// <summary>
    /// Pairs template entries 1 to 4 with missionStates indices 0 to 3. It needs four template rows
    /// and at least four states, otherwise indexing throws.
    /// </summary>
    List<RedPacketInfo> LoadData(RedPacketMissionInfo info)
    {
        var temp = FrameWork.TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic;
        RedPacketInfo redPacket1 = new RedPacketInfo((RedPacketInfo.TYPE)temp[1].type, temp[1].title, temp[1].dec, temp[1].timeTarget, info.missionStates[0]);
        RedPacketInfo redPacket2 = new RedPacketInfo((RedPacketInfo.TYPE)temp[2].type, temp[2].title, temp[2].dec, temp[2].timeTarget, info.missionStates[1]);
        RedPacketInfo redPacket3 = new RedPacketInfo((RedPacketInfo.TYPE)temp[3].type, temp[3].title, temp[3].dec, temp[3].timeTarget, info.missionStates[2]);
        RedPacketInfo redPacket4 = new RedPacketInfo((RedPacketInfo.TYPE)temp[4].type, temp[4].title, temp[4].dec, temp[4].timeTarget, info.missionStates[3]);
        List<RedPacketInfo> redPacketList = new List<RedPacketInfo>() { redPacket1, redPacket2, redPacket3, redPacket4 };

        return redPacketList;
    }


    void Init(object obj)
    {
        RedPacketMissionInfo info = (RedPacketMissionInfo)obj;

        List<RedPacketInfo> redPacketList = LoadData(info);

        CreateRedPacket(redPacketList);
        SetLoginDayProgress(info);

        SetPacketSum(info.money);
    }


    void Init2(JsonObject obj)
    {
        RedPacketMissionInfo info = new RedPacketMissionInfo(obj);

        List<RedPacketInfo> redPacketList = LoadData(info);

        CreateRedPacket(redPacketList);
        SetLoginDayProgress(info);

        SetPacketSum(info.money);
    }

    /// <summary>
    /// 创建红包
    /// </summary>
    /// <param name="redPackets"></param>
    void CreateRedPacket(List<RedPacketInfo> redPackets)
    {
        // Packets are filled into existing children of m_trPacketParent by position, so the parent
        // needs at least as many children as packets.
        m_Pools.Clear();

        for (int i = 0; i < redPackets.Count; i++)
        {
            m_trPacketParent.GetChild(i).GetComponent<RedPacket>().Set(redPackets[i]);
        }

        var m_trGrid = m_trPacketParent.GetComponent<UIGrid>();
        if (m_trGrid)
        {
            // Requests a grid relayout on its next update after the contents change.
            m_trGrid.repositionNow = true;
        }

        ShowContent(redPackets);
    }

    /// <summary>
    /// 设置连续登陆进度
    /// </summary>
    /// <param name="info"></param>
    void SetLoginDayProgress(RedPacketMissionInfo info)
    {
        string progress = string.Empty;

        string labDesc = string.Empty;

        // Slots 2 and 3 both show the login-day count, against the targets of template entries 3
        // and 4.
        progress = info.loginDay + "/" + FrameWork.TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[3].timeTarget;

        m_trPacketParent.GetChild(2).GetComponent<RedPacket>().SetProgress(progress);

        labDesc = info.loginDay + "/" + FrameWork.TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[4].timeTarget;

        m_trPacketParent.GetChild(3).GetComponent<RedPacket>().SetProgress(labDesc);
    }

    void SetRedPacketProgress(object obj)
    {
        // The payload is treated as remaining seconds of the timed mission.
        int info = Convert.ToInt32(obj);

        // Elapsed seconds equal template entry 2's target in minutes times 60, minus the remaining
        // seconds. For example, a target of 30 with 600 seconds left gives 1200, shown as 20.
        int useTime = FrameWork.TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[2].timeTarget * 60 - info;         

        string labDesc = string.Empty;

        // Integer division floors elapsed time to whole minutes.
        labDesc = (useTime / 60).ToString() + "/" + FrameWork.TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[1].timeTarget;

        m_trPacketParent.GetChild(0).GetComponent<RedPacket>().SetProgress(labDesc);

        string progress2 = ((FrameWork.TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[2].timeTarget * 60 - info) / 60).ToString() + "/" +
            FrameWork.TemplateMgr<RedPacketMissionTemplateMgr, RedPacketMissionTemplate>.Dic[2].timeTarget;

        m_trPacketParent.GetChild(1).GetComponent<RedPacket>().SetProgress(progress2);
    }

    /// <summary>
    /// 幸运转盘奖励列表
    /// </summary>
    void SetWithDrawTable()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketForNewTableList, null,
        (obj) => {

            // The first slot gets a fixed Item(4701, 0). The rest are read from keys "1" up to
            // Count-1 of data, each taking its "award" object.
            var data = Utils.GetJson(obj, MessageKey.data);

            List<Item> items = new List<Item>();
            items.Add(new Item(4701, 0));
            for (int j = 1; j < data.Count; j++)
            {
                var value = Utils.GetJson(data, j.ToString());

                items.Add(Item.CreateItemFromJson(Utils.GetJson(value, "award"), false));
            }

      
            // Each child of m_trTableAwardParent takes the item at the same index, so the list
            // must be at least as long as the child count.
            for (int i = 0; i < m_trTableAwardParent.childCount; i++)
            {
                m_trTableAwardParent.GetChild(i).GetComponent<UIItemIcon>().Set(items[i], false);
            }
        }, true, true, string.Empty, null, 60);
    }

    /// <summary>
    /// 奖池金额
    /// </summary>
    /// <param name="num"></param>
    void SetPacketSum(float num)
    {
        m_ftPacketSum = num;
        m_labPacketSum.text = string.Format(Localization.Get("TEXT_REDPOCKETFORNEW_BALANCE"),num);
    }

    /// <summary>
    /// 获得金额数的奖池改变
    /// </summary>
    /// <param name="num"></param>
    public void AddPacketSum(float num)
    {
        // The compound assignment updates m_ftPacketSum and formats the new total in one step.
        m_labPacketSum.text = string.Format(Localization.Get("TEXT_REDPOCKETFORNEW_BALANCE"), m_ftPacketSum += num);
    }
    /// <summary>
    /// 解析数据
    /// </summary>
    void ShowContent(List<RedPacketInfo> redPackets)
    {
        // Stops at the first mission in state 0 or 1 and skips over state 2. For states [2,1,0,0],
        // mission index becomes 2 and its content is shown with the button enabled.
        for (int i = 0; i < redPackets.Count; i++)
        {
            if (redPackets[i].state.Equals(0))
            {
                // A not-yet-finished mission is shown with its button disabled, and
                // m_intCurrentMissionIndex is left unchanged.
                ShowContent(redPackets[i].type, redPackets[i], false);
                return;
            }
            if (redPackets[i].state.Equals(1))
            {
                m_intCurrentMissionIndex = i + 1;
                ShowContent(redPackets[i].type, redPackets[i],true);
                return;
            }
            if (redPackets[i].state.Equals(2))
            {
                // When every mission is claimed, the last one is shown disabled and the open
                // button swaps its label for a sprite.
                if (i.Equals(redPackets.Count - 1))
                {
                    ShowContent(redPackets[i].type, redPackets[i],false);
                    UISprite go = m_trPacketContent.Find("OpenButton/Sprite").GetComponent<UISprite>();
                    go.SetActive(true);
                    go.spriteName = "img_yqdk_15";
                    go.MakePixelPerfect();
                    m_trPacketContent.Find("OpenButton/Label").SetActive(false);
                }

                continue;
            }
        }
    }

    /// <summary>
    /// 设置任务内容
    /// </summary>
    /// <param name="type"></param>
    void ShowContent(RedPacketInfo.TYPE type,RedPacketInfo redPacket,bool  isFinishAndDontGet = false)
    {
        switch (type)
        {
            case RedPacketInfo.TYPE.CASH:
                {
                    m_trPacketContent.SetActive(true);
                    EnableButton(m_trPacketOpenBtn, isFinishAndDontGet);                  
                    m_trLuckyDraw.SetActive(false);

                }
                break;
            case RedPacketInfo.TYPE.LUCKYDRAW:
                {
                    m_trPacketContent.SetActive(false);                   
                    m_trLuckyDraw.SetActive(true);
                    // Resets the inner table to zero rotation each time the draw view is shown.
                    m_trLuckyDraw.Find("OuterTableTable").localRotation = Quaternion.identity;
                    EnableButton(m_trPlayBtn, isFinishAndDontGet);
                }
                break;
            default:
                {
                }
                break;
        }
    }

    /// <summary>
    /// Toggles the button's look and interaction together: white and clickable with its scale
    /// tween, or tinted with collider and tween off.
    /// </summary>
    void EnableButton(Transform btn, bool isopen)
    {
        if (isopen)
        {
            btn.GetComponent<UISprite>().color = Color.white;
        }
        else
        {
            btn.GetComponent<UISprite>().color = new Color(0.101960786f, 0.20392157f, 0.29411766f);
        }
        btn.GetComponent<BoxCollider>().enabled = isopen;
        btn.GetComponent<TweenScale>().enabled = isopen;
    }
    /// <summary>
    /// 直接提现
    /// </summary>
    /// <param name="obj"></param>
    void OnOpenCash(object obj = null)
    {
        JsonObject json = new JsonObject();
        // Sends the claimable mission index; it is still -1 if no state-1 mission was found.
        json[MessageKey.mission] = m_intCurrentMissionIndex;
        print("get award from mission index:" + json[MessageKey.mission]);
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketForNew, json,
        (response) =>
        {
            var data = Utils.GetJson(response, MessageKey.data);

            float luckyMoney = Utils.GetFloat(data, "luckyMoney");

            Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_REDPOCKETFORNEW_WITHDRAWCASHTIP"), luckyMoney));

            // The balance is added locally from luckyMoney rather than refetched.
            AddPacketSum(luckyMoney);

        }, true, true, string.Empty, null, 60);

        // Mission refresh is sent right after the claim request, without waiting for its response.
        Singleton<RedPacketForNewMgr>.Instance().RequestMissionData();
    }

    /// <summary>
    /// 请求ServerResult，获得表盘奖励
    /// </summary>
    void Rotate(GameObject go)
    {
        // While the wheel tween runs, further spin taps are ignored, so only one request per spin
        // is sent.
        if (m_twLuckyDraw.enabled) return;
        JsonObject json = new JsonObject();
        json[MessageKey.mission] = m_intCurrentMissionIndex;
        print("get award from mission index:" + json[MessageKey.mission]);
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketForNew, json, 
            (obj) => {
                var data = Utils.GetJson(obj, MessageKey.data);
                // A missing roll gives -1, which becomes 0 in PlayRotate.
                var index = Utils.GetInt(data, MessageKey.roll,-1);
                awardDataOnTable = obj;
                // The server's zero-based roll is shifted to the one-based slice index that
                // PlayRotate expects.
                PlayRotate(index + 1);
            }, true, true, string.Empty, null, 60);
    }

    void GetAward()
    {
        var data = Utils.GetJson(awardDataOnTable, MessageKey.data);
        var index = Utils.GetInt(data, MessageKey.roll,-1);
        print("get award index:" + index);
        // Roll 0 is the cash slice and pays luckyMoney into the balance; any other roll pops the
        // item awards from "award".
        if (index.Equals(0))
        {
            float award = Utils.GetFloat(data, "luckyMoney");
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_REDPOCKETFORNEW_WITHDRAWCASHTIP"), award));

            SetPacketSum(m_ftPacketSum += award);
        }
        else
        {
            var json=Utils.GetJson(data, "award");
            Singleton<UIPopsMgr>.Instance().CreateAwardPop(Item.CreateItemListFromJson(json),null,null);
        }
        Singleton<RedPacketForNewMgr>.Instance().RequestMissionData();
    }

    void PlayRotate(int index)
    {
        MusicMngr.Instance().Play("Sounds/UISound/047_LunPan", false);
        // Six full turns backward, then 22.5*(2*index-1) lands on the centre of the index-th
        // 45-degree slice. For index 3: -2160 + 112.5 = -2047.5 degrees.
        float rotate = -360 * 6 + 22.5f * (2*index - 1);
        // Starting from the current angle mod 360 keeps the tween from unwinding earlier spins.
        Vector3 from = new Vector3(0, 0, m_twLuckyDraw.transform.localEulerAngles.z % 360);
        m_twLuckyDraw.from = from;
        m_twLuckyDraw.to = new Vector3(0, 0, rotate);
        m_twLuckyDraw.Replay();
    }

    /// <summary>
    /// 提现
    /// </summary>
    void WithDraw(object obj = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketData, null,
            (response) => {
                // A non-zero or missing result is logged and nothing opens.
                int getReuslt = Utils.GetInt(response, "result", -1);
                if (getReuslt != 0) { Debuger.Log("GetRedPacketData get result :" + getReuslt); return; }

                string mobile = Utils.GetString(Utils.GetJson(response, MessageKey.data), "mobileNumber", string.Empty);
                // With no stored mobile number the phone-binding view opens; otherwise the
                // withdraw description view opens.
                if (string.IsNullOrEmpty(mobile))
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIWITHDRAWPHONENUMBER);
                }
                else
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIWITHDRAWDESC);
                    print(Utils.GetString(Utils.GetJson(response, MessageKey.data), "mobileNumber", string.Empty));
                }

            }, true, true, string.Empty, null, 60);
    }

    /// <summary>
    /// Public toggle for the new-badge object on the more-packets button.
    /// </summary>
    public void SetMorePacketNew(bool isTrue)
    {
        m_trMorePacketNew.SetActive(isTrue);
    }

    /// <summary>
    /// Per-mission view data built by LoadData from template rows plus the server state.
    /// </summary>
    public class RedPacketInfo
    {
        public enum TYPE
        {
            CASH,
            LUCKYDRAW,
        }
        // state 的取值: 1 完成待领取, 2 已领取
        public static class STATE
        {
            public const int BEINGREWARDED = 1;
            public const int NORMAL = 2;
        }
        public string title;

        public string missionDesc;

        public int target;

        public TYPE type;

        public int state;

        public RedPacketInfo(TYPE _type, string _title, string _missionDesc, int _target, int _state)
        {
            this.type = _type;
            this.title = _title;
            this.missionDesc = _missionDesc;
            this.target = _target;
            this.state = _state;
        }

    }

    /// <summary>
    /// Award-table entry; num is stored as a float from an int argument.
    /// </summary>
    public class TableItem
    {
        public float num;

        public int templateId;

        public TableItem(int id, int num)
        {
            templateId = id;
            this.num = num;
        }
    }
}
