/*
 * Fills one share card from a ShareTemplate and reacts to its button. InitShareCard stores the
 * template and its award list, instantiates one m_item copy per award under Award, and then styles
 * the card. PlatformType 1 gives an invite-style card with a fixed button size and position, while
 * other types show share progress read from the msg object. The button handler uses the same
 * split: it requests the invite home page for type 1 and otherwise shares the template's Desc as a
 * webpage behind a one-second click gate. Awake must run before InitShareCard, which uses the
 * child references and m_pos cached there.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using cn.sharesdk.unity3d;
using FrameWork;

public class UIShareCardView : MonoBehaviour
{
    private Transform m_transform;        // the panel this script is attached to
    /// <summary>
    /// Prefab copied once per award in InitAward.
    /// </summary>
    public Transform m_item;
    private UISprite m_icon;
    private Transform m_button;
    private UISprite m_buttonIcon;
    private UILabel m_messageLab;
    private Transform m_mesLab;
    private UILabel m_titleLab;
    private Transform m_Award;
    private ShareTemplate m_template;
    /// <summary>
    /// Button position recorded in Awake and restored for PlatformType 1 cards.
    /// </summary>
    private Vector3 m_pos;
    private bool isClick = true;
    /// <summary>
    /// Label position applied on PlatformType 1 cards.
    /// </summary>
    private Vector3 m_Lab = new Vector3(0, 5, 0);
    Player player = Singleton<GameMgr>.Instance().Self;
    List<Item> m_awardlist = new List<Item>();
    private void Awake()
    {
        //设置myTransform;
        m_transform = transform;
        m_button = m_transform.Find("Sure");
        m_buttonIcon = m_transform.Find("Sure").GetComponent<UISprite>();
        m_Award = m_transform.Find("Award");
        m_messageLab = m_transform.Find("Sure/Label").GetComponent<UILabel>();
        m_mesLab = m_transform.Find("Sure/Label");
        m_icon = m_transform.Find("Icon").GetComponent<UISprite>();
        m_titleLab = m_transform.Find("TitleLab").GetComponent<UILabel>();
        m_pos = m_button.localPosition;
        Utils.OnClick(m_button, OnClickButton, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    // Called when the user clicks the button
    private void OnClickButton(GameObject obj)
    {
        if (isClick)
        {
			Debuger.Log ("m_template.PlatformType=" + m_template.TemplateId);
            if (m_template.PlatformType == 1)
            {
                MonoSingleton<NetMgr>.Instance().RequesInviteFriendsHomePage();
            }
            else
            {
                // The gate closes before the share call so clicks during the next second are
                // ignored; type 1 clicks are not gated.
                isClick = false;
                StartCoroutine(RevertStatus());
                // PlatformType is cast straight to ShareSDK's PlatformType, so template values
                // other than 1 must be valid members of that enum.
                MonoSingleton<ShareSdkUtils>.Instance().SharePlatform((PlatformType)m_template.PlatformType, m_template.Desc, ContentType.Webpage);
            }
        }
    }

    private IEnumerator RevertStatus()
    {
        StopCoroutine("RevertStatus");
        yield return new WaitForSeconds(1.0f);
        isClick = true;
    }

    /// <summary>
    /// 初始化 从模版中读取
    /// </summary>
    /// <param name="template"></param>
    /// <param name="msg"></param>
    public void InitShareCard(ShareTemplate template, JsonObject msg)
    {
        // m_template and m_awardlist are set before the award loop because InitAward reads both.
        m_template = template;
        m_awardlist = template.AwardList;
        Transform boundIn = m_transform.Find("BoundIn");
        // The loop variable hides the m_item prefab field only inside this loop; InitAward still
        // instantiates the field.
        foreach (Item m_item in m_awardlist)
        {
            InitAward(m_item);
        }
        m_icon.spriteName = template.Icon;
        m_titleLab.text = template.Name;
        if (template.PlatformType == 1)
        {
            m_messageLab.text = "TEXT_LABLE_SHARE01";
            m_messageLab.color = Color.black;
            m_buttonIcon.spriteName = "UI_AnNiu_V2C";
            m_transform.GetComponent<UISprite>().enabled = true;
            boundIn.gameObject.SetActive(true);
            float width =160;
            float height = 80;
            // The button sprite becomes 160x80 centred on its pivot, with its rect starting at
            // (-80, -40).
            m_buttonIcon.SetRect(-width/2, -height/2, width, height);
            m_button.localPosition = m_pos;
            m_mesLab.localPosition = m_Lab;
        }
        else
        {
			Debuger.Log ("msg=" + msg);
            // With no msg the card keeps the awards, icon and title set above, but its button
            // label is left as it was.
            if (msg == null)
            {
                return;
            }
            // 10000 marks a template with no entry in msg, and progress then stays 0.
            int templateId = msg.ContainsKey(Convert.ToString(template.TemplateId)) ? template.TemplateId : 10000;

            int count = template.Count;            
            int progress = 0;
            if (templateId != 10000)
            {
                JsonObject shareJson = msg[Convert.ToString(template.TemplateId)] as JsonObject;
                progress = Convert.ToInt32(shareJson["progress"]);
            }
            m_transform.GetComponent<UISprite>().enabled = false;
            boundIn.gameObject.SetActive(false);

            // The label is the localized TEXT_LABLE_SHARE pattern filled with progress and count,
            // e.g. 0 and 3.
            m_messageLab.text = string.Format(Localization.Get("TEXT_LABLE_SHARE"), progress, count);   
                
           
        }
    }

    private void InitAward(Item item)
    {
        ItemTemplate itemTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[item.ItemTemplateId];
        Transform tempItem = Transform.Instantiate(m_item, Vector3.zero, Quaternion.identity) as Transform;
        tempItem.parent = m_Award;
        tempItem.localScale = Vector3.one;
        UISprite icon = tempItem.Find("icon").GetComponent<UISprite>();
        Transform iconbg = tempItem.Find("icon/splash_L");
        UILabel nums = tempItem.Find("nums").GetComponent<UILabel>();

        // A zero count shows an 80x80 icon with the template's Desc and the splash background
        // instead of a quantity.
        if (item.Num == 0)
        {
            icon.spriteName = itemTemplate.Icon;
            float width = 80;
            float height = 80;
            icon.SetRect(-width /2, -height /2, width, height);
            nums.text = m_template.Desc;
            iconbg.gameObject.SetActive(true);
        }
        else
        {

            icon.spriteName = itemTemplate.Icon;
            // A single award reads "  x 5" for Num 5; when there are several awards each reads
            // "x5+".
            if (m_awardlist.Count == 1)
            {
                nums.text = string.Format("  x {0}", item.Num);
            }
            else
            {
                nums.text = string.Format("x{0}+", item.Num);
            }
            iconbg.gameObject.SetActive(false);
        }
    }
}
