/*
 * Popup for a novice gift that lists the player's money and a few bag items. Its quick-start
 * button flies each item icon toward the main view's bag, then hides the popup and sends the room
 * quick-start message.
 */
using System.Collections;
using FrameWork;
using UnityEngine;

public class UINoviceAward : UIPopView
{
    public UIItemIcon[] m_items;

    [NguiBufField(new int[] { 0 })]
    private UILabel m_voucherNumLabel;
    [NguiBufField(new int[] { 1 })]
    private UIGrid m_awardGrid;
    [NguiBufField(new int[] { 2 })]
    private Transform m_quickStart;
    [NguiBufField(new int[] { 3 })]
    private Transform m_frame;

    private int m_voucherNum;
    
    void Awake()
    {
        // The NguiBufField-tagged fields are assigned nowhere else in this class, so this call has
        // to come before the click handler uses m_quickStart.
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        Utils.OnClick(m_quickStart.transform, (go) =>
        {
            StartCoroutine(MoveAwardToBag());
        });
    }

    void Start()
    {
        InitAwardList();
    }

    //初始化礼包内容
    void InitAwardList()
    {
        m_voucherNum = Singleton<Bag>.Instance().GetItemNum(8201);
        // The voucher count and a tenth of it fill the localized text, so 25 vouchers give 25 and
        // 2.5.
        m_voucherNumLabel.text = string.Format(Localization.Get("TEXT_NOVICEAWARD_003"), m_voucherNum, m_voucherNum / 10f);

        // Assumes m_items holds at least five icons. Money is shown as an item entry, with its
        // value cast to int.
        m_items[0].Set(new Item(1001, (int)Singleton<GameMgr>.Instance().Self.Money));
        m_items[1].Set(new Item(4011, Singleton<Bag>.Instance().GetItemNum(4011)));
        m_items[2].Set(new Item(4012, Singleton<Bag>.Instance().GetItemNum(4012)));
        m_items[3].Set(new Item(6001, Singleton<Bag>.Instance().GetItemNum(6001)));
        m_items[4].Set(new Item(8201, Singleton<Bag>.Instance().GetItemNum(8201)));
        m_awardGrid.Reposition();
    }

    //打开礼包动画
    IEnumerator MoveAwardToBag()
    {
        // 将框架清掉
        Utils.SetActive(m_frame, false);

        for (int i = 0; i < m_items.Length; i++)
        {
            MoveAndScaleTo(m_items[i].gameObject);
        }
        // Each tween waits 0.5 s and then runs for 1 s, so a 1.7 s wait lets every icon arrive
        // before the popup hides.
        yield return new WaitForSeconds(1.7f);

        this.gameObject.SetActive(false);
        Utils.Notify(UIGameMsgType.UINotify_Room_Quickstart, true);
    }

    void MoveAndScaleTo(GameObject go)
    {
       // Define.HpName picks which main-view component holds the bag position: 1 and 0 each have
       // their own, and any other value uses the V3 view.
       if (Define.HpName == 1)
        {
            var trans = MonoSingleton<UIMgr>.Instance().GetLoad(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1")).transform.GetComponent<UIMainViewV1ZENRATIX>().BagPostion;
            iTween.MoveTo(go, iTween.Hash("position", trans.position, "time", 1f, "easetype", iTween.EaseType.easeInCubic, "delay", 0.5f));
        }
        else if (Define.HpName == 0)
        {
            var trans = MonoSingleton<UIMgr>.Instance().GetLoad(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1")).transform.GetComponent<UIMainViewV1>().BagPostion;
            iTween.MoveTo(go, iTween.Hash("position", trans.position, "time", 1f, "easetype", iTween.EaseType.easeInCubic, "delay", 0.5f));
        }
        else
        {
            var trans = MonoSingleton<UIMgr>.Instance().GetLoad(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1")).transform.GetComponent<UIMainViewV3>().BagPostion;
            iTween.MoveTo(go, iTween.Hash("position", trans.position, "time", 1f, "easetype", iTween.EaseType.easeInCubic, "delay", 0.5f));
        }

        iTween.ScaleTo(go, iTween.Hash("scale", Vector3.one * 0.4f, "time", 1f, "easetype", iTween.EaseType.easeInCubic, "delay", 0.5f));
    }
}
