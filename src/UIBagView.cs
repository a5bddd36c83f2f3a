/*
 * Keeps the bag's currency labels current. Money, diamonds and exchange points are redrawn on
 * enable, and on money, diamond or new-item notices that arrive while the view is active. The two
 * Buy buttons open the recharge view with argument 1 for money and 2 for diamonds.
 */
using UnityEngine;
using FrameWork;


[AddComponentMenu("Game/UIBagView")]
public class UIBagView : MonoBehaviour
{
    private Transform m_transform;

    private Transform m_playerFortune;

    private UILabel m_money;
    private UILabel m_diamod;
    private UILabel m_yuka;

    // Use this for initialization
    void Awake()
    {
        m_transform = transform;
        m_playerFortune = m_transform.Find("Fortune");

        m_money = m_playerFortune.Find("Money/Num").GetComponent<UILabel>();
        m_diamod = m_playerFortune.Find("Diamod/Num").GetComponent<UILabel>();
        m_yuka = m_playerFortune.Find("yuka/Num").GetComponent<UILabel>();
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Money, this, OnFreshInfo);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Diamond, this, OnFreshInfo);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_New_Item, this, OnFreshInfo);

        // Fills the labels right away; OnFreshInfo skips the update if the object is not yet
        // active in the hierarchy.
        OnFreshInfo(null);

        Utils.OnClick(m_playerFortune.Find("Money/Buy"), delegate (GameObject go)
        {
            Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, 1);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_playerFortune.Find("Diamod/Buy"), delegate (GameObject go)
        {
            Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, 2);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnEnable()
    {
        InitView();
    }

    /// <summary>
    /// 更新界面显示
    /// </summary>
    /// <param name="obj"></param>
    void OnFreshInfo(object obj)
    {

        // Inactive views ignore notices, and OnEnable redraws them when they are shown again.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        InitView();
    }

    void InitView()
    {
        Player self = Singleton<GameMgr>.Instance().Self;
        m_money.text = Utils.FormartGoldNum(self.Money);
        m_diamod.text = Utils.FormartGoldNum(self.Diamond);
        // Exchange points are shown as a plain number, while money and diamonds go through
        // FormartGoldNum.
        m_yuka.text = self.ExchangePoint.ToString();
    }
}
