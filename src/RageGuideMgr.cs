/*
 * Records in PlayerPrefs which user ids have already seen each rage-skill guide. Each guide key
 * stores a count under its own name and one uid per index under the name followed by the index.
 * CheckAcount reloads all five lists into AccountDic before each lookup, and SetGuideData appends
 * only uids not yet recorded.
 */
using System.Collections.Generic;
using UnityEngine;

public class RageGuideMgr : Singleton<RageGuideMgr>
{
    public const string RAGEGUIDEUI = "rageGuide_UI";
    public const string RAGEGUIDESCENCE = "rageGuide_scenes";
    public const string RAGEGUIDEUPSTARSCENES = "rageGuideUpstar_scenes";
    public const string RAGEGUIDEUPSTARSELECT = "rageGuideUpStar_select";
    public const string RAGEGUIDEUPSTARUI = "rageGuideUpStar_UI";
    const string GUIDETOTALNUM = "guideTotalNum";
    const string GUIDEEACHNUM = "guideEachNum";
    private Dictionary<string, List<int>> AccountDic = new Dictionary<string, List<int>>();
    private List<string> GuideList = new List<string> {
        RAGEGUIDEUI,
        RAGEGUIDESCENCE,
        RAGEGUIDEUPSTARSCENES,
        RAGEGUIDEUPSTARSELECT,
        RAGEGUIDEUPSTARUI
    };
    public void SetGuideData(string s, int uid)
    {
        if (CheckAcount(s, uid))
        {
            return;
        }
        // Writes the uid at the next free index, then raises the count. With two stored ids, the
        // uid goes under s + "2" and the count becomes 3. s must be one of the GuideList keys,
        // since AccountDic holds only those.
        PlayerPrefs.SetInt(s + AccountDic[s].Count,uid);
        PlayerPrefs.SetInt(s, AccountDic[s].Count + 1);
    }
    private void GetGuideData(string s)
    {
        int totalNum = PlayerPrefs.GetInt(s);
        List<int> itemNumList = new List<int>();
        for (int i = 0;i < totalNum;i++)
        {
            itemNumList.Add(PlayerPrefs.GetInt(s + i));
        }
        AccountDic.Add(s, itemNumList);
    }
    public bool CheckAcount(string s, int uid)
    {

        // Clearing first lets GetGuideData use Add without duplicate keys and makes the lists
        // match current PlayerPrefs.
        AccountDic.Clear();
        foreach (var guideString in GuideList)
        {
            GetGuideData(guideString);
        }
        
        if (AccountDic.ContainsKey(s) == true && AccountDic[s].Contains(uid) == true )
        {
            return true;
        }
        return false;
    }
    //清楚浏览记录
    public void Clear()
    {
        // Records uid 0 under each guide key, skipping any key that already holds it.
        SetGuideData(RAGEGUIDEUI, 0);
        SetGuideData(RAGEGUIDESCENCE, 0);
        SetGuideData(RAGEGUIDEUPSTARSCENES, 0);
        SetGuideData(RAGEGUIDEUPSTARSELECT, 0);
        SetGuideData(RAGEGUIDEUPSTARUI, 0);
    }
}
