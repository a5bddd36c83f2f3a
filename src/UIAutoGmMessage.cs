/*
 * Popup for an automatic GM message. initView shows the message text and builds one pooled
 * BoonItem cell per award. The get button sends a claim request carrying the message ID. On result
 * 0 the returned awards are shown in an award pop; otherwise the message is logged. The popup then
 * closes in both cases.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UIAutoGmMessage : UIActionBase
{
    [SerializeField]
    Transform _btnClose;
    [SerializeField]
    Transform _btnGet;
    [SerializeField]
    UILabel _lbTip;
    [SerializeField]
    UIGrid _grid;

    [SerializeField]
    Transform _item;

    Utils.SimplePool<Transform> _itemPool;

    GMMessageInfo _info;

    void Awake()
    {
        Utils.OnClick(_btnClose, OnBackEvent);
        Utils.OnClick(_btnGet, onGet);
        _itemPool = new Utils.SimplePool<Transform>(_item);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (_itemPool != null)
        {
            // Clearing the old cells here keeps awards from an earlier message from piling up when
            // initView runs again.
            _itemPool.DestoryAll();
        }
    }

    public void initView(GMMessageInfo info)
    {
        _info = info;
        _lbTip.text = info.msg;
        foreach (Item item in info.awardList)
        { initItem(item); }
        // Lays out the cells just created, after all of them exist.
        _grid.Reposition();
    }



    private void initItem(Item item)
    {
        // Each cell is created under the grid at zero local position and then filled by its
        // BoonItem.
        Transform trans = _itemPool.Create(item.ItemTemplateId.ToString(), _grid.transform, Vector3.zero);
        trans.GetComponent<BoonItem>().setItem(item);
    }

    protected override void OnBackEvent(object obj)
    {
        base.OnBackEvent(obj);
    }

    public void onGet(UnityEngine.Object obj)
    {
        JsonObject data = new JsonObject();
        data["type"] = 2;
        data["messageID"] = _info.msgID;
        MonoSingleton<Net>.Instance().Request(RequestPro.getAutoGmMessage, data, (JsonObject js) =>
        {
            GetGMMessageInfo info = new GetGMMessageInfo(js);
            if (info.result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(info.gmMessageInfo.awardList);
            }
            else
            {
                Debug.Log(info.message);
            }
            OnBackEvent(null);
        });
    }
}
