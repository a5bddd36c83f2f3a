/*
 * One reward icon. InitView binds its fields, sets the icon and an optional "name x count" label,
 * then starts a coroutine that moves it to the end position. When iTween finishes that move, it
 * calls FlyToEnd by name, which hides the icon and plays a particle effect at the end position.
 */
using UnityEngine;
using System.Collections;

public class UIMatrixAwardItem : MonoBehaviour {

    [NguiBufFieldAttribute(0)]
    UISprite m_spIcon;

    [NguiBufFieldAttribute(1)]
    UILabel m_labNum;

    [NguiBufFieldAttribute(2)]
	Transform m_tfNum;
    
    Vector3 m_v3EndPos;
     public Item m_item;
    public AnimationCurve jumpType;
    // Use this for initialization

    public void InitView(Item _item, bool showNum, int num, Vector3 endPos,float delayTime=2.8f, bool isUpDown=true)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ItemDiaoLuo,false);

        // Fields are bound again on every InitView, because the icon is reused from a pool.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_item = _item;
        if (_item.ItemTemplateId == (int)EN_ITEM_TEMPLATE_ID.Item_P_Hfquan)
        {
            // This template's sprite depends on Utils.CheckHFVip.
            m_spIcon.spriteName = Utils.CheckHFVip() ? "icon_hufeiquan_suipian" : "huafeiquan";
        }
        else
        {
            Utils.SetIcon(m_spIcon, m_item);
        }
        
        m_spIcon.MakePixelPerfect();
        Utils.SetActive(m_tfNum, showNum);
        if (showNum)
        {
            // Removes every bracketed tag from the item name before it is shown. For example,
            // "[ff0000]Gold[-]" becomes "Gold".
            var name = System.Text.RegularExpressions.Regex.Replace(FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_item.ItemTemplateId].Name, @"\[.*?\]", string.Empty);
            m_labNum.text = string.Format("{0}x{1}", name, num);
        }

        if (isUpDown)
        {
            StartCoroutine(UpAndDownFly(endPos,delayTime));
        }
        else
        {
            StartCoroutine(Fly(endPos, delayTime));
        }
       
        // FlyToEnd reads this after the move ends, so it is in place even though it is set after
        // the coroutine starts.
        m_v3EndPos = endPos;
    }

    IEnumerator UpAndDownFly(Vector3 destination,float delayTime)
    {
        // Timeline: 0.1 s wait, then a 0.3 s rise of 50 units, then settling to 1/3, 2/3 and 1/2
        // of the rise in three 0.3 s steps, about 1.3 s in all. After that comes the 1 s move to
        // the destination; delayTime does not affect this path.
        yield return new WaitForSeconds(0.1f);
        Vector3 randomPos = this.transform.localPosition;
        TweenPosition uitp = transform.GetComponent<TweenPosition>();
        Vector3 offset = new Vector3(0, 50, 0);

        float offsetTime = 0.3f;
        uitp.duration = offsetTime;
        uitp.from = randomPos;
        uitp.to = randomPos + offset;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = randomPos + offset;
        uitp.to = randomPos + offset * 1f / 3f;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = randomPos + offset * 1f / 3f;
        uitp.to = randomPos + offset * 2f / 3f;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        uitp.from = randomPos + offset * 2f / 3f;
        uitp.to = randomPos+offset*1f/2f;
        uitp.Replay();

        yield return new WaitForSeconds(offsetTime);

        // iTween sends "FlyToEnd" to this GameObject when the move completes, so that method name
        // must stay as it is.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", destination, "time", 1f, "easetype", iTween.EaseType.easeInQuad,
                "oncomplete", "FlyToEnd"));
    }

    IEnumerator Fly(Vector3 endPos,float delayTime)
    {
        // Waits delayTime seconds (2.8 by default) before the 1 s move.
        yield return new WaitForSeconds(delayTime);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", endPos, "time", 1f, "easetype", iTween.EaseType.easeInQuad,
                "oncomplete", "FlyToEnd"));
    }

    public void FlyToEnd()
    {
        Utils.SetActive(this.transform, false);
        EffectMngr.Instance().CreatEnergystroPar(UIMgr.UIRoot, m_v3EndPos, 0.8f, false);

    }
}
