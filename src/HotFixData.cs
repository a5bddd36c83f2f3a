using UnityEngine;


public struct HotFixData
{
    /// <summary>
    /// the dataURL, client get if from the server
    /// </summary>
    public string CheckURL;


    /// <summary>
    /// the data download to local  
    /// </summary>
    public string CheckPath;


    /// <summary>
    /// the list download to local
    /// </summary>
    public string ListPath;


    /// <summary>
    /// the Data Path download to local
    /// </summary>
    public string DataPath;


    /// <summary>
    /// All four fields are taken from the same FIX_TYPE, so one constructed value holds the URL and
    /// paths of a single type.
    /// </summary>
    public HotFixData(FIX_TYPE type)
    {
        CheckURL = HotFix.GetDownLoadURL(type);
        CheckPath = HotFix.GetCheckPath(type);
        ListPath = HotFix.GetListPath(type);
        DataPath = (HotFix.GetDataPath(type));
    }
}
