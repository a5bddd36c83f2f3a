/*
 * Shows the end-of-fight panel, success or failure, once two separate events have both arrived.
 * RoomEndMsg reports that the fight ended, and AwardMessage delivers the server's rank and reward
 * JSON. ShowEndView builds a view only when both flags are set, so the two events may come in
 * either order. The success view fills a grid of pooled item icons and plays a particle burst,
 * while the failure view shows coins, rank and boss name. Confirming resets the panel, quits the
 * room and broadcasts UINotify_Close_BossRoom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using FrameWork;
using SimpleJson;

public class UIBossRoomEndView : MonoBehaviour
{
    #region 成员

    public Transform m_awardItem;
    //-------------胜利界面--------------
    Transform m_success;
    UIGrid m_successBottomLabel;//装载奖励的ui
    Transform m_successBossSuccess;//boss成功打死
    Transform m_successButton;//确定离开按钮
    Transform m_shareButton;//分享按钮

    //--------------失败界面--------------
    Transform m_failButton;//确定离开按钮
    Transform m_mingCiLabel;//名次
    ParticleSystem m_bossSuccessParticleSystem;//星星爆炸特效
    Transform m_dark;//灰色
    //-------------失败界面---------------
    Transform m_fail;
    UILabel m_failPaiMing;
    UILabel m_failJiangLi;
    UILabel m_failBossName;

    //-------------消息参数--------------
    public bool m_playerIsSuccess;//胜利还是失败
    public int m_bossID;//bossID
    /// <summary>
    /// Coins come from award key "1001", with -1 passed as the fallback; a message without Award
    /// keeps the previous value.
    /// </summary>
    int m_jingBi;//金币
    int m_ruChangQuan;//入场券
    int m_rank;//名次

    //---------消息等待变量Begin---------
    bool m_awardMsgComing;//奖励消息已附到
    bool m_waitForAward;
    //---------消息等待变量End---------

    //---------奖励内容Begin---------
    List<Item> m_awardItemStringList = new List<Item>();
    /// <summary>
    /// Pool of clones of m_awardItem; DestoryAll runs before each fill and on each reset, so icons
    /// from an earlier fight are removed.
    /// </summary>
    Utils.SimplePool<UIItemIcon> mPool;
    #endregion

    void Awake()
    {
        mPool = new Utils.SimplePool<UIItemIcon>(m_awardItem);

        m_dark = transform.Find("dark");

        //success
        m_success = transform.Find("BossSuccess");
        m_successBossSuccess = transform.Find("BossSuccess/BossSuccess");
        m_successBottomLabel = transform.Find("BossSuccess/BottomLabel").GetComponent<UIGrid>();
        m_mingCiLabel = m_successBossSuccess.Find("MingCiLabel");
        m_bossSuccessParticleSystem = m_success.Find("Particle").GetComponent<ParticleSystem>();
        m_bossSuccessParticleSystem.Stop();
        m_successButton = m_success.Find("EnsureButton");
        m_shareButton = m_success.Find("ShareButton");

        m_fail = transform.Find("BossFail");
        m_failJiangLi = m_fail.Find("JinBiJiangLi/Value").GetComponent<UILabel>();
        m_failPaiMing = m_fail.Find("PaiMing/Value").GetComponent<UILabel>();
        m_failButton = m_fail.Find("EnsureButton");
        m_failBossName = m_fail.Find("BossTaoZou/BossNameLabel").GetComponent<UILabel>();

        //fail
        m_fail.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Each activation starts with neither event received.
        m_awardMsgComing = false;
        m_waitForAward = false;
    }


    #region 失败界面
    void InitFailView(bool hasPass, int bossId)
    {
        m_fail.gameObject.SetActive(true);
        m_success.gameObject.SetActive(false);
        m_dark.gameObject.SetActive(true);
        Utils.OnClick(m_failButton, OnEnsure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_failJiangLi.text = m_jingBi.ToString();
        m_failPaiMing.text = m_rank.ToString();
        // Boss id 2001 maps to the first name key, and any other id to the second.
        m_failBossName.text = bossId == 2001 ? "TEXT_BOSSNAME_01" : "TEXT_BOSSNAME_02";
    }
    #endregion
    #region 消息到来、产生UI消息
    public void AwardMessage(System.Object objs)
    {
        // Activated first because Unity will not start a coroutine on an inactive object.
        transform.gameObject.SetActive(true);
        JsonObject awardMessgae = (JsonObject)objs;
        StartCoroutine(AwardMessageDelay(awardMessgae));
    }
    /// <summary>
    /// 得到奖励消息delay
    /// </summary>
    /// <returns></returns>
    IEnumerator AwardMessageDelay(JsonObject objMsg)
    {
        Debuger.Log("Boss奖励消息已经到来" + objMsg);
        //加2s的延迟
        yield return new WaitForSeconds(2.0f);

        JsonObject message = objMsg;
        //名次
        m_rank = Convert.ToInt32(message["rank"]);
        //所有的奖励
        m_awardItemStringList.Clear();
        // The list is cleared first, so a message without Award shows no items; items and coins
        // both come from the same Award object.
        if (message.ContainsKey("Award"))
        {
            JsonObject A = message["Award"] as JsonObject;
            m_awardItemStringList = Item.CreateItemListFromJson(A);

            m_jingBi = Utils.GetInt(A, "1001", -1);
        }

        // Sets the award half of the pair; ShowEndView waits until RoomEndMsg has also set
        // m_waitForAward.
        m_awardMsgComing = true;
        ShowEndView();
    }

    void ShowEndView()
    {
        Debuger.Log("Show m_awardMsgComing:" + m_awardMsgComing + "  m_waitForAward:" + m_waitForAward);
        //控制不能播着
        if (m_awardMsgComing == true && m_waitForAward == true)
        {
            // Example: RoomEndMsg comes first and its ShowEndView call returns early; two seconds
            // after AwardMessage, the coroutine sets the other flag and this branch runs.
            transform.gameObject.SetActive(true);
            if (m_playerIsSuccess)
            {
                Debuger.Log("SUCCESS!!!!!!!!!!!!!!!!!!!!!!!!!");
                InitSuccessView(true);
            }
            else
            {
                Debuger.Log("FAIL!!!!!!!!!!!!!!!!!!!!!!!!!");
                InitFailView(false, m_bossID);
            }
        }
    }
    #endregion


    /// <summary>
    /// roomEnd
    /// </summary>
    public void RoomEndMsg()
    {
        // May be called before or after AwardMessage; whichever comes second shows the panel.
        m_waitForAward = true;
        ShowEndView();
        //初始化视图，展示给玩家看

    }
    #region 胜利、失败视图
    void InitSuccessView(bool hasPass)
    {
        //胜利
        m_playerIsSuccess = true;
        m_fail.gameObject.SetActive(false);
        m_success.gameObject.SetActive(true);
        m_dark.gameObject.SetActive(true);
        m_shareButton.gameObject.SetActive(false);//暂时关闭
        Utils.OnClick(m_successButton, OnEnsure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_shareButton, OnShare, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_success.gameObject.SetActive(true);
        m_mingCiLabel.GetComponent<UILabel>().text = m_rank.ToString();
        //---------坐标动画Begin---------

        Utils.GetAllComponents<TweenScale>(m_successBossSuccess).ForEach(ts => { ts.Replay(); });
        //---------坐标动画End---------

        //---------奖励物质列表填充ui Begin---------
        mPool.DestoryAll();
        foreach (var item in m_awardItemStringList)
        {
            // Only existing items with a positive count get an icon, named by template id;
            // Reposition then lays out the grid's children.
            if (item.IsExist && item.Num > 0)
            { 
                mPool.Create(item.ItemTemplateId.ToString(), m_successBottomLabel.transform).Set(item, true);
            }
        }
        m_successBottomLabel.Reposition();
        //---------奖励物质列表填充ui End---------

        //----------播放特效---------
        m_bossSuccessParticleSystem.Stop();
        // Stopping first makes Play restart the burst from its start even if it is still running.
        m_bossSuccessParticleSystem.Play();

        // playerScore is UIBossRoomRank's static list, cleared here so a finished fight leaves no
        // stale ranking.
        UIBossRoomRank.playerScore.Clear();
    } 


    void OnShare(GameObject obj)
    {
        m_shareButton.gameObject.SetActive(false);
        MonoSingleton<ShareSdkUtils>.Instance().CurrentScreenImage();
    }


    void OnEnsure(GameObject button)
    {
        //------------复原眼前UI Begin-----------
        m_shareButton.gameObject.SetActive(true);
        mPool.DestoryAll();
        m_fail.gameObject.SetActive(false);
        m_success.gameObject.SetActive(false);
        m_dark.gameObject.SetActive(false);
        //------------复原眼前UI End-----------
        Singleton<GameMgr>.Instance().QuitRoom();
        // UIBossRoom relays this message to an end view's CloseBossRoom, which hides the panels
        // again.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Close_BossRoom); 
        // Cleared last so the next fight needs both events again.
        m_awardMsgComing = false;
        m_waitForAward = false;
    }

    /// <summary>
    /// Same reset as OnEnsure but without leaving the room or notifying; OnDisable runs it every
    /// time the panel is turned off.
    /// </summary>
    void AndroidBackRegisterEvent_CloseRoom()
    {
        //复原眼前UI
        m_shareButton.gameObject.SetActive(true);
        mPool.DestoryAll();
        m_fail.gameObject.SetActive(false);
        m_success.gameObject.SetActive(false);
        m_dark.gameObject.SetActive(false);
        m_awardMsgComing = false;
        m_waitForAward = false;
    }

    public void CloseBossRoom(System.Object obj)
    {
        //触发此函数场景为 ：直接离开boss房间，准备相关UI关闭
        mPool.DestoryAll();
        // Unlike the other resets, this leaves the share button and both flags unchanged.
        m_fail.gameObject.SetActive(false);
        m_success.gameObject.SetActive(false);
        m_dark.gameObject.SetActive(false);
    }
    #endregion
    void OnDisable()
    {
        AndroidBackRegisterEvent_CloseRoom();
    } 
}
