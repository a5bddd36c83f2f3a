/*
 * Handles the account-restore popup. Its TeasingBtn destroys the popup and logs out through
 * GameMgr, and its ConfirmBtn sends OnRestoreUid with 0. Each time the popup is enabled, a
 * coroutine fills in the account name and sets the panel depth.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;

public class UIRestoreUidPanel : UIPopView
{
    Transform m_HuiFu;
    Transform closeBtn;
    public UILabel userName;
    int depth = 60;
    void Start()
    {
        m_HuiFu = transform.Find("Delete/ConfirmBtn");
        closeBtn = transform.Find("Delete/TeasingBtn");
        Utils.OnClick(closeBtn, (GameObject obj) =>
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIRESTOREUIDPANEL);
            // Logout is skipped when the GameMgr instance is null.
            if (Singleton<GameMgr>.Instance() != null)
            {
                Singleton<GameMgr>.Instance().Logout();
            }
        });
        Utils.OnClick(m_HuiFu, OnRestoreUid);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(SetDepth());
    }

    /// <summary>
    /// The yield moves the label and depth update to the next frame, after Start has run, and then
    /// forces the panel depth to 60.
    /// </summary>
    IEnumerator SetDepth()
    {
        yield return null;
        userName.text = MonoSingleton<Main>.Instance().Acount;
        GetComponent<UIPanel>().depth = depth;
    }

    void Update()
    {
        
    }
    void OnRestoreUid(GameObject obj)
    {
        JsonObject jd = new JsonObject();
        MonoSingleton<NetMgr>.Instance().OnRestoreUid(gameObject, 0, null);


    }
}
