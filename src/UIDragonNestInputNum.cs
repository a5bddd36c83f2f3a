/*
 * Six-digit code entry for joining a private dragon nest through an on-screen keypad. On every
 * enable it asks DragonNestMgr for the player's own nest: a private one prefills its code, and any
 * other result clears the digits. currentIndex is the shared cursor into m_ulaRoomNo that the
 * digit, backspace and clear keys move. The confirm button joins only when every slot is filled.
 */
using UnityEngine;

public class UIDragonNestInputNum : UIPopView
{
    /// <summary>
    /// Digit slots, assigned outside NguiBuf; the code logic expects six of them.
    /// </summary>
    public UILabel[] m_ulaRoomNo;
    /// <summary>
    /// 6位数
    /// </summary>
    [NguiBufField(0)]
    UILabel m_labelRoomNo;

    /// <summary>
    /// Grid
    /// </summary>
    [NguiBufField(1)]
    UIGrid m_gridKeyboard;

    /// <summary>
    /// 确定按钮
    /// </summary>
    [NguiBufField(2)]
    Transform m_btnConfirm;

    /// <summary>
    /// 数字模板
    /// </summary>
    [NguiBufField(3)]
    Transform m_btnKey;

    /// <summary>
    /// Keypad order as laid out by the grid: AC clears all slots, C deletes one digit, and the rest
    /// are digits.
    /// </summary>
    string[] m_saKeyName = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "AC", "0", "C" };

    int currentIndex;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        Utils.OnClick(m_btnConfirm, OnRequestJoinRoom, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Singleton<DragonNestMgr>.Instance().GetSelfCreateNest((isExit,selfNestInfo) => 
        {
            if (isExit)
            {
                if (selfNestInfo.nestType == DragonNestType.Private)
                {
                    var numCode = selfNestInfo.Code.ToString();
                    // Puts the cursor past the last slot, so digit keys do nothing until backspace
                    // or clear.
                    currentIndex = 6;
                    InitView(numCode);
                    return;
                }
            }
            
            var numbCode = string.Empty;
            InitView(numbCode);
        });
        
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="code"></param>
    public void InitView(string code = "")
    {
        if (!string.IsNullOrEmpty(code))
        {
            // The code must have at least six characters or Substring throws.
            Utils.ForEach(6, index =>{ m_ulaRoomNo[index].text = code.Substring(index,1); });
        }
        else
        {
            RoomNoClear();
        }

        // Keys are built only once; later opens only refresh the digits.
        if (m_gridKeyboard.transform.childCount > 0)
            return;

        for (int i = 0; i < m_saKeyName.Length; i++)
        {
            var go = Utils.Clone(m_btnKey, m_gridKeyboard.transform);
            var key = m_saKeyName[i];
            // The key's text is stored as its GameObject name, which OnKeyButtonClick writes into
            // the slot.
            go.name = key;

            var spKey = go.GetComponent<UISprite>();
            var labTxt = go.Find("Label").GetComponent<UILabel>();
            switch (key)
            {
                case "AC":
                    spKey.spriteName = "btn_green_01";
                    labTxt.text = Localization.Get("TEXT_INVITEROOM_BTN_CLEAR");
                    Utils.OnClick(go, RoomNoClear, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                    break;
                case "C":
                    spKey.spriteName = "btn_blue_01";
                    labTxt.text = Localization.Get("TEXT_INVITEROOM_BTN_BACKSPACE");
                    Utils.OnClick(go, RoomNoBackspace, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                    break;
                default:
                    spKey.spriteName = "btn_brown_01";
                    labTxt.text = key;
                    Utils.OnClick(go, OnKeyButtonClick, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                    break;
            }
        }

        m_gridKeyboard.Reposition();
    }

    void OnKeyButtonClick(GameObject go)
    {
        // Only slots 0 to 5 exist, so a seventh press is ignored.
        if (currentIndex > 5)
            return;

        m_ulaRoomNo[currentIndex].text = go.name;
        ++currentIndex;
    }


    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="go"></param>
    void RoomNoBackspace(GameObject go)
    {
        if (currentIndex == 0)
            return;

        // Pre-decrement: with the cursor at 3, slot 2 is blanked and the cursor becomes 2.
        m_ulaRoomNo[--currentIndex].text = string.Empty;
    }

    /// <summary>
    /// 清除
    /// </summary>
    /// <param name="go"></param>
    void RoomNoClear(GameObject go=null)
    {
        Utils.ForEach(m_ulaRoomNo.Length, index =>
        {
            m_ulaRoomNo[index].text = string.Empty;
        });
        currentIndex = 0;
    }
    void OnRequestJoinRoom(GameObject go)
    {
        string roomNo = string.Empty;
        Utils.ForEach(m_ulaRoomNo.Length, index =>
        {
            roomNo += m_ulaRoomNo[index].text;
        });

        // Empty slots add nothing, so four digits give length 4 and show a popup instead of
        // joining.
        if (roomNo.Length != m_ulaRoomNo.Length)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_INVITEROOM_MESSAGE");
            return;
        }
        
        Singleton<DragonNestMgr>.Instance().CheckLimit(roomNo, DragonNestType.Private, CheckRoomMeth.JoinRoom);
    }
}
