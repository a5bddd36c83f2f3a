/*
 * Builds the main flip-card page from the Activity1026Info singleton: cost and score labels, the
 * button set, one FlipCard1026Item per position, a record list and a scrolling lucky-player feed.
 * Init rebuilds all of it from the current singleton state and runs on every enable. When the
 * activity-changed notification arrives, UpdateData fetches the activity info again and calls Init
 * once it is parsed. Flip requests go to the singleton, and single flips are routed through a
 * notification so the matching card item sends them.
 */
using FrameWork;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;

public class FlipCard1026Page : MonoBehaviour
{
    [SerializeField]
    private UILabel mCostName;
    [SerializeField]
    private UILabel mMyScore;
    [SerializeField]
    private UILabel mMyLucky;
    [SerializeField]
    private Transform mFlipCard1026Item;
    [SerializeField]
    private UIGrid mGrid;
    [SerializeField]
    private Transform mRefreshBtn;
    [SerializeField]
    private Transform mOneKeyBtn;
    [SerializeField]
    private UISprite mCostSp;
    [SerializeField]
    private Transform mNew;
    [SerializeField]
    private Transform mOneKeyBtnTrue;
    [SerializeField]
    private UILabel m_labCostAndRemainOneKey;
    [SerializeField]
    private Transform mFlipOneBtn;
    [SerializeField]
    private UILabel m_labCostAndRemainOnce;
    [SerializeField]
    private List<UIActiveRank> mUIActiveRankList;
    [SerializeField]
    private UIAutoScro m_autoSco;
    /// <summary>
    /// Pool of card items cloned from the mFlipCard1026Item template; Init clears and refills it.
    /// </summary>
    private Utils.SimplePool<FlipCard1026Item> mFlipCardPool;

    private void Awake()
    {
        this.mFlipCardPool = new Utils.SimplePool<FlipCard1026Item>(this.mFlipCard1026Item);
        Utils.OnClick(this.mRefreshBtn, new UIEventListener.VoidDelegate(this.OnRefresh), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Only mOneKeyBtnTrue gets a click handler; Init shows mOneKeyBtn in its place once all
        // cards are flipped.
        Utils.OnClick(this.mOneKeyBtnTrue, new UIEventListener.VoidDelegate(this.OnOneKey), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mFlipOneBtn, new UIEventListener.VoidDelegate(this.OnFlipOne), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Activity_Changed, this, new NotifyCallBack(this.UpdateData));
    }

    private void OnFlipOne(GameObject go)
    {
        // Picks the first position in list order whose Status is false and broadcasts its
        // PositionId, so the FlipCard1026Item holding that id sends the request; if every position
        // is flipped nothing happens.
        List<Active1026AwardItem> position = Singleton<Activity1026Info>.Instance().Position;
        for (int i = 0; i < position.Count; i++)
        {
            if (!position[i].Status)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Activity_FlipCard, position[i].PositionId);
                return;
            }
        }
    }

    private void UpdateData(object obj)
    {
        // Fetches fresh info for the activity id, lets the singleton parse it, and rebuilds the
        // page in the completion callback so the view reads the updated state.
        Singleton<ActiveMgr>.Instance().GetActiveInfo(Singleton<Activity1026Info>.Instance().ActivityID, json => Singleton<Activity1026Info>.Instance().InitActivity1026Info(json, delegate (Activity1026Info activity1026Info) {
            this.Init();
        }));
    }

    private void OnOneKey(GameObject go)
    {
        if (Singleton<Activity1026Info>.Instance().IsFlipAllCard)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("刷新后再进行翻牌", new string[0]);
        }
        else
        {
            // Flips all remaining cards at once; the position argument is fixed at 1 for this flip
            // type.
            Singleton<Activity1026Info>.Instance().RequestFlipCard(Active1026FlipType.ALL, 1, delegate (bool result, List<Item> awardList)
            {
            });
        }
    }

    private void OnRefresh(GameObject go)
    {
        Singleton<Activity1026Info>.Instance().RequestRefresh(delegate (bool result, JsonObject json)
        {
        });
    }

    private void OnEnable()
    {
        this.Init();
    }

    private void Init()
    {
        // Clears the previous cards first, so repeated calls from OnEnable and UpdateData do not
        // stack duplicate cards.
        this.mFlipCardPool.DestoryAll();
        this.InitBroadcast();
        // Each counter reads cost over remaining balance, e.g. a cost of 10 with 250 left shows
        // "10/250"; if either item is null the label keeps its old text.
        if ((Singleton<Activity1026Info>.Instance().Cost != null) && (Singleton<Activity1026Info>.Instance().RemainCost != null))
        {
            this.m_labCostAndRemainOnce.text = Singleton<Activity1026Info>.Instance().Cost.Num + "/" + Singleton<Activity1026Info>.Instance().RemainCost.Num;
        }
        if ((Singleton<Activity1026Info>.Instance().ContitueCost != null) && (Singleton<Activity1026Info>.Instance().RemainCost != null))
        {
            this.m_labCostAndRemainOneKey.text = Singleton<Activity1026Info>.Instance().ContitueCost.Num + "/" + Singleton<Activity1026Info>.Instance().RemainCost.Num;
        }
        // The refresh and flip-one buttons swap: refresh shows only when every card is flipped,
        // flip-one only while some remain.
        Utils.SetActive(this.mRefreshBtn, Singleton<Activity1026Info>.Instance().IsFlipAllCard);
        Utils.SetActive(this.mFlipOneBtn, !Singleton<Activity1026Info>.Instance().IsFlipAllCard);
        this.mMyLucky.text = Singleton<Activity1026Info>.Instance().LuckyValue.ToString();
        this.mMyScore.text = Singleton<Activity1026Info>.Instance().RemainCost.Num.ToString();
        bool isFlipAllCard = Singleton<Activity1026Info>.Instance().IsFlipAllCard;
        // The same swap for the one-key buttons: the plain one while all are flipped, the
        // clickable one otherwise.
        Utils.SetActive(this.mOneKeyBtn, isFlipAllCard);
        Utils.SetActive(this.mOneKeyBtnTrue, !isFlipAllCard);
        Item item = Singleton<Activity1026Info>.Instance().ContitueCost;
        // The cost sprite and the flip-one icon both use the continuous cost item's icon.
        Utils.SetIcon(this.mCostSp, item, 0x46);
        this.mCostName.text = "我的" + Singleton<ActiveMgr>.Instance().GetIconName(Singleton<Activity1026Info>.Instance().ContitueCost.ItemTemplateId);
        this.mOneKeyBtnTrue.Find("Label").GetComponent<UILabel>().text = "一键领取";
        // Children named "Label", "new" and "Sprite" are found by name, so they must exist under
        // these buttons.
        Utils.SetActive(this.mOneKeyBtnTrue.Find("new"), Singleton<Activity1026Info>.Instance().OneKeyNewDot);
        this.mOneKeyBtn.Find("Label").GetComponent<UILabel>().text = "一键领取";
        Utils.SetIcon(this.mFlipOneBtn.Find("Sprite").GetComponent<UISprite>(), item, 0x46);
        this.mFlipOneBtn.Find("Label").GetComponent<UILabel>().text = "翻一张";
        Utils.SetActive(this.mFlipOneBtn.Find("new"), Singleton<Activity1026Info>.Instance().OnceKeyNewDot);
        // One card per position, named by its index; each card reads its own data from Position[i]
        // in its Init.
        for (int i = 0; i < Singleton<Activity1026Info>.Instance().Position.Count; i++)
        {
            FlipCard1026Item item2 = this.mFlipCardPool.Create(i, this.mGrid.transform, Vector3.zero, i.ToString());
            item2.Init(i);
            Utils.SetActive(item2, true);
        }
        // Lays out the cards after all of them have been added.
        this.mGrid.Reposition();
    }

    private void InitBroadcast()
    {
        List<string> item;
        List<ActiveMgr.RankItem> args = new List<ActiveMgr.RankItem>();
        // Each record becomes a row of four strings: the time with its space turned into a line
        // break (a date and a time on two lines), the award icon, "x" plus the formatted award
        // count, and the lucky value.
        List<User1026Info> awardListRecord = Singleton<Activity1026Info>.Instance().AwardListRecord;
        for (int i = 0; i < awardListRecord.Count; i++)
        {
            User1026Info info = awardListRecord[i];
            item = new List<string> {
                info.Time.Replace(" ", "\n")
            };
            Item award = info.Award;
            item.Add(award.Icon);
            item.Add("x" + Utils.FormartGoldNum(award.Num));
            item.Add(info.LuckyValue.ToString());
            args.Add(new ActiveMgr.RankItem(4, item));
        }
        // Records fill the first rank list; the lucky-player list then feeds the auto-scroll strip
        // with each player's name and award.
        this.mUIActiveRankList[0].Init(args, true);
        List<User1026Info> luckyList = Singleton<Activity1026Info>.Instance().LuckyList;
        List<AutoScrollData> datas = new List<AutoScrollData>();
        for (int j = 0; j < luckyList.Count; j++)
        {
            User1026Info info2 = luckyList[j];
            Item item3 = info2.Award;
            AutoScrollData item4 = new AutoScrollData {
                PName = info2.NickName,
                award = item3
            };
            datas.Add(item4);
        }
        this.m_autoSco.InitView(datas, 5, 0x35, 1f);
    }

    private void Update()
    {
    }
}
