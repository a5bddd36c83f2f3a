/*
 * Page for the 1016 exchange activity. InitView fetches the activity JSON through ActiveMgr and
 * lets Activity1016Info parse it. The page then fills the logo, numbered rules and time, plus one
 * pooled Activity1016RankItem per condition. The pools are created in Awake, so InitView must run
 * after Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIActivityPage1016 : UIActiveBase
{
    [SerializeField]
    private UITexture mTexLogo;
    [SerializeField]
    private UILabel mActiveTime;
    [SerializeField]
    private Transform mRank1016Item;
    [SerializeField]
    private UIGrid mGrid;
    [SerializeField]
    private Transform mMaterialInfoItem;

    private Utils.SimplePool<Activity1016RankItem> mRank1016ItemPool;
    private Utils.SimplePool<MaterialItem> mMaterialInfoItemPool;

    /// <summary>
    /// Replaced by the id passed to InitView.
    /// </summary>
    private int mActiveId = 1016;

    private void Awake()
    {
        mRank1016ItemPool = new Utils.SimplePool<Activity1016RankItem>(mRank1016Item);
        mMaterialInfoItemPool = new Utils.SimplePool<MaterialItem>(mMaterialInfoItem);
    }
   
    public override void InitView(int activeId)
    {
        mActiveId = activeId;
        InitData(null);
    }

    private void InitData(object obj)
    {
        // Rows are cleared before the asynchronous fetch, so the grid is empty until the response
        // arrives.
        mRank1016ItemPool.DestoryAll();
        Singleton<ActiveMgr>.Instance().GetActiveInfo(mActiveId, delegate (SimpleJson.JsonObject json)
        {
            Singleton<Activity1016Info>.Instance().InitActivity1016Info(json, delegate(Activity1016Info activity1016Info)
            {
                LuaUtils.AddNetPic(mTexLogo.transform, activity1016Info.LogoImage);

                string desc = string.Empty;

                for (int i = 0; i < activity1016Info.Desc.Count; ++i)
                {
                    // Rules are numbered from 1; for example, two entries A and B give
                    // "1、A\n2、B\n".
                    desc += (i + 1) + "、" + activity1016Info.Desc[i] + "\n";
                }

                SetRule(desc);

                mActiveTime.text = activity1016Info.ActiveTime;

                List<ConditionItem> mList = activity1016Info.ConditionList;
                for (int i = 0; i < mList.Count; i++)
                {
                    Activity1016RankItem item = mRank1016ItemPool.Create(i, mGrid.transform, Vector3.zero, i.ToString());
                    item.Init(i);
                    Utils.SetActive(item, true);
                }

                mGrid.Reposition();
                // The scroll reset requires the grid's parent to carry a UIScrollView.
                mGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            });
        });
    }

}
