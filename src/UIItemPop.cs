/*
 * Item details popup: Set reads the item template by id, fills in the icon, name and description,
 * and then places the popup beside the current mouse position through GetPos.
 */
using UnityEngine;
using FrameWork;

public class UIItemPop : MonoBehaviour {

    UIPart self;

    /// <summary>
    /// 道具图标
    /// </summary>
    UISprite m_icon;
    /// <summary>
    /// 道具名字
    /// </summary>
    UILabel m_name;
    /// <summary>
    /// 道具描述
    /// </summary>
    UILabel m_des;

    UISprite m_bg;

    int m_offset = 50;

    void Awake ()
    {
        self = GetComponent<UIPart>();

        m_icon = self.Get<UISprite>(0);
        m_name = self.Get<UILabel>(1);
        m_des = self.Get<UILabel>(2);
        m_bg = self.Get<UISprite>(3);
    }

    /// <summary>
    /// 这里需要被动调用
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void Set(int id)
    {
        ItemTemplate item = TemplateMgr<ItemTemplateMgr,ItemTemplate>.Dic[id];
        Utils.SetIcon(m_icon, id, 60, -1, false);
        m_name.text = item.Name;
        m_des.text = item.Disc;
        GetPos(Input.mousePosition);
    }
    /// <summary>
    /// 背景可以弹出框的长宽决定
    /// 
    ///偏移的锚点在框的中央
    /// </summary>
    /// <param name="input">Input.</param>
    void GetPos(Vector3 input)
    {
        // Halves use integer division. For a 200×100 background and a pointer at (300, 40), outx =
        // 450 and outy = 40.
        float outx = input.x + m_bg.width / 2 + m_offset;
        float outy = input.y - m_bg.height / 2 + m_offset;

        // Near the right edge, the popup flips to the pointer's left side.
        if(outx > Define.SCREEN_WIDTH - m_bg.width*2)
        {
            outx = input.x - m_bg.width / 2 - m_offset;
        }

        // Keeps the bottom on screen; in the example, outy 40 is raised to 50.
        if (outy <= m_bg.height /2)
        {
            outy = m_bg.height / 2;
        }
        transform.position = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(outx, outy, 0));
    }
}
