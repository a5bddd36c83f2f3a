/*
 * Drives the in-game chat panel, which has three tabs: a scrolling public chat list, a grid of
 * preset quick phrases and a grid of emoji. Incoming chat notifications go into the static
 * _chatQueue, newest first and capped at 50. They also go into pooled grid rows named by their
 * queue index, which a custom descending sort turns into display order. Sending goes through
 * sendPublicChat or sendChatMessage, which share a five-message throttle, post a request and close
 * the panel. Awake wires buttons and notifications and fetches the chat rules from the server.
 * OnEnable builds the static grids once and rebuilds the public list from the queue each time the
 * panel opens.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIChat : MonoBehaviour
{
    /// <summary>
    /// Grid position and clip offset captured in Awake before any rows are added.
    /// </summary>
    private Vector3 _gridPublicOrgPos = Vector3.zero;
    private Vector2 _svPlanPublicOrgPos = Vector2.zero;
    [NguiBufField(0)]
    private Transform _backGround;
    [NguiBufField(1)]
    private Transform _btnClose;
    [NguiBufField(2)]
    private UIToggle _togglePublicChat;
    [NguiBufField(3)]
    private UIToggle _toggleQuickChat;
    [NguiBufField(4)]
    private UIToggle _toggleEmoji;
    [NguiBufField(5)]
    private TweenPosition _tpMain;
    [NguiBufField(6)]
    private Transform _tfPublicChatPlace;
    [NguiBufField(7)]
    private UIScrollView _svPublicChat;
    [NguiBufField(8)]
    private UIGrid _gridPublicChat;
    [NguiBufField(9)]
    private Transform _tfPublicChatItem;
    [NguiBufField(10)]
    private UIInput _inputPublicChat;
    [NguiBufField(11)]
    private Transform _btnPublicChatSend;
    [NguiBufField(12)]
    private Transform _tfQuickChatPlace;
    [NguiBufField(13)]
    private UIScrollView _svQuickChat;
    [NguiBufField(14)]
    private UIGrid _gridQuickChat;
    [NguiBufField(15)]
    private Transform _tfQuickChatItem;
    [NguiBufField(0x10)]
    private Transform _tfEmojiPlace;
    [NguiBufField(0x11)]
    private UIGrid _gridEmoji;
    [NguiBufField(0x12)]
    private Transform _tfEmojiItem;
    [NguiBufField(0x13)]
    private UILabel _lbNeedGold;
    [NguiBufField(20)]
    private Transform _tfInputPublicChat;
    /// <summary>
    /// Recycles public chat rows; emptied in OnEnable and refilled by initPublicChat.
    /// </summary>
    private Utils.SimplePool<Transform> _poolPublicChatItem;
    /// <summary>
    /// Time.time of the fifth send in the current burst; later sends are compared against it.
    /// </summary>
    private float _intervalTime;
    private const int _cdLimitNum = 5;
    /// <summary>
    /// Sends since the throttle last reset, shared by free-text, quick-phrase and emoji sends.
    /// </summary>
    private int _curSendNum;
    private static readonly int MAX_PUBLIC_CHAT_NUM = 50;
    /// <summary>
    /// Static, so the history survives the panel being disabled or recreated. Index 0 is the newest
    /// message and row names mirror these indices. Cleared only through clearPublicChatData.
    /// </summary>
    private static List<SinglePublicChat> _chatQueue = new List<SinglePublicChat>();
    /// <summary>
    /// Minimum player level and VIP level for public chat, filled from the server in initChatNeed
    /// and used only to pick the input placeholder.
    /// </summary>
    private int _publicChatLevel;
    private int _publicChatVipLevel;

    /// <summary>
    /// Adds a message at the front of the queue and keeps each grid row named after its queue
    /// index. Below the cap, every existing row name is bumped by one and a new row named 0 is
    /// created; at the cap, the oldest entry is dropped and its row is renamed 0 and reused.
    /// Example: rows 0 and 1 become 1 and 2, the new row is 0, and the descending sort lays them
    /// out 2, 1, 0 with the newest last. Nothing is added while GameMgr reports no game in
    /// progress.
    /// </summary>
    private void addPublicChat(bool isSelf, string nickName, string msg)
    {
        if (!Singleton<GameMgr>.Instance().IsPlaying)
        {
        }
        else
        {
            bool flag = false;
            SinglePublicChat chat = new SinglePublicChat(isSelf, nickName, msg);
            if (_chatQueue.Count < MAX_PUBLIC_CHAT_NUM)
            {
                _chatQueue.Insert(0, chat);
                for (int i = 0; i < this._gridPublicChat.transform.childCount; i++)
                {
                    GameObject gameObject = this._gridPublicChat.transform.GetChild(i).gameObject;
                    gameObject.name = (Utils.TryParseInt(gameObject.name) + 1).ToString();
                }
                // The pool name is overwritten on the next line; only the name 0 matters for
                // sorting and later lookups.
                Transform tf = this._poolPublicChatItem.Create((_chatQueue.Count - 1).ToString(), this._gridPublicChat.transform, Vector3.zero, null);
                tf.gameObject.name = "0";
                tf.GetComponent<ChatItem>().setData(chat);
                flag = true;
            }
            else
            {
                // At 50 entries the last index is 49. Its row is found by name before the rename
                // loop turns it into 50, and it is then set to 0. This lookup relies on the grid
                // holding a row for every queue index.
                int index = _chatQueue.Count - 1;
                _chatQueue.RemoveAt(index);
                _chatQueue.Insert(0, chat);
                GameObject obj3 = this._gridPublicChat.transform.Find(index.ToString()).gameObject;
                for (int i = 0; i < this._gridPublicChat.transform.childCount; i++)
                {
                    GameObject gameObject = this._gridPublicChat.transform.GetChild(i).gameObject;
                    gameObject.name = (Utils.TryParseInt(gameObject.name) + 1).ToString();
                }
                obj3.name = "0";
                obj3.GetComponent<ChatItem>().setData(chat);
            }
            this._gridPublicChat.repositionNow = true;
            this._gridPublicChat.Reposition();
            // Only when a row was added rather than reused, and it is not the first row, is the
            // grid shifted up by one cell height after repositioning.
            if (flag && (_chatQueue.Count > 1))
            {
                this._gridPublicChat.transform.localPosition = this._gridPublicChat.transform.localPosition + new Vector3(0f, this._gridPublicChat.cellHeight, 0f);
            }
        }
    }

    /// <summary>
    /// Notification handler for player chat: reads the sender flag, name, text and chair from the
    /// JSON payload, adds the message to the public list and shows a speech pop at that chair.
    /// Non-JSON payloads are ignored; a missing chairID gives -1.
    /// </summary>
    public void addPublicChat(object obj)
    {
        JsonObject json = obj as JsonObject;
        if (json != null)
        {
            bool jsonBool = Utils.GetBool(json, "isSelf", false);
            string jsonStr = Utils.GetString(json, "nickName", string.Empty);
            string text = Utils.GetString(json, "content", string.Empty);
            int num = Utils.GetInt(json, "chairID", -1);
            this.addPublicChat(jsonBool, jsonStr, text);
            Singleton<UIPopsMgr>.Instance().CreateActionPop(num, text);
        }
    }

    private void Awake()
    {
        // Binds the NguiBufField-tagged fields from the prefab; every later line in Awake depends
        // on them being set.
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        Utils.OnClickNoScale(this._backGround, new UIEventListener.VoidDelegate(this.onHide), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(this._btnClose, new UIEventListener.VoidDelegate(this.onHide), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this._togglePublicChat.transform, new UIEventListener.VoidDelegate(this.showPublicChat), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this._toggleQuickChat.transform, new UIEventListener.VoidDelegate(this.showQuickChat), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this._toggleEmoji.transform, new UIEventListener.VoidDelegate(this.showEmoji), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this._btnPublicChatSend, new UIEventListener.VoidDelegate(this.sendPublicChat), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this._tfInputPublicChat, new UIEventListener.VoidDelegate(this.selectInput), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Level and VIP changes re-run checkChatCondition so the placeholder follows the player's
        // progress.
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, new NotifyCallBack(this.onQuitRoom));
        Utils.Register(UIGameMsgType.UINotify_Player_On_Chat, this, new NotifyCallBack(this.addPublicChat));
        Utils.Register(UIGameMsgType.UINotify_Change_level, this, new NotifyCallBack(this.checkChatCondition));
        Utils.Register(UIGameMsgType.UINotify_ChangeVipLevel, this, new NotifyCallBack(this.checkChatCondition));
        this._poolPublicChatItem = new Utils.SimplePool<Transform>(this._tfPublicChatItem);
        // Orders rows by numeric name, larger first, so index 0 (the newest) is placed last.
        this._gridPublicChat.onCustomSort = (mx, my) =>
        {
            if (Utils.TryParseInt(mx.name) > Utils.TryParseInt(my.name))
            {
                return -1;
            }
            if (Utils.TryParseInt(mx.name) < Utils.TryParseInt(my.name))
            {
                return 1;
            }
            return 0;
        };
        this._gridPublicOrgPos = new Vector3(this._gridPublicChat.transform.localPosition.x, this._gridPublicChat.transform.localPosition.y, this._gridPublicChat.transform.localPosition.z);
        this._svPlanPublicOrgPos = new Vector2(this._svPublicChat.GetComponent<UIPanel>().clipOffset.x, this._svPublicChat.GetComponent<UIPanel>().clipOffset.y);
        // Fetches the chat rules from the server; until the reply arrives, both level limits stay
        // 0.
        this.initChatNeed();
    }

    /// <summary>
    /// Sets the input placeholder. The level requirement takes priority over the VIP requirement,
    /// and the open message shows only when both are met. The argument is ignored, so the method
    /// can be called directly with null.
    /// </summary>
    public void checkChatCondition(object obj)
    {
        GameMgr mgr = Singleton<GameMgr>.Instance();
        if (mgr.Self.Level < this._publicChatLevel)
        {
            this._inputPublicChat.defaultText = string.Format(Localization.Get("TEXT_CHAT_DEFAUT_01"), this._publicChatLevel);
        }
        else if (mgr.Self.VIP < this._publicChatVipLevel)
        {
            this._inputPublicChat.defaultText = string.Format(Localization.Get("TEXT_CHAT_DEFAUT_02"), this._publicChatVipLevel);
        }
        else
        {
            this._inputPublicChat.defaultText = Localization.Get("TEXT_CHAT_DEFAUT_03");
        }
    }

    public static void clearPublicChatData()
    {
        _chatQueue.Clear();
    }

    /// <summary>
    /// Optionally waits, plays the open tween backwards, then waits 0.6 s for it to finish before
    /// deactivating the panel.
    /// </summary>
    private System.Collections.IEnumerator hideDelay(float delay = 0f)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        this._tpMain.PlayReverse();
        yield return new WaitForSeconds(0.6f);
        base.gameObject.SetActive(false);
    }

    public static int getChatQueueCount()
    {
        return _chatQueue.Count;
    }

    /// <summary>
    /// Returns null for an index outside the queue instead of throwing.
    /// </summary>
    public static SinglePublicChat getSinglePublicChat(int idx)
    {
        if ((idx >= 0) && (idx < _chatQueue.Count))
        {
            return _chatQueue[idx];
        }
        return null;
    }

    private void initChatNeed()
    {
        UIPopsMgr uiPopsMgr = Singleton<UIPopsMgr>.Instance();
        JsonObject jsonObject = new JsonObject();
        // A result of 0 means success: the cost item's count is shown as the gold price, and each
        // send level defaults to -1 when missing, which makes its check pass. Any other result
        // shows an error pop.
        MonoSingleton<Net>.Instance().Request<JsonObject>(RequestPro.FreeChatSetting, jsonObject, delegate (JsonObject o) {
            int jsonInt = Utils.GetInt(o, "result", -1);
            JsonObject jsonJson = Utils.GetJson(o, "data");
            if (jsonInt == 0)
            {
                bool jsonBool = Utils.GetBool(jsonJson, "switch", false);
                Item item = Item.CreateItemFromJson(Utils.GetJson(jsonJson, "cost"), false);
                this._lbNeedGold.text = item.Num.ToString();
                this._publicChatLevel = Utils.GetInt(jsonJson, "send_level", -1);
                this._publicChatVipLevel = Utils.GetInt(jsonJson, "send_vip_level", -1);
                this.checkChatCondition(null);
            }
            else
            {
                uiPopsMgr.CreateNormalPop("TEXT_SAFECENTERCODE_08", new string[0]);
            }
        }, false, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// Walks the queue from oldest to newest, creating one row per entry named by its index, so the
    /// grid matches the naming addPublicChat expects.
    /// </summary>
    public void initPublicChat()
    {
        for (int i = _chatQueue.Count - 1; i >= 0; i--)
        {
            SinglePublicChat pm = _chatQueue[i];
            Transform t = this._poolPublicChatItem.Create(i.ToString(), this._gridPublicChat.transform, Vector3.zero, null);
            t.gameObject.name = i.ToString();
            t.GetComponent<ChatItem>().setData(pm);
        }
        this._gridPublicChat.repositionNow = true;
        this._gridPublicChat.Reposition();
    }

    private void onHide(GameObject go)
    {
        // StartCoroutine fails on an inactive object, so hiding an already hidden panel is
        // skipped.
        if (base.gameObject.activeInHierarchy)
        {
            base.StartCoroutine(this.hideDelay(0f));
        }
    }

    /// <summary>
    /// Hides at once without the tween and empties the shared history.
    /// </summary>
    private void onQuitRoom(object obj)
    {
        base.gameObject.SetActive(false);
        clearPublicChatData();
    }

    private void OnEnable()
    {
        // Registers the back action for this panel so it closes through onHide.
        MonoSingleton<BackEventMgr>.Instance().PushStack(base.transform, delegate (object o) {
            this.onHide(null);
        });
        // Rows from the previous opening are removed before initPublicChat rebuilds them from the
        // queue; the pool is null only if Awake has not run.
        if (this._poolPublicChatItem != null)
        {
            this._poolPublicChatItem.DestoryAll();
        }
        // The quick-phrase and emoji grids are built only once. Each quick row is named with its
        // template ID, which sendQuickChat reads back from the clicked Box's parent.
        if (this._gridQuickChat.transform.childCount <= 0)
        {
            foreach (QuickchatTemplate template in TemplateMgr<QuickchatTemplateMgr, QuickchatTemplate>.Dic.GetTotalDic)
            {
                Transform child = UnityEngine.Object.Instantiate<Transform>(this._tfQuickChatItem);
                child.parent = this._gridQuickChat.transform;
                child.transform.localScale = Vector3.one;
                child.localPosition = Vector3.zero;
                child.name = template.ID.ToString();
                child.Find("Box/Label").GetComponent<UILabel>().text = Localization.Get(template.Text);
                Utils.OnClick(child.Find("Box"), new UIEventListener.VoidDelegate(this.sendQuickChat), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            }
            this._gridQuickChat.repositionNow = true;
        }
        if (this._gridEmoji.transform.childCount <= 0)
        {
            foreach (EmojiTemplate template2 in TemplateMgr<EmojiTemplateMgr, EmojiTemplate>.Dic.GetTotalDic)
            {
                // Emoji templates whose name has no sprite in the item's atlas are skipped.
                if (!this._tfEmojiItem.GetComponent<UISprite>().atlas.GetListOfSprites().Contains(template2.Name))
                {
                    continue;
                }
                Transform child = UnityEngine.Object.Instantiate<Transform>(this._tfEmojiItem).GetComponent<Transform>();
                child.parent = this._gridEmoji.transform;
                child.localScale = Vector3.one;
                child.localPosition = Vector3.zero;
                child.name = template2.Name;
                child.GetComponent<UISprite>().spriteName = template2.Name;
                Utils.OnClick(child.transform, new UIEventListener.VoidDelegate(this.sendEmoji), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            }
            this._gridEmoji.repositionNow = true;
        }
        this.initPublicChat();
    }

    /// <summary>
    /// Entry points for other code: each selects a tab and plays the open tween forward.
    /// </summary>
    public void onShowEmoji()
    {
        this.showEmoji(null);
        this._tpMain.PlayForward();
    }

    public void onShowPublic()
    {
        this.showPublicChat(null);
        this._tpMain.PlayForward();
    }

    /// <summary>
    /// Snaps the public chat scroll view to a fixed position and clip offset when the input is
    /// tapped.
    /// </summary>
    private void selectInput(GameObject go)
    {
        this._svPublicChat.transform.localPosition = new Vector3(0f, -8f, 0f);
        this._svPublicChat.panel.clipOffset = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Sends a quick phrase or emoji through the chat request after the shared throttle. The fifth
    /// send records the time; a later send within 5 s of it is refused and the panel closes,
    /// otherwise the count restarts at 1. Example: sends at 0, 1, 2, 3 and 4 s store 4; a send at 6
    /// s is refused, while one at 9.5 s goes through. On success the sender's own bubble is shown,
    /// otherwise the server's message.
    /// </summary>
    private void sendChatMessage(string message)
    {
        GameMgr gameMgr = Singleton<GameMgr>.Instance();
        UIPopsMgr uiPopsMgr = Singleton<UIPopsMgr>.Instance();
        this._curSendNum++;
        if (this._curSendNum == 5)
        {
            this._intervalTime = Time.time;
        }
        if (this._curSendNum > 5)
        {
            if ((Time.time - this._intervalTime) < 5f)
            {
                uiPopsMgr.CreateNormalPop("TEXT_SPEAK_TOO_FAST", new string[0]);
                this.onHide(null);
                return;
            }
            this._curSendNum = 1;
        }
        JsonObject postData = new JsonObject();
        postData["roomID"] = gameMgr.RoomId;
        postData["tableID"] = gameMgr.TableId;
        postData["chairID"] = gameMgr.Self.ChairId;
        postData["chatInfo"] = message;
        MonoSingleton<Net>.Instance().Request<JsonObject>(RequestPro.SendChatMsgNew, postData, delegate (JsonObject js) {
            SendChatMsgNew new2 = new SendChatMsgNew(js);
            if (new2.AnalysisDone && (new2.result >= 0L))
            {
                uiPopsMgr.CreateActionPop(gameMgr.Self.ChairId, message);
            }
            else
            {
                uiPopsMgr.CreateNormalPop(new2.message, new string[0]);
            }
        }, false, true, string.Empty, null, 60f);
        // The panel closes right after posting, without waiting for the reply.
        this.onHide(null);
    }

    /// <summary>
    /// The leading slash marks the message as an emoji, which UIChatBox checks for to show an
    /// animation instead of text.
    /// </summary>
    private void sendEmoji(GameObject go)
    {
        this.sendChatMessage("/" + go.name);
    }

    /// <summary>
    /// Sends the typed text as public chat. Empty input only shows an error pop and does not count
    /// toward the throttle, which otherwise works as in sendChatMessage.
    /// </summary>
    private void sendPublicChat(GameObject go)
    {
        GameMgr gameMgr = Singleton<GameMgr>.Instance();
        UIPopsMgr uiPopsMgr = Singleton<UIPopsMgr>.Instance();
        string content = this._inputPublicChat.value;
        if (string.IsNullOrEmpty(content))
        {
            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_09", new string[0]);
        }
        else
        {
            this._curSendNum++;
            if (this._curSendNum == 5)
            {
                this._intervalTime = Time.time;
            }
            if (this._curSendNum > 5)
            {
                if ((Time.time - this._intervalTime) < 5f)
                {
                    uiPopsMgr.CreateNormalPop("TEXT_SPEAK_TOO_FAST", new string[0]);
                    this.onHide(null);
                    return;
                }
                this._curSendNum = 1;
            }
            JsonObject postData = new JsonObject();
            postData["roomID"] = gameMgr.RoomId;
            postData["tableID"] = gameMgr.TableId;
            postData["chairID"] = gameMgr.Self.ChairId;
            postData["content"] = content;
            // Result 0 is success and shows no pop. Codes -1 to -12 each map to a localized error
            // key, and any other code shows nothing.
            MonoSingleton<Net>.Instance().Request<JsonObject>(RequestPro.SendPublicChatMsgNew, postData, delegate (JsonObject o) {
                int jsonInt = Utils.GetInt(o, "result", -1);
                if (jsonInt != 0)
                {
                    switch (jsonInt)
                    {
                        case -1:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_19", new string[0]);
                            break;

                        case -2:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_09", new string[0]);
                            break;

                        case -3:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_11", new string[0]);
                            break;

                        case -4:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_20", new string[0]);
                            break;

                        case -5:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_16", new string[0]);
                            break;

                        case -6:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_06", new string[0]);
                            break;

                        case -7:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_03", new string[0]);
                            break;

                        case -8:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_21", new string[0]);
                            break;

                        case -9:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_05", new string[0]);
                            break;

                        case -10:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_14", new string[0]);
                            break;

                        case -11:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_22", new string[0]);
                            break;

                        case -12:
                            uiPopsMgr.CreateNormalPop("TEXT_ITEM_ERROR_23", new string[0]);
                            break;
                    }
                }
            }, false, true, string.Empty, null, 60f);
            // The input is cleared as soon as the request is posted, whatever the outcome.
            this._inputPublicChat.value = string.Empty;
        }
    }

    /// <summary>
    /// The clicked object is the Box child, so its parent's name is the template ID set in
    /// OnEnable.
    /// </summary>
    private void sendQuickChat(GameObject go)
    {
        this.sendChatMessage(Localization.Get(TemplateMgr<QuickchatTemplateMgr, QuickchatTemplate>.Dic[Utils.TryParseInt(go.transform.parent.name)].Text));
    }

    public void setPublicChatPos(int idx)
    {
    }

    /// <summary>
    /// Each show method marks its toggle, shows its own area and hides the other two; the public
    /// tab also resets the scroll view and repositions at once.
    /// </summary>
    private void showEmoji(GameObject go)
    {
        this._toggleEmoji.value = true;
        Utils.SetActive(this._tfPublicChatPlace, false);
        Utils.SetActive(this._tfQuickChatPlace, false);
        Utils.SetActive(this._tfEmojiPlace, true);
        this._gridEmoji.repositionNow = true;
    }

    private void showPublicChat(GameObject go)
    {
        this._togglePublicChat.value = true;
        Utils.SetActive(this._tfPublicChatPlace, true);
        Utils.SetActive(this._tfQuickChatPlace, false);
        Utils.SetActive(this._tfEmojiPlace, false);
        this._svPublicChat.ResetPosition();
        this._gridPublicChat.repositionNow = true;
        this._gridPublicChat.Reposition();
    }

    private void showQuickChat(GameObject go)
    {
        this._toggleQuickChat.value = true;
        Utils.SetActive(this._tfPublicChatPlace, false);
        Utils.SetActive(this._tfQuickChatPlace, true);
        Utils.SetActive(this._tfEmojiPlace, false);
        this._gridQuickChat.repositionNow = true;
    }
}
