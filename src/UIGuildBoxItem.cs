/*
 * Shows one guild mission box in one of three states and reacts to clicks according to that state.
 * InitView looks up the box template, stores the player's guild exp and picks the state through
 * getIndex. ChangeView then shows only the matching state node. State 0 opens a tip listing the
 * rewards, state 1 requests the reward from GuildMgr and switches to state 2 on success, and state
 * 2 only shows an already-claimed popup. InitView has to run before the first click, since every
 * path reads the template.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 联盟任务箱子画面
///
/// </summary>
public class UIGuildBoxItem : MonoBehaviour 
{
    [NguiBufField(0)] Transform m_tfboxStatus0;
    [NguiBufField(1)] Transform m_tfboxStatus1;
    [NguiBufField(2)] Transform m_tfboxStatus2;

    [NguiBufField(3)] Transform m_tfboxBtn;
    [NguiBufField(4)] Transform m_tfTip;
    [NguiBufField(5)] UIGrid m_TipAwardGrid;
    [NguiBufField(6)] Transform m_tfBoxTipAwardItem;
    [NguiBufField(7)] Transform m_tfTipCancel;


    /// <summary>
    /// 0 means not enough exp, 1 means claimable and 2 means already claimed. It is also the index
    /// into m_tfboxStatus.
    /// </summary>
    private int _boxStatus;
    int m_playerGuildExp;
    Transform[] m_tfboxStatus;
    TaskBoxTemplate m_itTaskBox;
    Utils.SimplePool<UISimpleItemIcon> m_awardPool;

    public void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // 给界面上按钮绑定对应的执行函数
       Utils.OnClick(transform, OnBoxBtn);
        // Order matters: element i is the node shown for state i.
        m_tfboxStatus = new[] {
            m_tfboxStatus0,
            m_tfboxStatus1,
            m_tfboxStatus2
        };

        m_awardPool = new Utils.SimplePool<UISimpleItemIcon>(m_tfBoxTipAwardItem);
    }
    private void OnCloseTip(UnityEngine.Object obj)
    {
        Utils.SetActive(m_tfTip, false);
    }
    public void InitAward()
    {
        m_awardPool.DestoryAll();
        // The cancel handler is bound again each time the tip opens, and old award icons are
        // cleared first.
        Utils.OnClick(m_tfTipCancel, OnCloseTip);
        foreach (var item in m_itTaskBox.Awards)
        {
            var ta = m_awardPool.Create(item.ItemTemplateId.ToString(), m_TipAwardGrid.transform,
                Vector3.zero, item.ItemTemplateId.ToString());
            ta.InitView(item, 48, 1, false);
        }

        m_TipAwardGrid.Reposition();
    }

    private void OnGetBoxAward()
    {
        GetComponent<BoxCollider>().enabled = false;//至获取到数据之前锁住宝箱，防止短时间切换不断连接服务器的情况，网络不好的情况服务端的数据需要逐条解析。
        GuildMgr.Instance().GetMissionBoxAward(m_itTaskBox.TemplateId, delegate(bool IsGetBoxAward)
        {
            // The collider is enabled again whatever the result. The state changes only on
            // success.
            GetComponent<BoxCollider>().enabled = true;
            if (IsGetBoxAward)
            {
                //获取成功切换状态
                _boxStatus = 2;//已获取
                ChangeView();

                UIPopsMgr.Instance().CreateAwardPop(m_itTaskBox.Awards);
            }
        });
    }
    void OnBoxBtn(object obj)
    {
        switch (_boxStatus)
        {
            case 0:
                Utils.SetActive(m_tfTip, true);
                InitAward();
                break;
            case 1:
                OnGetBoxAward();
                break;
            case 2:
                UIPopsMgr.Instance().CreateNormalPop("POPS_GUILD_BOXGAINED");
                break;
        }
    }
    /// <summary>
    /// 初始化对象箱子的id
    /// </summary>
    public void InitView(int id,int _status, ulong playerExp)
    {
        // The ulong exp is cast to int before it is compared with the template's Exp.
        m_playerGuildExp = (int)playerExp;
        m_itTaskBox = TemplateMgr<TaskBoxTemplateMgr, TaskBoxTemplate>.Dic[id];
        getIndex(_status);
    }
    void getIndex(int curStatus)
    {
        // A status of 1 means claimed. Otherwise exp decides: exp 120 against a box needing 100
        // gives state 1, and exp 80 gives state 0.
        if (curStatus == 1) //逻辑处理获取显示的不同状态 
        {
            _boxStatus = 2;
        }
        else if (m_playerGuildExp >= m_itTaskBox.Exp)
        {
            _boxStatus = 1;
        }
        else
        {
            _boxStatus = 0;
        }
        ChangeView();
    }

    void ChangeView()
    {
        for (int i = 0; i < m_tfboxStatus.Length; i++)
        {
            if (i == _boxStatus)
            {
                Utils.SetActive(m_tfboxStatus[i], true);
            }
            else
            {
                Utils.SetActive(m_tfboxStatus[i], false);
            }
            // Each state change also hides the tip and writes the required exp into the Label
            // child of every state node.
            Utils.SetActive(m_tfTip, false);
            m_tfboxStatus[i].Find("Label").GetComponent<UILabel>().text = m_itTaskBox.Exp.ToString();
        }
    }
}
