/*
 * Turns Activity1026Info.RankArr into rows for a UIActiveRank list each time the page is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rank1026Page : MonoBehaviour
{
    [SerializeField]
    private UIActiveRank UIActiveRank;

    private void Awake()
    {
    }

    private void Init()
    {
        List<User1026Info> rankArr = Singleton<Activity1026Info>.Instance().RankArr;
        List<ActiveMgr.RankItem> args = new List<ActiveMgr.RankItem>();
        for (int i = 0; i < rankArr.Count; i++)
        {
            User1026Info info = rankArr[i];
            // Eight strings per row in this order: nickname, level, VIP icon, VIP number,
            // lucky-value icon, lucky value, award icon, and "x" plus the award count; the row is
            // keyed by the entry's rank.
            List<string> item = new List<string> {
                info.NickName,
                info.Level.ToString(),
                Utils.GetVipIcon(info.Vip),
                info.Vip.ToString(),
                "icon_xingyunzhi",
                info.LuckyValue.ToString(),
                info.Award.Icon,
                "x" + info.Award.Num.ToString()
            };
            args.Add(new ActiveMgr.RankItem(info.Rank, item));
        }
        this.UIActiveRank.Init(args, true);
    }

    private void OnEnable()
    {
        this.Init();
    }

    private void Update()
    {
    }
}
