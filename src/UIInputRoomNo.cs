/*
 * Runs a six-digit room-number entry popup with an on-screen keypad. InitView stores the chair id
 * and check code, then either fills the digit labels from a given code or clears them. It builds
 * the keypad only on the first call. Key presses fill the labels left to right through
 * currentIndex, and the backspace and clear keys move that index back. Confirm joins the labels'
 * texts, checks the result is complete, stores it as the invite code and runs the limit check for
 * room template 1050 before asking to join.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 输入房间号
/// </summary>
public class UIInputRoomNo : UIPopView
{
    /// <summary>
    /// One label per digit slot. InitView and OnKeyButtonClick index slots 0 to 5, so at least six
    /// labels are needed.
    /// </summary>
    public UILabel[] m_ulaRoomNo;


    [NguiBufField(0)] private UILabel m_labelRoomNo;

    [NguiBufField(1)] private UIGrid m_gridKeyboard;

    [NguiBufField(2)] private Transform m_btnConfirm;

    [NguiBufField(3)] private Transform m_btnClose;

    [NguiBufField(4)] private Transform m_btnKey;

    /// <summary>
    /// Index of the next slot to fill, from 0 (empty) to 6 (all six filled). Key presses raise it,
    /// backspace lowers it and clear resets it.
    /// </summary>
    private int currentIndex;

    /// <summary>
    /// Buttons are cloned in this order, so it sets their order in the grid. Each name also becomes
    /// the button's GameObject name, which OnKeyButtonClick writes into the slot as the digit.
    /// </summary>
    private string[] m_saKeyName = new string[12] 
    {
        "1",
        "2",
        "3",
        "4",
        "5",
        "6",
        "7",
        "8",
        "9",
        "AC",
        "0",
        "C"
    };

    /// <summary>
    /// Passed unchanged to the join request; it is 65535 when InitView is called without it.
    /// </summary>
    private int m_chairdId;
    private string m_checkCode;

    private void Awake()
    {
        // Must run before the OnClick calls, because it fills the NguiBufField-tagged fields those
        // calls use.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_btnClose, OnClose);
        Utils.OnClick(m_btnConfirm, OnRequestJoinRoom);
    }

    public void InitView(string code, int chairdId = 65535,string checkCode = "")
    {
        m_chairdId = chairdId;
        m_checkCode = checkCode;

        if (!string.IsNullOrEmpty(code))
        {
            // The code needs at least six characters, or Substring throws
            // ArgumentOutOfRangeException. For example, "123456" puts "1" in slot 0 and "6" in
            // slot 5.
            Utils.ForEach(6,(int index) =>
            {
                m_ulaRoomNo[index].text = code.Substring(index,1);
            });
        }
        else
        {
            RoomNoClear(null);
        }

        // The keypad is built only once, so a later InitView does not clone buttons or attach
        // handlers again.
        if (m_gridKeyboard.transform.childCount > 0)
        {
            return;
        }

        for (int index = 0; index < m_saKeyName.Length; index++)
        {
            // Clones the key template under the grid; the clone's name is then set to the key
            // text.
            var t = Utils.Clone(m_btnKey, m_gridKeyboard.transform);
            string sName = m_saKeyName[index];

            t.name = sName;
           
            UISprite sprite = t.GetComponent<UISprite>();
            UILabel label = t.Find("Label").GetComponent<UILabel>();
            
            switch (sName)
            {
                case "AC":
                    {
                        sprite.spriteName = "btn_ty_04";
                        label.text = Localization.Get("TEXT_INVITEROOM_BTN_CLEAR");
                        label.effectColor = NGUIMath.HexToColor(0x668e00ff);

                        // AC wipes every slot and resets the index to 0.
                        Utils.OnClick(t,RoomNoClear);
                    }
                    break;
                case "C":
                    {
                        sprite.spriteName = "btn_ty_01";
                        label.text = Localization.Get("TEXT_INVITEROOM_BTN_BACKSPACE");
                        label.effectColor = NGUIMath.HexToColor(0xc32220ff);

                        // C removes only the most recently entered digit.
                        Utils.OnClick(t,RoomNoBackspace);
                    }
                    break;
                default:
                    {
                        sprite.spriteName = "btn_ty_03";
                        label.text = sName;
                        label.effectColor = NGUIMath.HexToColor(0x0024ffff);

                        // All ten digit keys share this handler, which reads the digit from the
                        // button's name.
                        Utils.OnClick(t,OnKeyButtonClick);
                    }
                    break;
            }
        }
        m_gridKeyboard.Reposition();

    }

    /// <summary>
    /// 按键事件
    /// </summary>
    /// <param name="go"></param>
    private void OnKeyButtonClick(GameObject go)
    {
        // All six slots are full, so further presses are ignored.
        if (currentIndex > 5)
        {
            return;
        }

        m_ulaRoomNo[currentIndex].text = go.name;
        currentIndex++;
    }

    //退格
    private void RoomNoBackspace(GameObject go)
    {
        if (currentIndex == 0)
        {
            return;
        }

        // Pre-decrement clears the last filled slot. For example, with currentIndex 3, slot 2 is
        // emptied and the index becomes 2.
        m_ulaRoomNo[--currentIndex].text = string.Empty;
    }

    //清除
    private void RoomNoClear(GameObject go)
    {
        Utils.ForEach(m_ulaRoomNo.Length, (int index) =>
        {
            m_ulaRoomNo[index].text = string.Empty;
        });

        currentIndex = 0;
    }

    //加入房间
    private void OnRequestJoinRoom(GameObject go)
    {
        string roomNo = string.Empty;

        // Empty slots add nothing, so a shorter result means digits are missing. For example, four
        // typed digits give length 4, not 6, and the warning popup is shown.
        Utils.ForEach(m_ulaRoomNo.Length,(int index ) =>
        {
            roomNo += m_ulaRoomNo[index].text;
        });

        if (roomNo.Length != m_ulaRoomNo.Length)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_INVITEROOM_MESSAGE");
            return;
        }

        Singleton<InviteRoomMgr>.Instance().InviteCode = roomNo;
      
        // If the room template is missing, the method returns here and the popup stays open.
        RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[1050];
        if (roomTemplate == null)
        {
            return;
        }
        // The join request is sent only inside the limit-check callback. OnClose then runs as soon
        // as CheckLimit returns.
        Utils.CheckLimit(roomTemplate.Limit, () =>
        {
            Singleton<InviteRoomMgr>.Instance().OnRequestJoinRoom(m_chairdId, m_checkCode);
        });
        OnClose(null);
    }

    private void OnClose (GameObject go)
    {
        // Only hides the popup. The typed digits and the built keypad stay for the next InitView.
        gameObject.SetActive(false);
    }
}
