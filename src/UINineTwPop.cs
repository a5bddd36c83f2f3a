/*
 * Result popup whose nodes are switched on by NinePopType: Success, Layer and MoreSuccess each
 * show their own set. For any type other than MoreSuccess, the Animator is enabled and SetAc runs
 * after 3 seconds. In SetAc, Success re-inits as Layer with the current layer, which queues one
 * more SetAc that hides the popup. MoreSuccess disables the Animator and shows a button that quits
 * the room.
 */
using FrameWork;
using UnityEngine;
using Object = UnityEngine.Object;

public class UINineTwPop : UIPopView {

    [NguiBufField(new int[] { 0 })] private UILabel m_lablayer;
    [NguiBufField(new int[] { 1 })] private Transform m_tfSuccess;
    [NguiBufField(new int[] { 2 })] private Transform m_tfSuccess1;
    [NguiBufField(new int[] { 3 })] private Transform m_tfLay;
    [NguiBufField(new int[] { 4 })] private UILabel m_lablayer1;
    [NguiBufField(new int[] { 5 })] private Transform m_tfMoreSuccess;
    [NguiBufField(new int[] { 6 })] private Transform m_tftex2;
    [NguiBufField(new int[] { 7 })] private Transform m_tfLay1;
    [NguiBufField(new int[] { 8 })] private Transform m_tfEnsure;
    [NguiBufField(new int[] { 9 })] private Transform m_tftex1;

    NinePopType m_type;

    public void InitView(NinePopType popType,int layer=1)
    {
        // Runs on every InitView, including the Layer re-init from SetAc.
        NguiBuf.Instance.DeSerilize(this, gameObject);

        m_type = popType;
      
        Animator ata = transform.GetComponent<Animator>();
        if (popType == NinePopType.MoreSuccess)
        {
            ata.enabled = false;
        }
        else if (!ata.enabled)
        {
            ata.enabled = true;
        }

        if (popType != NinePopType.MoreSuccess) {
            // Invoke looks up SetAc by name. Success therefore runs for 3 seconds, then Layer for
            // 3 seconds, then the popup is hidden.
            Invoke("SetAc", 3.0f);
        }
        
        Utils.SetActive(m_tfSuccess, popType == NinePopType.Success);
        Utils.SetActive(m_tfMoreSuccess, popType == NinePopType.MoreSuccess);
        Utils.SetActive(m_tftex2, popType != NinePopType.MoreSuccess);
        Utils.SetActive(m_tftex1, popType != NinePopType.MoreSuccess);
        Utils.SetActive(m_tfLay, popType == NinePopType.Layer);
        Utils.SetActive(m_tfSuccess1, popType == NinePopType.Success);
        Utils.SetActive(m_tfLay1, popType == NinePopType.Layer);

        // QUIT按钮
        Utils.OnClick(m_tfEnsure, delegate(GameObject go) {
            // 退出房间
            Singleton<GameMgr>.Instance().QuitRoom(GameType.Room_Max);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.SetActive(m_lablayer1, popType == NinePopType.Layer);
        Utils.SetActive(m_lablayer, popType == NinePopType.Layer);

        // Layer defaults to 1 when the caller passes none.
        if (popType == NinePopType.Layer)
        {
            m_lablayer.text = layer.ToString();
            m_lablayer1.text = layer.ToString();
        }

        Utils.SetActive(m_tfEnsure, popType == NinePopType.MoreSuccess);
    }

    private void SetAc()
    {
        if (m_type == NinePopType.Success)
        {
            // The Layer view takes its number from SelfNineInfo.CurLayer at the moment the timer
            // fires.
            InitView(NinePopType.Layer,Singleton<NineTowerMgr>.Instance().SelfNineInfo.CurLayer);
        }
        else
        {
            Utils.SetActive(transform,false);
        }
    }
}
