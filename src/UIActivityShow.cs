/*
 * Runs a carousel of activity pictures loaded from the "source" subfolder of the hot-fix data path
 * for the active type. Each enable starts a coroutine that loads every file as a texture and
 * clones one page and one page-dot per picture into two grids, then centres the first page.
 * Centering a page updates the arrows, the highlighted dot and a status text key chosen from the
 * page's name, which comes from the file name. The action button uses the same name to decide
 * where to send the player. The shared static texture list is cleared on Awake and on disable, and
 * the view closes itself when the folder is missing or empty.
 */
using FrameWork;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
public class UIActivityShow : UIActionBase
{
    /// <summary>
    /// This list is static, so every instance shares it. The code here only adds to it and clears
    /// it.
    /// </summary>
    public static List<Texture2D> m_PicDic = new List<Texture2D>();
    private UIPart self;
    private Transform m_TexutreTf;//活动预设
    private Transform m_Point;//游标预设
    private UICenterOnChild m_center;
    private UIGrid m_Grid;//活动预设父物体
    private UIGrid m_PointGrid;//游标预设父物体
    private Transform m_left;
    private Transform m_right;
    private UILabel m_status;

    /// <summary>
    /// Part indexes: 0 page template, 1 dot template, 2 page grid with its centering component, 3
    /// dot grid, 4 action button, 5 and 6 left and right arrows, 7 close button, 8 status label.
    /// </summary>
    void Awake()
    {
        m_PicDic.Clear();
        self = GetComponent<UIPart>();
        m_TexutreTf = self.Get(0);
        m_Point = self.Get(1);
        m_center = self.Get<UICenterOnChild>(2);
        m_Grid = self.Get<UIGrid>(2);
        m_PointGrid = self.Get<UIGrid>(3);
        Utils.OnClick(self.Get(4), OnClickAction, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_left = self.Get(5);
        m_right = self.Get(6);
        Utils.OnClick(self.Get(7), OnRealClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_status = self.Get<UILabel>(8);
        Utils.OnClick(m_left, OnLeft, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_right, OnRight, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_center.onCenter = OnCenter;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ReadTexture());
    }

    private void OnRealClose(GameObject go)
    {
        // Skips the back event when the view is not active in the hierarchy. ReadTexture also
        // calls this with null when there is nothing to show.
        if (!this.gameObject.activeInHierarchy) return;
        OnBackEvent(null);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_PicDic.Clear();
    }

    void OnLeft(GameObject go)
    {
        // Steps back by grid index. On the first page the index becomes -1 and the click is
        // ignored.
        int index = m_Grid.GetIndex(m_center.centeredObject.transform) - 1;
        if (index < 0) return;
        m_center.CenterOn(m_Grid.GetChild(index));
    }

    void OnRight(GameObject go)
    {
        // Steps forward by grid index. On the last page, for example index 2 of 3 pages, the next
        // index equals the count and the click is ignored.
        int index = m_Grid.GetIndex(m_center.centeredObject.transform) + 1;
        if (index >= m_Grid.GetChildList().Count) return;
        m_center.CenterOn(m_Grid.GetChild(index));
    }

    /// <summary>
    /// 跳转事件一旦改了预设名要修改
    /// </summary>
    void OnCenter(GameObject centeredObject)
    {
        int index = m_Grid.GetIndex(centeredObject.transform);
        // Hides the left arrow on the first page and the right arrow on the last page. With a
        // single page, both arrows are hidden.
        m_left.gameObject.SetActive(index == 0 ? false : true);
        m_right.gameObject.SetActive(index == m_Grid.GetChildList().Count - 1 ? false : true);
        List<Transform> points = m_PointGrid.GetChildList();
        for (int i = 0; i < points.Count; i++)
        {
            // Dots match pages by position. The dot grid therefore needs one dot per page in the
            // same order, which CreateModelFile keeps by adding a page and its dot together.
            m_PointGrid.GetChild(i).GetComponent<UISprite>().spriteName = index == i ? "YXSM_YeMa2" : "YXSM_YeMa1";
        }
        // The name checks run in this order and stop at the first match, so a name that holds two
        // keys takes the earlier one. OnClickAction uses the same order, so its destination
        // matches the text shown here.
        string word = m_center.centeredObject.name;
        if (word.Contains("PAOTAI"))
        {
            m_status.text = "TEXT_ACTIVITYSHOW_01";
        }
        else if (word.Contains("QUANFUZHENGBA"))
        {
            m_status.text = "TEXT_ACTIVITYSHOW_02";
        }
        else if (word.Contains("JINGYINGMOSHI"))
        {
            m_status.text = "TEXT_ACTIVITYSHOW_03";
        }
        else if (word.Contains("CHONGZHI"))
        {
            m_status.text = "TEXT_ACTIVITYSHOW_04";
        }
        else
        {
            m_status.text = "TEXT_ACTIVITYSHOW_05";
        }
    }

    void OnClickAction(GameObject go)
    {
        // Hides this view and calls ClearAction before routing to the destination picked from the
        // centred page's name.
        this.gameObject.SetActive(false);
        UIActionBase.ClearAction();
        string word = m_center.centeredObject.name;
        if (word.Contains("PAOTAI"))
        {
            Utils.Notify(UIGameMsgType.UINotify_Equipment_View, null);
        }
        else if (word.Contains("QUANFUZHENGBA"))
        {
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(GameType.Prize_Room, null);
        }
        else if (word.Contains("JINGYINGMOSHI"))
        {
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(GameType.Boss_room, null);
        }
        else if (word.Contains("CHONGZHI"))
        {
            Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
        }
        else 
        {
            MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("大厅之【活动】");//统计用户经常点击游戏大厅的哪些活动和玩法
            Utils.Notify(UIGameMsgType.UINotify_OPen_Avtivity_View, true);
        }
    }

    IEnumerator ReadTexture()
    {
        // Pictures are read in the order the folder lists them. The first page is centred only
        // after every file has been tried.
        string patch = "";
        patch = HotFix.GetDataPath(FIX_TYPE.active) + "source";
        if (Directory.Exists(patch))
        {
            string[] PicFiles = Directory.GetFiles(patch);
            NGUIDebug.Log(patch);
            if (PicFiles.Length > 0)
            {
                for (int i = 0; i < PicFiles.Length; i++)
                {
                    // Waits for each file to finish before starting the next, so pages and dots
                    // are appended in the same order.
                    yield return StartCoroutine(CreateModelFile(PicFiles[i]));
                }

                if (PicFiles.Length > 0)
                    m_center.CenterOn(m_Grid.GetChild(0));

                MonoSingleton<ResourceMgr>.Instance().ClearCache();
            }
            else
            {
                OnRealClose(null);
            }
        }
        else
        {
            OnRealClose(null);
        }
    }

    IEnumerator CreateModelFile(string path)
    {
        string fname = null;
        fname = "file://" + path;
        NGUIDebug.Log(fname);
        WWW www = new WWW(fname);
        yield return www;
        if (www.error != null)
        {
            NGUIDebug.Log(www.error);
        }
        else
        {
            // The 4x4 size is only a starting value. LoadImageIntoTexture resizes the texture to
            // the loaded image.
            Texture2D tempTexture = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
            www.LoadImageIntoTexture(tempTexture);
            Transform tf = GameObject.Instantiate<Transform>(m_TexutreTf);
            UITexture texture = tf.GetComponent<UITexture>();
            texture.mainTexture = tempTexture;
            tf.parent = m_Grid.transform;
            tf.localScale = Vector3.one;
            // The page name is the file name without its extension; for example, "CHONGZHI_1.png"
            // becomes "CHONGZHI_1". OnCenter and OnClickAction match on this name.
            tf.name = Path.GetFileNameWithoutExtension(fname);
            Utils.ResizeTexture(texture, 960, 540);
            Transform pointTf = GameObject.Instantiate<Transform>(m_Point);
            pointTf.parent = m_PointGrid.transform;
            pointTf.localScale = Vector3.one;
            // Both grids are repositioned after every picture, so pages and dots are laid out as
            // they arrive.
            m_Grid.Reposition();
            m_PointGrid.Reposition();
            m_PicDic.Add(tempTexture);
        }
    }

}
