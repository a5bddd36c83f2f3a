/*
 * Shows the withdraw instructions with a server-supplied account name that can be copied to the
 * clipboard. The withdraw button refetches the red-packet balance and opens an external app
 * through a URL scheme only when the balance is positive. Otherwise it shows a not-enough pop-up.
 */
using System.Text;
using UnityEngine;

public class UIWithDrawDec : UIPopView
{
    [SerializeField]
    Transform m_trCloseBtn;

    [SerializeField]
    Transform m_trCopyBtn;

    [SerializeField]
    Transform m_trWithDrawBtn;

    [SerializeField]
    UILabel m_labGZH;

    /// <summary>
    /// Holds the fetched account name; Copy reads the label text instead.
    /// </summary>
    string m_strGZH;

    private void Start()
    {
        Utils.OnClick(m_trCloseBtn, OnBackEvent);

        Utils.OnClick(m_trCopyBtn, Copy);

        Utils.OnClick(m_trWithDrawBtn, WithDraw);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketForNewWeChatNum, null,
            (obj) => {

                // A missing weChat key shows an empty label.
                m_strGZH = Utils.GetString(obj, MessageKey.weChat, string.Empty);
                m_labGZH.text = m_strGZH;


            }, true, true, string.Empty, null, 60);
            

    }

    /// <summary>
    /// 打开微信
    /// </summary>
    void WithDraw(object obj = null)
    {
        print("withdraw");
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketData, null, 
            (response) => {

                RedPacketMissionInfo info = new RedPacketMissionInfo(response);
                // Only a strictly positive money value opens the app; zero or a failed parse shows
                // the not-enough pop-up.
                float cash = info.money;
                if (cash > 0)
                {
                    print("open weChat");
                    Application.OpenURL("weixin://");
                }
                else
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_REDPOCKETFORNEW_WITHDRAWNOTENOUGH");
            }, true, true, string.Empty, null, 60);
      
    }

    /// <summary>
    /// 复制公众号
    /// </summary>
    /// <param name="obj"></param>
    void Copy(object obj = null)
    {
        // Copies whatever the label shows, which is empty until the OnEnable request returns.
        string text = m_labGZH.text;
        print(text);
        MonoSingleton<SDKManager>.Instance().CopyTextMsg(text);
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_REDPOCKETFORNEW_GONGZHONGHAOCOPYTIP");
    }

 


}
