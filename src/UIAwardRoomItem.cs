/*
 * Drives one entry in the prize-match room list: it shows the room's name, sign-up count, award
 * picture, entry conditions, best result and the buttons and info text that fit the room's type
 * and status. Awake looks up the child widgets and subscribes to GameMgr messages; the owner must
 * then set m_prizeRoom and call InitItem, which reads the room detail from RoomMgr and fills the
 * view. Button clicks either send NetMgr requests or post GameMgr notifications that other panels
 * handle. Server replies arrive as broadcast GameMgr messages, so each handler first checks the
 * room ID. Every frame Update counts down the room's RemainTime and rewrites the countdown labels.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
public class UIAwardRoomItem : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned under the AWARDSELECTROOM panel whenever a restart or out-of-time panel has to
    /// be shown for this room.
    /// </summary>
    public Transform m_reStarGame = null;

    /// <summary>
    /// Static, so every item shares it: award textures keyed by the icon URL they were downloaded
    /// from. Entries are added by loadImage and are not removed anywhere in this class.
    /// </summary>
    public static Dictionary<string, Texture2D> m_awardPicDic = new Dictionary<string, Texture2D>();

    GameMgr _gameMgr = Singleton<GameMgr>.Instance();
    Player m_player = Singleton<GameMgr>.Instance().Self;

    /// <summary>
    /// Must be set by the owner before InitItem; Update returns early while it is null.
    /// GetPrizeRoomDetailSuccess replaces it with RoomMgr's instance.
    /// </summary>
    public PrizeRoom m_prizeRoom = null;
    /// <summary>
    /// Stays null until GetPrizeRoomDetailSuccess runs for this room. While it is null, the apply
    /// button requests the detail first instead of opening the enter tip directly.
    /// </summary>
    public PrizeRoomDetail m_prizeRoomDetail = null;

    Transform m_transform = null;
    float m_coolTime = 0;

    //发送大师赛房间详情的请求类型
    private string m_requestDetailType = string.Empty;

    //进入条件
    private Transform m_applyCondition = null;
    private Transform m_applyStrCondition = null;
    private Transform m_applyImgCondition = null;

    //挑战次数
    private Transform m_challengeCount = null;

    //最好成绩区域
    private Transform m_bottomBar = null;
    private Transform m_bestRank = null;
    private Transform m_score = null;

    //大师详情
    private PrizeRoomDetail m_roomDetail = null;

    // 图片
    private UITexture m_awardImg;

    // 信息栏
    private Transform m_matchInfo1;
    private UILabel m_matchInfoLabel1;
    private Transform m_matchInfo2;
    private UILabel m_matchInfoLabel2;
    private Transform m_remainTime;

    // 按钮
    private Transform m_applyBtn;
    private Transform m_joinBtn;
    private Transform m_waitOpenBtn;
    private Transform m_cancelApplyBtn;
    private Transform m_notJoinBtn;
    private Transform m_descBtn;

    [SerializeField]
    UILabel m_labBestRank = null;
    [SerializeField]
    UILabel m_labScore = null;
    [SerializeField]
    UILabel m_labApplyStrCondition = null;
    [SerializeField]
    UILabel m_labApplyImgCondition = null;
    [SerializeField]
    UILabel m_labMatchName = null;
    [SerializeField]
    public UILabel m_labMatcherNum = null;

    static Dictionary<string, int> ark = null;

    /// <summary>
    /// InitFileds has to run before UIListener, because UIListener reads the button transforms that
    /// InitFileds finds.
    /// </summary>
    void Awake()
    {
        InitFileds();
        UIListener();
    }

    //初始化界面相关字段
    void InitFileds()
    {
        // Transform.Find returns null for a missing path, so if a child is renamed in the prefab,
        // the GetComponent calls below throw NullReferenceException.
        m_transform = transform;
        m_applyCondition = m_transform.Find("ApplyCondition");
        m_challengeCount = m_transform.Find("ChallengeCount");
        m_bottomBar = m_transform.Find("BottomBar");
        m_awardImg = m_transform.Find("Award/AwardImg").GetComponent<UITexture>();

        m_matchInfo1 = transform.Find("ProgressBg1/Label");
        m_matchInfoLabel1 = m_matchInfo1.GetComponent<UILabel>();
        m_matchInfo2 = transform.Find("ProgressBg2/Label");
        m_matchInfoLabel2 = m_matchInfo2.GetComponent<UILabel>();
        m_remainTime = transform.Find("ProgressBg2/RemainTime");

        m_applyBtn = transform.Find("ApplyBtn");
        m_joinBtn = transform.Find("JoinBtn");
        m_waitOpenBtn = transform.Find("WaitOpenBtn");
        m_cancelApplyBtn = transform.Find("CancelApplyBtn");
        m_notJoinBtn = transform.Find("NotJoinBtn");
        m_descBtn = transform.Find("DescBtn");
    }

    //监听
    void UIListener()
    {
        UIEventListener.Get(m_applyBtn.gameObject).onClick = this.OnApplyMatchRoom;
        UIEventListener.Get(m_joinBtn.gameObject).onClick = this.OnEnterMatchRoom;
        UIEventListener.Get(m_cancelApplyBtn.gameObject).onClick = this.OnCancelApplyMatchRoom;

        UIEventListener.Get(m_descBtn.gameObject).onClickNoChangeScare = this.OnRoomDesc;

        // These messages go to every subscribed item, so each handler compares the room ID it
        // receives with its own room before doing anything.
        _gameMgr.Register(UIGameMsgType.UINotify_EnterPrizeRoomAgain, this, OnEnterPrizeRoomAgain);
        _gameMgr.Register(UIGameMsgType.UINotify_GetRoomDetail_Success, this, GetPrizeRoomDetailSuccess);
        _gameMgr.Register(UIGameMsgType.UINotify_Change_PrizeRoom_BottomBar, this, OnChangeRoomBottomBar);
        _gameMgr.Register(UIGameMsgType.UINotify_Hide_RankAndScore, this, OnHideRankAndScore);
        _gameMgr.Register(UIGameMsgType.UINotify_Change_PrizeRoom_OpenTime, this, OnChangeOpenTime);
    }

    //初始化大师赛房间
    public void InitItem()
    {
        // Reads the detail from RoomMgr rather than from m_prizeRoomDetail, so the room must
        // already be known to RoomMgr with a non-null detail, or the next line throws.
        m_roomDetail = Singleton<RoomMgr>.Instance().PrizeRoomById(m_prizeRoom.RoomID).detail;
        m_challengeCount.GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_MATCHITEM_CANENTER"), m_roomDetail.challengeTimes);

        // Starts the coroutine by its method name as a string, so renaming loadImage makes this
        // call find nothing.
        StartCoroutine("loadImage");

        //更新最好成绩区域
        UpdateBottomBar();

        //加载报名条件
        InitApplyCondition();

        // Runs last, after the bottom bar and conditions are filled, so the status-dependent
        // labels and buttons end up on top.
        UpdateItem();
    }

    //加载图片
    IEnumerator loadImage()
    {
        //先查看内存里是否有这张图
        if (m_awardPicDic.ContainsKey(m_prizeRoom.IconId) && m_awardPicDic[m_prizeRoom.IconId] != null)
        {
            // Cache hit: reuses the texture an earlier item downloaded and sizes the widget to it,
            // with no network request.
            m_awardImg.mainTexture = m_awardPicDic[m_prizeRoom.IconId];
            m_awardImg.width = m_awardPicDic[m_prizeRoom.IconId].width;
            m_awardImg.height = m_awardPicDic[m_prizeRoom.IconId].height;
            yield return null;
        }
        else
        {
            // The icon ID itself is used as the download URL and as the cache key.
            WWW www = new WWW(m_prizeRoom.IconId);                                                         //URL
            yield return www;
            if (www.error == null)
            {
                // The 4x4 size is only a starting size; LoadImageIntoTexture resizes the texture
                // to the downloaded image, so width and height below are the real picture size.
                Texture2D texture = new Texture2D(4, 4, Define.GetTextureFormat, false);              //纹理
                www.LoadImageIntoTexture(texture);
                Debuger.Log("Start Load Image & Img Name URL :" + m_prizeRoom.IconId);
                m_awardImg.mainTexture = texture;
                m_awardImg.width = texture.width;
                m_awardImg.height = texture.height;
                // Only successful downloads are cached, so a failed icon is requested again the
                // next time any item shows it.
                m_awardPicDic[m_prizeRoom.IconId] = texture;
            }
            else
            {
                // On a download error, a bundled fallback texture from Resources is shown instead
                // and is not cached.
                var tempTex = (Texture)Resources.Load("XianShiShiBai");
                m_awardImg.mainTexture = tempTex;
                m_awardImg.width = tempTex.width;
                m_awardImg.height = tempTex.height;
            }
        }
    }

    void UpdateBottomBar()
    {
        // The best rank and score are shown only when the player is registered and has a positive
        // best rank; for example, a registered player with maxRank 0 still gets the bar hidden.
        if (m_prizeRoom.IsRegistration == 1 && m_prizeRoom.maxRank > 0)
        {
            m_bottomBar.gameObject.SetActive(true);
            m_labBestRank.text = string.Format(Localization.Get("TEXT_MATCHITEM_TOPRANK"), m_prizeRoom.maxRank);
            m_labScore.text = string.Format(Localization.Get("TEXT_MATCHITEM_SCORE"), m_prizeRoom.maxScore);
        }
        else
        {
            m_bottomBar.gameObject.SetActive(false);
        }
    }

    //初始化报名条件
    void InitApplyCondition()
    {
        // Both condition labels are cleared first because the loop below only appends to them.
        m_labApplyStrCondition.text = string.Empty;
        m_labApplyImgCondition.text = string.Empty;

        foreach (var condition in m_roomDetail.roomLimit.Keys)
        {
            //循环条件，但只将条件数不为0的条件加到页面显示中
            if (Convert.ToInt32(m_roomDetail.roomLimit[condition]) == 0)
            {
                continue;
            }

            // Keys 1001, 1002 and 1004 are added to the text label through localized formats;
            // 2001, 2002, 2003 and fatigue get a fixed prefix on the image label. Every other key
            // is read as an item template ID. Entries whose amount converts to 0 have already been
            // skipped above.
            switch (condition)
            {
                //冠军分
                case "1001":
                    m_labApplyStrCondition.text += string.Format(Localization.Get("TEXT_MATCHCONDITION01"), Convert.ToInt32(m_roomDetail.roomLimit[condition]));
                    break;
                //大师分
                case "1002":
                    m_labApplyStrCondition.text += string.Format(Localization.Get("TEXT_MATCHCONDITION02"), Convert.ToInt32(m_roomDetail.roomLimit[condition]));
                    break;
                //冠军轮数
                case "1004":
                    m_labApplyStrCondition.text += string.Format(Localization.Get("TEXT_MATCHCONDITION03"), Convert.ToInt32(m_roomDetail.roomLimit[condition]));
                    break;
                //金币
                case "2001":
                    m_labApplyImgCondition.oldText += "金币0x0" + Convert.ToInt32(m_roomDetail.roomLimit[condition] + " ");
                    break;
                //钻石
                case "2002":
                    m_labApplyImgCondition.oldText += "钻石0x0" + Convert.ToInt32(m_roomDetail.roomLimit[condition] + " ");
                    break;
                //大师分
                case "2003":
                    m_labApplyImgCondition.oldText += "大师分0x0" + Convert.ToInt32(m_roomDetail.roomLimit[condition] + " ");
                    break;
                //疲劳值
                case "fatigue":
                    m_labApplyImgCondition.oldText += "疲劳值0x0" + Convert.ToInt32(m_roomDetail.roomLimit[condition] + " ");
                    break;
                //道具
                default:
                    // Convert.ToInt32 throws FormatException if an unmatched key is not numeric;
                    // the null check only covers a template that resolves to null.
                    var temp = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[Convert.ToInt32(condition)];
                    if (temp != null)
                    {
                        m_labApplyImgCondition.oldText += Utils.GetLabelById(temp.TemplateId) + "0x0" + Convert.ToInt32(m_roomDetail.roomLimit[condition] + " ");
                    }
                    break;
            }
        }
    }

    //更新房间状态
    public void UpdateItem()
    {
        // Routes to one of three per-type refreshers; a room whose Type matches none of these
        // cases is left as it is.
        switch (m_prizeRoom.Type)
        {
            case PrizeMatchType.WHOLE_DAY_OPEN:
                this.UpdateWholeDayOpen();
                break;
            case PrizeMatchType.DEPEND_TIME_OPEN:
                this.UpdateDependTimeOpen();
                break;
            case PrizeMatchType.DEPEND_PEOPLE_OPEN:
                this.UpdateDepenPeopleOpen();
                break;
        }
    }

    /// <summary>
    /// Clearing the cached detail makes the next apply click request the detail from the server
    /// again.
    /// </summary>
    void DestroyList()
    {
        m_prizeRoomDetail = null;
    }

    /// <summary>
    /// 更新标准赛界面
    /// </summary>
    void UpdateWholeDayOpen()
    {
        //更新比赛及场次名
        m_labMatchName.text = m_prizeRoom.RoomName;
        // All-day rooms show only the sign-up count, while full-house rooms also show the player
        // cap.
        m_labMatcherNum.text = m_prizeRoom.RestrationNum.ToString();

        // Status -2 rewrites only the info labels and leaves the buttons in their previous state;
        // statuses not listed here change nothing.
        switch (m_prizeRoom.Status)
        {
            case -1:
                NGUIDebug.Log("status of room is INVALID!");
                break;
            case -2:
                //信息栏状态（比赛已经关闭）
                m_matchInfoLabel1.text = Localization.Get("Room_Close1");
                m_matchInfoLabel2.text = Localization.Get("Room_Close2");
                break;
            case 1:
            // Status 1 and 2 share the same button pattern. In every StateController call, the
            // flag string has one character for each transform passed, in the same order.
            case 2:
                //按钮状态
                Utils.StateController("01000", m_applyBtn, m_joinBtn, m_waitOpenBtn, m_cancelApplyBtn, m_notJoinBtn);
                break;
            case 3:
                //按钮状态
                Utils.StateController("00100", m_applyBtn, m_joinBtn, m_waitOpenBtn, m_cancelApplyBtn, m_notJoinBtn);
                break;
            //比赛关闭状态
            case -100:
                //按钮状态
                Utils.StateController("00100", m_applyBtn, m_joinBtn, m_waitOpenBtn, m_cancelApplyBtn, m_notJoinBtn);

                //信息栏状态（比赛已经关闭）
                m_matchInfoLabel1.text = Localization.Get("Room_Close1");
                m_matchInfoLabel2.text = Localization.Get("Room_Close2");
                break;
        }
    }

    /// <summary>
    /// 更新定时赛界面
    /// </summary>
    void UpdateDependTimeOpen()
    {
        //更新比赛及场次名
        m_labMatchName.text = m_prizeRoom.RoomName;
        m_labMatcherNum.text = m_prizeRoom.RestrationNum.ToString();

        // Each status sets a fixed group of controls, then picks between a pair (apply/cancel or
        // join/not-join) from IsRegistration. That is why the fixed group leaves the pair out.
        switch (m_prizeRoom.Status)
        {
            case -1:
                NGUIDebug.Log("status of room is INVALID!");
                break;
            case -2:
                //信息栏状态（比赛已经关闭）
                m_matchInfoLabel1.text = Localization.Get("Room_Close1");
                m_matchInfoLabel2.text = Localization.Get("Room_Close2");
                break;
            case 1:
                //按钮状态
                Utils.StateController("000", m_joinBtn, m_waitOpenBtn, m_notJoinBtn);
                //信息栏状态
                m_matchInfoLabel1.text = Localization.Get("OpenTime");
                m_matchInfoLabel2.text = m_prizeRoom.OpenTime;

                // When not registered, the pair flags are 10 for apply and cancel; when
                // registered, they flip to 01.
                if (m_prizeRoom.IsRegistration == 0)
                {
                    Utils.StateController("10", m_applyBtn, m_cancelApplyBtn);
                }
                else
                {
                    Utils.StateController("01", m_applyBtn, m_cancelApplyBtn);
                }
                break;
            case 2:
                // RemainTime comes first in this group; its digit labels are the ones Update fills
                // for this type while the status is 2.
                Utils.StateController("10000", m_remainTime, m_matchInfo2, m_joinBtn, m_waitOpenBtn, m_notJoinBtn);

                if (m_prizeRoom.IsRegistration == 0)
                {
                    Utils.StateController("10", m_applyBtn, m_cancelApplyBtn);
                }
                else
                {
                    Utils.StateController("01", m_applyBtn, m_cancelApplyBtn);
                }
                break;
            case 3:
                // The reverse of status 2: the RemainTime digit group and the text info label swap
                // flags, so the mm:ss text written by Update for status 3 is the one in use.
                Utils.StateController("01000", m_remainTime, m_matchInfo2, m_applyBtn, m_cancelApplyBtn, m_waitOpenBtn);

                if (m_prizeRoom.IsRegistration == 0)
                {
                    Utils.StateController("01", m_joinBtn, m_notJoinBtn);
                }
                else
                {
                    Utils.StateController("10", m_joinBtn, m_notJoinBtn);
                }
                break;
            case 4:
                //按钮状态
                Utils.StateController("000", m_applyBtn, m_waitOpenBtn, m_cancelApplyBtn);
                //信息栏状态
                m_matchInfoLabel1.text = Localization.Get("RemainMatchTime");
                m_matchInfoLabel2.text = Localization.Get("RemainMatchTimeLessThan2");


                if (m_prizeRoom.IsRegistration == 0)
                {
                    Utils.StateController("01", m_joinBtn, m_notJoinBtn);
                }
                else
                {
                    Utils.StateController("10", m_joinBtn, m_notJoinBtn);
                }
                break;
            //比赛关闭状态
            case -100:
                // Every StateController call for status -100 uses its own order of buttons, so the
                // position of the single 1 points to a different button in each of the three
                // refreshers.
                Utils.StateController("00001", m_applyBtn, m_cancelApplyBtn, m_joinBtn, m_notJoinBtn, m_waitOpenBtn);
                //信息栏状态
                m_matchInfoLabel1.text = Localization.Get("Room_Close1");
                m_matchInfoLabel2.text = Localization.Get("Room_Close2");
                break;
        }
    }

    /// <summary>
    /// 更新满人赛界面
    /// </summary>
    void UpdateDepenPeopleOpen()
    {
        //更新比赛及场次名
        m_labMatchName.text = m_prizeRoom.RoomName;
        // Shows sign-ups against the cap, for example "7/20" for RestrationNum 7 and MaxPlayers
        // 20.
        m_labMatcherNum.text = m_prizeRoom.RestrationNum + "/" + m_prizeRoom.MaxPlayers;

        switch (m_prizeRoom.Status)
        {
            case -1:
                NGUIDebug.Log("status of room is INVALID!");
                break;
            case -2:
                //信息栏状态（比赛已经关闭）
                m_matchInfoLabel1.text = Localization.Get("Room_Close1");
                m_matchInfoLabel2.text = Localization.Get("Room_Close2");
                break;
            case 1:
                Utils.StateController("000", m_joinBtn, m_waitOpenBtn, m_notJoinBtn);
                m_matchInfoLabel1.text = Localization.Get("OpenCondition");
                // Builds the opening condition from two localized pieces around the cap; for a cap
                // of 20, the number 20 sits between Full and People.
                m_matchInfoLabel2.text = Localization.Get("Full") + m_prizeRoom.MaxPlayers + Localization.Get("People");

                if (m_prizeRoom.IsRegistration == 0)
                {
                    Utils.StateController("10", m_applyBtn, m_cancelApplyBtn);
                }
                else
                {
                    Utils.StateController("01", m_applyBtn, m_cancelApplyBtn);
                }
                break;
            case 2:
                Utils.StateController("000", m_applyBtn, m_waitOpenBtn, m_cancelApplyBtn);

                if (m_prizeRoom.IsRegistration == 0)
                {
                    Utils.StateController("01", m_joinBtn, m_notJoinBtn);
                }
                else
                {
                    Utils.StateController("10", m_joinBtn, m_notJoinBtn);
                }
                break;
            case 3:
                Utils.StateController("000", m_applyBtn, m_waitOpenBtn, m_cancelApplyBtn);

                //信息栏状态
                m_matchInfoLabel1.text = Localization.Get("RemainMatchTime");
                m_matchInfoLabel2.text = Localization.Get("RemainMatchTimeLessThan2");

                if (m_prizeRoom.IsRegistration == 0)
                {
                    Utils.StateController("01", m_joinBtn, m_notJoinBtn);
                }
                else
                {
                    Utils.StateController("10", m_joinBtn, m_notJoinBtn);
                }
                break;
            //比赛关闭状态
            case -100:
                // The 1 here is in the fourth position, which is m_waitOpenBtn in this argument
                // list.
                Utils.StateController("00010", m_applyBtn, m_cancelApplyBtn, m_joinBtn, m_waitOpenBtn, m_notJoinBtn);

                //信息栏状态
                m_matchInfoLabel1.text = Localization.Get("Room_Close1");
                m_matchInfoLabel2.text = Localization.Get("Room_Close2");
                break;
        }
    }

    #region 事件监听及处理中

    //报名按钮
    private void OnApplyMatchRoom(GameObject obj)
    {
        //没有获取到房间详情，先请求房间详情
        if (m_prizeRoomDetail == null)
        {
            //提示报名类型
            m_requestDetailType = "btntip";

            //请求房间详情
            NetMgr.Instance().RequestGetPrizeRoomDetail(m_prizeRoom.RoomID);
        }
        else
        {
            // The detail is already cached, so the enter tip opens at once without a server round
            // trip.
            _gameMgr.Notify(UIGameMsgType.UINotify_Pop_PrizeRoom_TipEnter, m_prizeRoom);
        }
    }

    private void OnCancelApplyMatchRoom(GameObject obj)
    {
        // Prize rooms open a confirmation popup through GameMgr, and free rooms cancel straight
        // away on the server. Any other KindID makes this click do nothing.
        if (m_prizeRoom.KindID == GameType.Prize_Room)
        {
            _gameMgr.Notify(UIGameMsgType.UINotify_Pop_PrizeRoom_CancelMatch, m_prizeRoom);
        }
        else if (m_prizeRoom.KindID == GameType.Free_Room)
        {
            NetMgr.Instance().RequestCancelRegistration(m_prizeRoom.RoomID);
        }
    }

    //进入房间按钮
    private void OnEnterMatchRoom(GameObject obj)
    {
        // Picks the action from type, status, Token and IsRegistration. Combinations that no
        // branch covers (for example all-day, status 1, Token above 0, not registered) do nothing.
        if (m_prizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN)
        {
            Debuger.Log(m_prizeRoom.Status + " " + m_prizeRoom.Token + " " + m_prizeRoom.IsRegistration);
            if (m_prizeRoom.Status == 1)
            {
                if (m_prizeRoom.Token > 0 && m_prizeRoom.IsRegistration == 1)
                {
                    // Registered with a positive Token: a registration request is sent with true,
                    // not a sit-down.
                    NetMgr.Instance().RequestRegistration(m_prizeRoom.RoomID, true);
                }
                else if (m_prizeRoom.Token <= 0)
                {
                    if (m_prizeRoom.IsRegistration == 1)
                    {
                        NetMgr.Instance().RequestSitdown(m_prizeRoom.RoomID);
                    }
                    else
                    {
                        _gameMgr.Notify(UIGameMsgType.UINotify_Pop_PrizeRoom_TipEnter, m_prizeRoom);
                    }

                }
            }
            else if (m_prizeRoom.Status == 2)
            {
                // At status 2, a non-positive Token opens the out-of-time panel with the stored
                // best score and rank; a positive Token sits down directly.
                if (m_prizeRoom.Token <= 0)
                {
                    Transform temp = Instantiate(m_reStarGame);
                    // Setting Transform.parent keeps the world transform, so local position and
                    // scale are reset next to put the clone at the panel's origin and unit scale.
                    temp.parent = MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.AWARDSELECTROOM).transform;
                    temp.localPosition = Vector3.zero;
                    temp.localScale = Vector3.one;

                    UIReStartGame reStartCompont = temp.GetComponent<UIReStartGame>();
                    reStartCompont.m_prizeRoom = m_prizeRoom;
                    reStartCompont.TimeIsNotEnough(m_prizeRoom.maxScore, m_prizeRoom.maxRank, 0, 0);
                }
                else
                {
                    NetMgr.Instance().RequestSitdown(m_prizeRoom.RoomID);
                }
            }
        }

        else if (m_prizeRoom.Type == PrizeMatchType.DEPEND_TIME_OPEN)
        {
            // When the detail is missing, it is requested with an empty request type so that its
            // reply opens no popup. The sit-down is sent right away and does not wait for that
            // reply.
            if (m_prizeRoom.Status == 3 && m_prizeRoom.IsRegistration == 1)
            {
                if (m_prizeRoomDetail == null)
                {
                    m_requestDetailType = string.Empty;
                    NetMgr.Instance().RequestGetPrizeRoomDetail(m_prizeRoom.RoomID);
                }
                NetMgr.Instance().RequestSitdown(m_prizeRoom.RoomID);
            }
            else if (m_prizeRoom.Status == 4)
            {
                // 时间不足
                if (m_prizeRoom.Token <= 0)
                {
                    Transform temp = Instantiate(m_reStarGame);
                    temp.parent = MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.AWARDSELECTROOM).transform;
                    temp.localPosition = Vector3.zero;
                    temp.localScale = Vector3.one;

                    UIReStartGame reStartCompont = temp.GetComponent<UIReStartGame>();
                    reStartCompont.m_prizeRoom = m_prizeRoom;
                    reStartCompont.TimeIsNotEnough(m_prizeRoom.maxScore, m_prizeRoom.maxRank, 0, 0);
                }
                else
                {
                    NetMgr.Instance().RequestSitdown(m_prizeRoom.RoomID);
                }
            }
        }

        else if (m_prizeRoom.Type == PrizeMatchType.DEPEND_PEOPLE_OPEN)
        {
            // Uses the same request-then-sit-down order as the timed rooms. The two checks below
            // are separate ifs, but a room cannot be in status 2 and 3 at once, so at most one of
            // them runs.
            if (m_prizeRoom.Status == 2 && m_prizeRoom.IsRegistration == 1)
            {
                if (m_prizeRoomDetail == null)
                {
                    m_requestDetailType = string.Empty;
                    NetMgr.Instance().RequestGetPrizeRoomDetail(m_prizeRoom.RoomID);
                }
                NetMgr.Instance().RequestSitdown(m_prizeRoom.RoomID);
            }

            if (m_prizeRoom.Status == 3)
            {
                // 时间不足
                if (m_prizeRoom.Token <= 0)
                {
                    Transform temp = Instantiate(m_reStarGame);
                    temp.parent = MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.AWARDSELECTROOM).transform;
                    temp.localPosition = Vector3.zero;
                    temp.localScale = Vector3.one;

                    UIReStartGame reStartCompont = temp.GetComponent<UIReStartGame>();
                    reStartCompont.m_prizeRoom = m_prizeRoom;
                    reStartCompont.TimeIsNotEnough(m_prizeRoom.maxScore, m_prizeRoom.maxRank, 0, 0);
                }
                else
                {
                    NetMgr.Instance().RequestSitdown(m_prizeRoom.RoomID);
                }
            }
        }
    }

    private void OnRechargeViewG(GameObject obj)
    {
        _gameMgr.Notify(UIGameMsgType.UINotify_Open_RechargeView, 1);
    }

    private void OnRechargeViewD(GameObject obj)
    {
        _gameMgr.Notify(UIGameMsgType.UINotify_Open_RechargeView, 2);
    }

    private void Oncancel(object obj)
    {
        _gameMgr.Notify(UIGameMsgType.UINotify_Close_PrizeRoomList, null);
    }

    //大师赛详情
    private void OnRoomDesc(GameObject obj)
    {
        //详情按钮
        m_requestDetailType = "roomdetail";

        //请求房间详情
        NetMgr.Instance().RequestGetPrizeRoomDetail(m_prizeRoom.RoomID);
    }

    #endregion

    #region 服务器回调

    /// <summary>
    /// Takes the two-character slices at offsets 5, 8, 11 and 14 and adds the localized Month, Day,
    /// Hour and Minute words after them. A string shorter than 16 characters makes Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    string ChangeTimeMode(string time)
    {
        return time.Substring(5, 2) + Localization.Get("Month") + time.Substring(8, 2) + Localization.Get("Day") +
            time.Substring(11, 2) + Localization.Get("Hour") + time.Substring(14, 2) + Localization.Get("Minute");
    }

    void OnEnterPrizeRoomAgain(object obj)
    {
        Debuger.Log("发来的RoomID是" + (int)obj);
        Debuger.Log("本房间RoomID是" + m_prizeRoom.RoomID);
        // The payload must be a boxed int room ID, or the cast throws InvalidCastException; other
        // rooms' messages are ignored.
        if (m_prizeRoom.RoomID != (int)obj)
        {
            return;
        }
        Debuger.Log("再次进入大奖赛小心来了了");
        Transform temp = Instantiate(m_reStarGame);
        temp.parent = MonoSingleton<UIMgr>.Instance().GetLoad(EN_UI_TYPE.AWARDSELECTROOM).transform;
        temp.localPosition = Vector3.zero;
        temp.localScale = Vector3.one;

        UIReStartGame reStartCompont = temp.GetComponent<UIReStartGame>();
        Debuger.Log("RoomID" + m_prizeRoom.RoomID);
        reStartCompont.m_prizeRoom = m_prizeRoom;
        // Unlike the out-of-time path, this panel is filled from GrandPrixMgr's current top score,
        // rank and challenge count instead of the room's stored best.
        reStartCompont.SetReStartGameUI(Singleton<GrandPrixMgr>.Instance().RoomTopScore, Singleton<GrandPrixMgr>.Instance().RoomRank, Singleton<GrandPrixMgr>.Instance().ChallengeNum);
    }

    private void GetPrizeRoomDetailSuccess(object obj)
    {
        if (m_prizeRoom.RoomID == (int)obj)
        {
            // Swaps in RoomMgr's current room object, so later reads and Update's countdown use
            // the refreshed data.
            m_prizeRoom = Singleton<RoomMgr>.Instance().PrizeRoomById(m_prizeRoom.RoomID);
            Debuger.Log("m_prizeRoomm_prizeRoomm_prizeRoomm_prizeRoomdetail====" + m_prizeRoom.detail.awardList.ToString());

            m_prizeRoomDetail = m_prizeRoom.detail;

            //推送房间详情
            if (m_requestDetailType == "roomdetail")
            {
                // The request type set by the last click decides the follow-up: roomdetail opens
                // the description, btntip opens the enter tip, and an empty value only caches the
                // detail.
                _gameMgr.Notify(UIGameMsgType.UINotify_Pop_PrizeRoom_Desc, m_prizeRoom);
            }

            //需要推送提示进入
            else if (m_requestDetailType == "btntip")
            {
                _gameMgr.Notify(UIGameMsgType.UINotify_Pop_PrizeRoom_TipEnter, m_prizeRoom);
            }
        }
    }

    private void OnChangeRoomBottomBar(object obj)
    {
        // Inactive items skip the refresh; their bar is updated again the next time InitItem runs.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (m_prizeRoom.RoomID == (int)obj)
        {
            this.UpdateBottomBar();
        }
    }

    /// <summary>
    /// Hides the bar for the matching room even when the item is inactive, because there is no
    /// activeInHierarchy check here.
    /// </summary>
    private void OnHideRankAndScore(object obj)
    {
        if (m_prizeRoom.RoomID == (int)obj)
        {
            m_bottomBar.gameObject.SetActive(false);
        }
    }

    //改变开赛时间
    private void OnChangeOpenTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // This message carries a whole PrizeRoom, not an int ID, so it is cast to PrizeRoom
        // instead.
        PrizeRoom temp = (PrizeRoom)obj;
        if (m_prizeRoom.RoomID == temp.RoomID)
        {
            // Switches from the digit countdown back to the text info label and shows the new
            // opening time from the message.
            Utils.StateController("01", m_remainTime, m_matchInfo2);

            //信息栏状态
            m_matchInfoLabel1.text = Localization.Get("OpenTime");
            m_matchInfoLabel2.text = temp.OpenTime;
        }
    }

    #endregion

    /// <summary>
    /// Counts down only while RemainTime is positive. Once a frame's subtraction takes it below
    /// zero, no label is written and every later frame skips the block, so the labels keep their
    /// last value.
    /// </summary>
    void Update()
    {
        if (m_prizeRoom == null)
        {
            return;
        }

        if (m_prizeRoom.RemainTime > 0)
        {
            // PrizeRoom is a reference type (it is assigned null), so this subtraction changes the
            // object that anyone else holding it sees.
            m_prizeRoom.RemainTime -= Time.deltaTime;
            if (m_prizeRoom.RemainTime >= 0)
            {
                if (m_prizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN)
                {
                    //如果报名中，开始倒计时
                    if (m_prizeRoom.Status == 2 || m_prizeRoom.Status == 1)
                    {
                        // From 120 seconds up, the timer is shown as mm:ss; below that, a fixed
                        // localized text takes its place.
                        if (m_prizeRoom.RemainTime >= 120)
                        {
                            m_matchInfoLabel1.text = Localization.Get("RemainMatchTime");
                            // For example, 185.7 seconds becomes 185, which is shown as "03:05"
                            // (185/60 = 3, 185%60 = 5, each padded to two digits).
                            m_matchInfoLabel2.text = string.Format("{0}:{1}", (((int)m_prizeRoom.RemainTime) / 60).ToString().PadLeft(2, '0'), (((int)m_prizeRoom.RemainTime) % 60).ToString().PadLeft(2, '0'));
                        }
                        else
                        {
                            m_matchInfoLabel1.text = Localization.Get("RemainMatchTime");
                            m_matchInfoLabel2.text = Localization.Get("RemainMatchTimeLessThan2");
                        }
                    }
                    else if (m_prizeRoom.Status == 3)
                    {
                        m_matchInfoLabel1.text = Localization.Get("ConcludeTime");
                        m_matchInfoLabel2.text = string.Format("{0}:{1}", (((int)m_prizeRoom.RemainTime) / 60).ToString().PadLeft(2, '0'), (((int)m_prizeRoom.RemainTime) % 60).ToString().PadLeft(2, '0'));
                    }
                }

                else if (m_prizeRoom.Type == PrizeMatchType.DEPEND_TIME_OPEN)
                {
                    if (m_prizeRoom.Status == 2)
                    {
                        // Looks up each digit label by path every frame; the paths must match the
                        // prefab's RemainTime children.
                        m_transform.Find("ProgressBg1/Label").GetComponent<UILabel>().text = Localization.Get("WillOpen");
                        // Splits the whole seconds into four digits. For example, 754 gives
                        // 754/600 = 1, (754/60)%10 = 2, (754%60)/10 = 3 and 754%60%10 = 4, which
                        // reads 12:34.
                        m_transform.Find("ProgressBg2/RemainTime/MinuteBg1/Label").GetComponent<UILabel>().text = ((int)m_prizeRoom.RemainTime / 600).ToString();
                        m_transform.Find("ProgressBg2/RemainTime/MinuteBg2/Label").GetComponent<UILabel>().text = (((int)m_prizeRoom.RemainTime / 60) % 10).ToString();
                        m_transform.Find("ProgressBg2/RemainTime/SecondBg1/Label").GetComponent<UILabel>().text = (((int)m_prizeRoom.RemainTime % 60) / 10).ToString();
                        m_transform.Find("ProgressBg2/RemainTime/SecondBg2/Label").GetComponent<UILabel>().text = (((int)m_prizeRoom.RemainTime % 60) % 10).ToString();
                    }
                    else if (m_prizeRoom.Status == 3)
                    {
                        m_matchInfoLabel1.text = Localization.Get("RemainMatchTime");
                        m_matchInfoLabel2.text = string.Format("{0}:{1}", (((int)m_prizeRoom.RemainTime) / 60).ToString().PadLeft(2, '0'), (((int)m_prizeRoom.RemainTime) % 60).ToString().PadLeft(2, '0'));
                    }
                }
                else if (m_prizeRoom.Type == PrizeMatchType.DEPEND_PEOPLE_OPEN)
                {
                    if (m_prizeRoom.Status == 2)
                    {
                        m_matchInfoLabel1.text = Localization.Get("RemainMatchTime");
                        // Full-house rooms show a countdown only at status 2, in the same mm:ss
                        // format as above.
                        m_matchInfoLabel2.text = string.Format("{0}:{1}", (((int)m_prizeRoom.RemainTime) / 60).ToString().PadLeft(2, '0'), (((int)m_prizeRoom.RemainTime) % 60).ToString().PadLeft(2, '0'));
                    }
                }
            }
        }
    }
}
