/*
 * Fills one row of a guild exchange record: Awake binds the five labels through NguiBuf, then
 * InitView shows both item names, the record's short date, and which side of the trade the local
 * player took.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UIExchangeRecordItem : MonoBehaviour
{
    [NguiBufField(0)] private UILabel m_labConsumeName;
    [NguiBufField(1)] private UILabel m_labConsumeItemName;
    [NguiBufField(2)] private UILabel m_labIncomeName;
    [NguiBufField(3)] private UILabel m_labIncomeItemName;
    [NguiBufField(4)] private UILabel m_labDate;
    public string m_recDate;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    public void InitView(GuildExchangeRecord ExRecord, JsonObject PlayerList, int SelfUid)
    {
        ItemTemplate itConsume = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[ExRecord.Consume.ItemTemplateId];
        m_labConsumeItemName.text = string.Format("用{0}x1成功交换", itConsume.Name);

        ItemTemplate itemIncome = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[ExRecord.Income.ItemTemplateId];
        m_labIncomeItemName.text = string.Format("{0}x1", itemIncome.Name);
        // Takes two-character fields at offsets 5 and 8 of Date, so Date needs at least ten
        // characters.
        m_labDate.text = string.Format(Localization.Get("TEXT_BACKSLASH"), ExRecord.Date.Substring(5, 2), ExRecord.Date.Substring(8, 2));
        // Keeps the formatted date text in a public field that other code can read.
        m_recDate = m_labDate.text;
        //用户名字
        if (ExRecord.Uid != SelfUid)
        {
            // When the record's Uid is not the local player, the local player is the consuming
            // side.
            m_labConsumeName.text = "我";
            m_labIncomeName.text = Utils.GetString(Utils.GetJson(PlayerList, ExRecord.Uid.ToString()), "nickName", string.Empty);
        }
        else
        {
            // Otherwise the local player is the receiving side, and Customer names the consumer.
            m_labIncomeName.text = "我";
            m_labConsumeName.text = Utils.GetString(Utils.GetJson(PlayerList, ExRecord.Customer.ToString()), "nickName", string.Empty);
        }

    }
}
