/*
 * Popup that shows a GM message and its attached award items. initView writes the text, builds one
 * pooled icon per award under the grid and sets the confirm button's label and collider. When
 * asked, it runs a three-second countdown that keeps the button disabled. Pressing the button
 * sends a type 2 GetGMMessage request, shows the returned awards on success and closes either way.
 * Closing plays the open tween in reverse, waits for it to finish, triggers the hall main view's
 * GM show and leaves through the base back event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UISkyFailBoon : UIActionBase
{
    [SerializeField]
    private Transform _btnClose;
    [SerializeField]
    private UILabel _btnGetTip;
    [SerializeField]
    private Transform _btnGet;
    [SerializeField]
    private UILabel _lbTip;
    [SerializeField]
    private UIGrid _grid;
    [SerializeField]
    private Transform _item;
    [SerializeField]
    private TweenScale m_ts;
    /// <summary>
    /// Clones of the _item template, parented to the grid by initItem and destroyed on every
    /// enable.
    /// </summary>
    private Utils.SimplePool<Transform> _itemPool;
    private GMMessageInfo _info;
    private bool isShowAnimation = false;

    [SerializeField]
    // 游戏时间
    private UILabel m_labTime;
    private int t = 0;
    private bool isNormal = true;

    private void Awake()
    {
        Utils.OnClick(_btnClose, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnGet, onGet, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, ShowTime);
        // This notification takes the same animated close path as the close button.
        Utils.Register(UIGameMsgType.UINotify_CloseGmMessageAndBtn, this, OnClose);
        this._itemPool = new Utils.SimplePool<Transform>(this._item);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (_itemPool != null)
        {
            // initView only ever adds icons, so those from the previously shown message are
            // removed each time the popup is enabled.
            this._itemPool.DestoryAll();
        }
    }

    /// <summary>
    /// Ignores notifications without a payload or whose Clock key is not GMMESSAGEBTN.
    /// </summary>
    private void ShowTime(object obj)
    {
        if (obj == null)
        {
            return;
        }
        Clock clock = (Clock)obj;
        if (clock == null || clock.Key != EN_CLOCK_TYPE.GMMESSAGEBTN)
        {
            return;
        }
    }

    /// <summary>
    /// isAlreadyGet matters only when there are awards: it shows "Gained" and disables the button.
    /// For example, with awards, isAlreadyGet false and isShowCD true, the button is enabled below,
    /// then StartCount disables it at once and re-enables it three seconds later.
    /// </summary>
    public void initView(GMMessageInfo info, bool isShowCD, bool isAlreadyGet = false)
    {
        isNormal = true;
        // Opens with the scale tween; Close plays the same tween in reverse.
        m_ts.PlayForward();

        _info = info;
        _lbTip.text = info.msg;
        _btnGetTip.text = Localization.Get("Ensure") + " 3s";
        foreach (Item item in info.awardList)
        {
            initItem(item);
        }

        if (info.awardList.Count <= 0)
        {
            //不需要领取,但是文字还是保持领取,点击也变成关闭
            _btnGetTip.text = Localization.Get("Ensure");
            _btnGet.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            if (isAlreadyGet)
            {
                _btnGetTip.text = Localization.Get("Gained");
                _btnGet.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                _btnGetTip.text = Localization.Get("Ensure");
                _btnGet.GetComponent<BoxCollider>().enabled = true;
            }
        }


        // Runs after every icon is created so the grid lays out the new children together.
        _grid.Reposition();

        if (isShowCD)
        {
            // Stopping by name first restarts the countdown from 3s if initView runs again,
            // instead of leaving two countdowns writing the same label.
            StopCoroutine("StartCount");
            StartCoroutine("StartCount");
        }
    }
    /// <summary>
    /// Reopens the current message from GMMessageMgr with no countdown, showing the "Gained" state
    /// when isGet is true.
    /// </summary>
    public void initLogView(bool isGet)
    {
        isNormal = false;
        this.initView(Singleton<GMMessageMgr>.Instance().CurrentMesInfo, false, isGet);
    }

    private void initItem(Item item)
    {
        // The item's template id is used as the pooled object's name.
        Transform obj = _itemPool.Create(item.ItemTemplateId.ToString(), _grid.transform, Vector3.zero, null);
        obj.GetComponent<BoonItem>().setItem(item);
    }



    protected override void OnBackEvent(object obj)
    {
        OnClose();
    }

    /// <summary>
    /// GMMessageMgr.StartCount is called right after the request is sent, without waiting for the
    /// reply.
    /// </summary>
    public void onGet(UnityEngine.Object obj)
    {
        JsonObject param = new JsonObject();
        param["type"] = 2;
        param["messageID"] = _info.msgID;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetGMMessage, param, delegate (JsonObject js)
            {
                GetGMMessageInfo get = new GetGMMessageInfo(js);
                if (get.result == 0)
                {
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(get.gmMessageInfo.awardList, null, null, -1);
                }
                else
                {
                    Debug.Log(get.message);
                }
                OnClose();
            });
        Singleton<GMMessageMgr>.Instance().StartCount();
    }

    private void OnClose(object obj = null)
    {
        // Unity cannot start a coroutine on an inactive object, so closing an already hidden popup
        // does nothing.
        if (!gameObject.activeSelf)
        {
            return;
        }
        StopCoroutine(Close());
        StartCoroutine(Close());
    }

    private void OnClose_01(object obj = null)
    {
        if (isNormal)
        {
            Debug.Log("ssssssssssss ");
            StartCoroutine(Close());
        }
        else
        {
            Debug.Log(" dddddddddddddddd");
            OnBackEvent(null);
        }
    }
    private IEnumerator Close()
    {
        m_ts.PlayReverse();
        // Waiting for the tween's duration lets the reverse animation play out before the base
        // back event hides the view.
        yield return new WaitForSeconds(m_ts.duration);
        if (Singleton<GameMgr>.Instance().CurScene == FrameWork.EN_SCENE_TYPE.HALL)
        {
            // Define.HpName picks which hall main view receives PLayGMShow: 1, 2, or the default
            // one for any other value.
            if (FrameWork.Define.HpName == 1)
            {
                GameObject.FindObjectOfType<UIMainViewV1ZENRATIX>().PLayGMShow();
            }
            else if (FrameWork.Define.HpName == 2)
            {
                GameObject.FindObjectOfType<UIMainViewV3>().PLayGMShow();
                
            }
            else
            {
                GameObject.FindObjectOfType<UIMainViewV1>().PLayGMShow();
            }
        }
        Singleton<GMMessageMgr>.Instance().isShowBtn = true;

        base.OnBackEvent(null);
    }

    /// <summary>
    /// The collider stays off for the whole countdown, so clicks are blocked while the label steps
    /// 3s, 2s, 1s at one-second intervals.
    /// </summary>
    private IEnumerator StartCount()
    {
        _btnGet.GetComponent<BoxCollider>().enabled = false;
        _btnGetTip.text = Localization.Get("Ensure") + "3s";
        yield return new WaitForSeconds(1);

        _btnGetTip.text = Localization.Get("Ensure") + "2s";
        yield return new WaitForSeconds(1);

        _btnGetTip.text = Localization.Get("Ensure") + "1s";
        yield return new WaitForSeconds(1);

        _btnGetTip.text = Localization.Get("Ensure");
        _btnGet.GetComponent<BoxCollider>().enabled = true;
    }

}
