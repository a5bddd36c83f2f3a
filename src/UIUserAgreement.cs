/*
 * User agreement popup with three modes. Awake binds widgets through NguiBuf, wires the buttons,
 * and loads the agreement text, preferring a file in the hotfix config folder over a Resources
 * TextAsset, then splits it into pages at <page> tags. InitView picks which panels and buttons
 * show for the mode and stores a confirm callback. OnEnable opens page one in reading mode. Both
 * the confirm button and the login checkbox run that callback.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;

public class UIUserAgreement : UIPopView
{
    public enum InitType
    {
        READING_MODE,
        WHEN_REGISTER,
        WHEN_LOGIN
    }


    [NguiBufField(0)]
    Transform m_tfMainView; //界面
    [NguiBufField(1)]
    Transform m_tfLoginEnquire;
    [NguiBufField(2)]
    Transform m_btnCloseMain; //关闭按钮
    [NguiBufField(3)]
    UIScrollView m_svContainer;
    [NguiBufField(4)]
    UILabel m_labContent;   //协议内容
    [NguiBufField(5)]
    Transform m_btnConfirm; //确定按钮
    [NguiBufField(6)]
    UILabel m_btnConfirmLabel;  //确定按钮名
    [NguiBufField(7)]
    Transform m_tfRefuse;  //拒绝按钮
    [NguiBufField(8)]
    Transform m_tfPagePrevious;  //协议上一页
    [NguiBufField(9)]
    Transform m_tfPageNext; //协议下一页
    [NguiBufField(10)]
    private UIToggle m_togLoginEnquire;


    InitType m_initType;
    Action m_actionOnConfirm;

    string m_sContent;
    string[] m_saContent;   //协议内容分页
    int m_iCurrentIndex;    //当前页坐标

    private void Awake()
    {
        // Fields tagged NguiBufField are filled here, and the wiring below uses them, so this call
        // has to come first.
        NguiBuf.Instance.DeSerilize(this,gameObject);
        Utils.OnClick(m_btnConfirm, OnConfirm);
        Utils.OnClick(m_btnCloseMain, delegate (GameObject obj) { OnClose(null); });
        Utils.OnClick(m_tfRefuse.Find("Box"), OnClose);
        // The index is changed before TurnToPage runs, and TurnToPage clamps it back into range.
        Utils.OnClick(m_tfPagePrevious.Find("Box"), delegate(GameObject o) { TurnToPage(--m_iCurrentIndex); });
        Utils.OnClick(m_tfPageNext.Find("Box"), delegate (GameObject o) { TurnToPage(++m_iCurrentIndex); });
        Utils.OnClick(m_togLoginEnquire.transform, OnCheckBoxClick);

        // A file at the hotfix config path wins over the built-in Resources copy.
        string strFixPath = HotFix.GetDataPath(FIX_TYPE.config) + "source/UserAgreement.txt";
        if (File.Exists(strFixPath))
        {
            StreamReader sr = new StreamReader(strFixPath);
            m_sContent = sr.ReadToEnd();
            sr.Close();
        }
        else
        {
            TextAsset ta = Resources.Load<TextAsset>("UserAgreement");  //代码直接读取相对路径，默认读取的是ab包的路径，因此需要在resources的文件夹下创建UserAgreement.txt文件，进行反射读取。
            // With no agreement text from either source, Awake stops here and none of the buttons
            // below get wired.
            if (ta == null)
                return;
            m_sContent = ta.text;
        }
        // The split is case-insensitive on the literal <page> tag; text with no tag gives a single
        // page.
        m_saContent = Regex.Split(m_sContent, @"<page>", RegexOptions.IgnoreCase);

        // Shows the main agreement view and hides panel1.
        Utils.OnClick(m_btnOpenPrivacy0, delegate(GameObject o) {
            //打开隐私协议的界面
            Utils.SetActive(m_tfMainView, true);
            Utils.SetActive(m_panel1, false);
            });

        Utils.OnClick(m_btnOpenPrivacy1, delegate (GameObject o) {
            Singleton<UIPopsMgr>.Instance().CreateUIAgreementMsgPop(1);
        });
        Utils.OnClick(m_btnOpenPrivacy2, delegate (GameObject o) {

            //打开存储权限
            Singleton<UIPopsMgr>.Instance().CreateUIAgreementMsgPop(2);
        });

        Utils.OnClick(m_panel2_ok, delegate (GameObject o)
        {
            // The OK button on panel2 quits the application.
            Application.Quit();
        });

        Utils.OnClick(m_panel2_close, delegate (GameObject o)
        {
            // 关闭隐私政策按钮
            Utils.SetActive(transform, false);
        });



    }

    [SerializeField]
    private Transform m_btnOpenPrivacy0;
    [SerializeField]
    private Transform m_btnOpenPrivacy1;
    [SerializeField]
    private Transform m_btnOpenPrivacy2;

    [SerializeField]
    private Transform m_panel1;
    
    [SerializeField]
    private Transform m_panel2;
    [SerializeField]
    private Transform m_panel2_close;
    [SerializeField]
    private Transform m_panel2_ok;

    //更新UI显示
    public void InitView(InitType initType, Action actionOnConfirm = null)
    {
        m_initType = initType;
        m_actionOnConfirm = actionOnConfirm;
        // WHEN_LOGIN shows only the login enquiry with its checkbox. The other modes show the main
        // text, and only WHEN_REGISTER adds the refuse button and uses the agree label instead of
        // confirm.
        Utils.SetActive(m_tfMainView, m_initType != InitType.WHEN_LOGIN);
        Utils.SetActive(m_tfLoginEnquire, m_initType == InitType.WHEN_LOGIN);
        Utils.SetActive(m_tfRefuse, m_initType == InitType.WHEN_REGISTER);
        m_btnConfirmLabel.text = Localization.Get((m_initType == InitType.WHEN_REGISTER) ? "TEXT_USERAGREEMENT_AGREE" : "TEXT_USERAGREEMENT_CONFIRM");
        //选择框
        m_togLoginEnquire.value = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (m_initType == InitType.READING_MODE && m_saContent.Length > 0)
            TurnToPage(0);
    
        // Each enable goes back to panel1 shown and panel2 hidden.
        Utils.SetActive(m_panel1, true);
        Utils.SetActive(m_panel2, false);
    }

    //确定按钮事件
    void OnConfirm(GameObject go)
    {
        //判断是否在登陆时显示，如果是则返回上一级界面，否则返回游戏
        Utils.SetActive(m_tfMainView, false);
        // In login mode confirm returns to panel1 instead of closing; the other modes close the
        // whole view. In both cases the callback runs after the view changes.
        if (m_initType == InitType.WHEN_LOGIN)
        {
            Utils.SetActive(m_panel1, true);
        }else
        {

            OnClose(null);
        }
        if (m_actionOnConfirm != null)  //执行界面父类界面传入的方法
            m_actionOnConfirm();
    }

    //关闭按钮事件
    void OnClose(GameObject go)
    {
        gameObject.SetActive(false);
    }

    //选择框选中事件
    void OnCheckBoxClick(GameObject go)
    {
        // A checkbox click closes the view and confirms at once, storing 1 under the OneDay
        // PlayerPrefs key first.
        PlayerPrefs.SetInt("OneDay",1);
        OnClose(null);
        if (m_actionOnConfirm != null)  //执行界面父类界面传入的方法
            m_actionOnConfirm();
    }

    void TurnToPage(int index)
    {
        // Clamps to the range 0 to Length-1 and stores the result in m_iCurrentIndex, so repeated
        // clicks at either end stay put. Example: with 3 pages, index 5 becomes 2, Next is hidden
        // and Previous is shown.
        if (index < 0)
            index = 0;
        if (index > m_saContent.Length - 1)
            index = m_saContent.Length - 1;

        m_iCurrentIndex = index;
        m_labContent.text = m_saContent[index];
        Utils.SetActive(m_tfPagePrevious, index > 0);
        Utils.SetActive(m_tfPageNext, index < m_saContent.Length - 1);
        // Puts the scroll view back at its start so each page is shown from the top.
        m_svContainer.ResetPosition();
    }
}
