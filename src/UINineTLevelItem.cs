/*
 * Renders one floor of a tower list: the floor title, a finished mark and, on king floors, an
 * award box whose look and behaviour follow the player's award status for that floor in
 * NineTowerMgr. Unfinished boxes show the award list while pressed, and finished boxes claim
 * through GetAward, whose callback switches the box to gained. Awake binds the fields and builds
 * the icon pool, so it must run before InitView.
 */
using UnityEngine;
using System.Collections.Generic;
using FrameWork;

public class UINineTLevelItem : MonoBehaviour
{
    [NguiBufField(0)]UILabel m_labLayer1;
    [NguiBufField(1)]UILabel m_labLayer2;
    [NguiBufField(2)]Transform m_tfFinish;
    [NguiBufField(3)]Transform m_tfKingLev;
    [NguiBufField(4)]Transform m_tfboxGained;
    [NguiBufField(5)]Transform m_tfboxFinished;
    [NguiBufField(6)]Transform m_tfboxUnFinished;
    [NguiBufField(7)]Transform m_tfAwardDes;
    [NguiBufField(8)]UISimpleItemIcon m_scriptAward;
    [NguiBufField(9)]Transform m_tfboxBtn;
    [NguiBufField(10)]UIGrid m_gridAward;
    [NguiBufField(11)]Transform m_tfAward;
    private NineTwTemplate m_ntItem;
    private NineTowerSelfInfo m_selfInfo;
    /// <summary>
    /// Pool of award icons cloned from m_scriptAward, cleared and refilled by InitAwardView.
    /// </summary>
    Utils.SimplePool<UISimpleItemIcon> m_AwardPool;
    /// <summary>
    /// Set only when the box is in the finished state; RefreshView clears it, so clicks after a
    /// claim send nothing.
    /// </summary>
    private bool m_canClick;
    public void InitView(NineTwTemplate ntItem)
    {
        m_ntItem = ntItem;
        // Both labels get the same floor text, built from TemplateId through NumToChina.
        string _lev = string.Format("第{0}层", Utils.NumToChina(m_ntItem.TemplateId));
        m_labLayer1.text = _lev;
        m_labLayer2.text = _lev;
        Utils.SetActive(m_tfKingLev, m_ntItem.IsKingLevel);
        Utils.SetActive(m_tfAward, m_ntItem.IsKingLevel);

        m_selfInfo = Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf;

        // Floors below CurrenLayer are marked finished, e.g. CurrenLayer 5 marks floors 1 to 4.
        // Without self info the threshold is 1.
        Utils.SetActive(m_tfFinish, m_ntItem.TemplateId < (m_selfInfo == null ? 1 : m_selfInfo.CurrenLayer));

        if(m_ntItem.IsKingLevel)
        {
            // Missing self info or a CurrenLayer of -1 is shown as an unfinished box with an award
            // preview. When AwardStatus has no entry for this floor, no box state is set here.
            if (m_selfInfo != null && m_selfInfo.CurrenLayer != -1)
            {
                if (m_selfInfo.AwardStatus.ContainsKey(m_ntItem.TemplateId))
                {
                    Utils.SetActive(m_tfboxGained, m_selfInfo.AwardStatus[m_ntItem.TemplateId] == NineAwardStatus.Gained);
                    Utils.SetActive(m_tfboxFinished, m_selfInfo.AwardStatus[m_ntItem.TemplateId] == NineAwardStatus.Finish);
                    Utils.SetActive(m_tfboxUnFinished, m_selfInfo.AwardStatus[m_ntItem.TemplateId] == NineAwardStatus.UnFinish);

                    if (m_selfInfo.AwardStatus[m_ntItem.TemplateId] == NineAwardStatus.UnFinish)
                    {
                        InitAwardView(m_ntItem.Award);
                        // Pressing shows the award description and releasing hides it; the grid is
                        // repositioned each time so the icons lay out while visible.
                        UIEventListener.Get(m_tfboxBtn.gameObject).onPress = delegate(GameObject bt, bool b)
                        {
                            Utils.SetActive(m_tfAwardDes, b);
                            m_gridAward.Reposition();
                        };
                    }
                    else if (m_selfInfo.AwardStatus[m_ntItem.TemplateId] == NineAwardStatus.Finish)
                    {
                        m_canClick = true;
                        Utils.OnClick(m_tfboxBtn, GetAward, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                    }
                }
            }
            else
            {
                Utils.SetActive(m_tfboxGained, false);
                Utils.SetActive(m_tfboxFinished, false);
                Utils.SetActive(m_tfboxUnFinished, true);
                InitAwardView(m_ntItem.Award);
                UIEventListener.Get(m_tfboxBtn.gameObject).onPress = delegate(GameObject bt, bool b)
                {
                    Utils.SetActive(m_tfAwardDes, b);
                    m_gridAward.Reposition();
                };
            }
        }
        // The description always starts hidden, whatever the box state.
        Utils.SetActive(m_tfAwardDes, false);
    }

    void RefreshView()
    {
        // Clears the flag first so the box can't be claimed twice, then swaps the finished box for
        // the gained box.
        m_canClick = false;
        Utils.SetActive(m_tfboxFinished, false);
        Utils.SetActive(m_tfboxGained, true);
        
    }

    void GetAward(object obj)
    {
        if (m_canClick)
        {
            Singleton<NineTowerMgr>.Instance().GetLayerAward(m_ntItem.TemplateId, () => 
            {
                RefreshView();
            });
        }
    }

    void InitAwardView(List<Item> award)
    {
        // Icons from an earlier call are cleared first. Each award gets an icon named by its index
        // and drawn at size 72.
        m_AwardPool.DestoryAll();
        for (int i = 0; i < award.Count; i++)
        {
            var item =m_AwardPool.Create(i, m_gridAward.transform, Vector3.zero, i.ToString());
            item.InitView(award[i], 72, 0, false);
        }
        m_gridAward.Reposition();
    }

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_AwardPool = new Utils.SimplePool<UISimpleItemIcon>(m_scriptAward.transform);
    }
}
