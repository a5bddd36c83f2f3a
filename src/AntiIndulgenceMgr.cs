/*
 * Decides whether a purchase may proceed under age-based limits and keeps the player's bracket in
 * playerType. GetCommonAntiIndulgence asks the server for real-name status. A certified age goes
 * through NotifyServeAge, which reports it and maps it to a bracket in JudgePlayer; uncertified
 * players get the UIAuthen panel instead. Trigger relies on that bracket: it stores the goods,
 * then buys at once, starts verification, or fetches the month's spending so JudgeCharge can test
 * it against the bracket's template limits. Refusals are shown through CreatePop.
 */
using FrameWork;
using System;
using UnityEngine;

public class AntiIndulgenceMgr : Singleton<AntiIndulgenceMgr>
{
    /// <summary>
    /// Values 1 to 3 double as template ids: JudgePlayer casts a matching id to this enum, and
    /// JudgeCharge looks templates up by (int)playerType.
    /// </summary>
    public enum PlayerType
    {
        TOURIST = 0,
        ONE, TWO, THREE, ADULT
    }
    public PlayerType playerType;
    public int currentCharge;
    public GoodsTemplate currentTemplate;
    public enum POPTYPE
    {
        LONGTIME = 0,
        TIMELIMIT, CANTCHARGE, ONCECHARGE, MONTHCHARGE,
        TOURISTLONGTIME
    }
    public class AntiIndulgenceTemplate : ITemplate
    {
        public int templateId;
        public int ageMin;
        public int ageMax;
        public int OnceChargeMax;
        public int MonthCharge;
        /// <summary>
        /// Absent fields read as -1, and a -1 limit makes any positive price or total exceed it.
        /// </summary>
        public void Analysic(int id, SimpleJson.JsonObject js)
        {
            templateId = id;
            ageMin = Utils.GetInt(js, "ageMin", -1);
            ageMax = Utils.GetInt(js, "ageMax", -1);
            OnceChargeMax = Utils.GetInt(js, "OnceChargeMax", -1);
            MonthCharge = Utils.GetInt(js, "MonthCharge", -1);
        }
    }
    public class AntiIndulgenceTemplateMgr : TemplateMgr<AntiIndulgenceTemplateMgr, AntiIndulgenceTemplate>
    {
        public AntiIndulgenceTemplateMgr()
        {
            Load("antiIndulgence");
        }
    }

    public void GetCommonAntiIndulgence(Action actionAthenClose)
    {
        // A nonzero result shows the code and falls back to tourist handling. isCertification 1
        // stores the age and runs the close action. isCertification 0 opens the real-name panel,
        // which takes the action to run on close. Other values do nothing.
        MonoSingleton<NetMgr>.Instance().QueryAutenInfo(jo =>
        {
            GetAuthenInfo getAutenInfo = new GetAuthenInfo(jo);
            if (getAutenInfo.result == 0)
            {
                if (getAutenInfo.isCertification == 1)  //已验证过
                {
                    MonoSingleton<SDKManager>.Instance().age = getAutenInfo.age;
                    Singleton<AntiIndulgenceMgr>.Instance().NotifyServeAge();
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_AuthenStatus, true);
                    if (actionAthenClose != null)
                    {
                        actionAthenClose();
                    }
                }
                else if (getAutenInfo.isCertification == 0)
                {
                    MonoSingleton<UIMgr>.Instance().ShowUI(EN_UI_TYPE.UIAUTHEN, true).GetComponent<UIAuthen>().Init(true, actionAthenClose);
                }

            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(getAutenInfo.result.ToString());
                NotifyServeTourist();
            }
        });
              
    }

    /// <summary>
    /// 如果是游客  且关闭防沉迷弹窗  需调用游客登录防沉迷
    /// </summary>
    public void NotifyServeTourist()
    {
        // Passes the SDK manager a locally built result with age -1, so it takes the same path as
        // a failed verification that lets play go on.
        SimpleJson.JsonObject jo = new SimpleJson.JsonObject();
        jo["age"] = -1;
        jo["code"] = SDK_GETVERIFIEDINFO_RESULT.FAILTURE_AND_RESUME;
        MonoSingleton<SDKManager>.Instance().GetVerifiedInfoResult(jo.ToString());
    }


    public void CheckNeedVer()
    {
        if (playerType.Equals(AntiIndulgenceMgr.PlayerType.TOURIST))
        {
            MonoSingleton<SDKManager>.Instance().GetVerifiedInfo(null);
        }
    }

    /// <summary>
    /// 通知后台年龄
    /// </summary>
    public void NotifyServeAge()
    {
        int age = MonoSingleton<SDKManager>.Instance().age;
        SimpleJson.JsonObject jo = new SimpleJson.JsonObject();
        jo["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        // -1 means no real-name data, so the server gets the device IMEI for a tourist login
        // instead of an age.
        if (age.Equals(-1))//未实名
        {
            jo["imei"] = MonoSingleton<SDKManager>.Instance().IMEI;
            MonoSingleton<Net>.Instance().Request(RequestPro.NotifyServeTouristLogin, jo, null);
        }
        else
        {
            jo["age"] = age;
            MonoSingleton<Net>.Instance().Request(RequestPro.NotifyServePlayerAge, jo, null);
        }
        JudgePlayer(age);
    }

    private void JudgePlayer(int age)
    {
        if (age.Equals(-1))
        {
            playerType = AntiIndulgenceMgr.PlayerType.TOURIST;
        }
        else
        {
            playerType = AntiIndulgenceMgr.PlayerType.ADULT;
            // Starts from ADULT and keeps the last template id from 1 to Count whose inclusive age
            // range holds the age; with no match the player stays ADULT. For example, age 15 with
            // template 2 covering 12 to 15 gives TWO.
            var mgr = TemplateMgr<AntiIndulgenceTemplateMgr, AntiIndulgenceTemplate>.Dic;
            for (int i = 1; i <= mgr.Count; i++)
            {
                if (age >= mgr[i].ageMin && age <= mgr[i].ageMax)
                {
                    playerType = (AntiIndulgenceMgr.PlayerType)i;
                }
            }
        }
    }

    public void CreatePop(POPTYPE type, Action<System.Object> action = null)
    {
        string title = string.Empty;
        string content = string.Empty;
        UIAntiIndulgenceTip.SKIPTYPE skip = UIAntiIndulgenceTip.SKIPTYPE.TIMEREASON;
        // Time pops share title 1 and charge pops share title 2; only the content key differs.
        switch (type)
        {
            case POPTYPE.LONGTIME:
                title = Localization.Get("TEXT_ANTIINDULGENCE_TITLE1");
                content = Localization.Get("TEXT_ANTIINDULGENCE_CONTENT1");
                skip = UIAntiIndulgenceTip.SKIPTYPE.TIMEREASON;
                break;
            case POPTYPE.TIMELIMIT:
                title = Localization.Get("TEXT_ANTIINDULGENCE_TITLE1");
                content = Localization.Get("TEXT_ANTIINDULGENCE_CONTENT2");
                skip = UIAntiIndulgenceTip.SKIPTYPE.TIMEREASON;
                break;
            case POPTYPE.CANTCHARGE:
                title = Localization.Get("TEXT_ANTIINDULGENCE_TITLE2");
                content = Localization.Get("TEXT_ANTIINDULGENCE_CONTENT3");
                skip = UIAntiIndulgenceTip.SKIPTYPE.CHARGERESON;
                break;
            case POPTYPE.ONCECHARGE:
                title = Localization.Get("TEXT_ANTIINDULGENCE_TITLE2");
                content = Localization.Get("TEXT_ANTIINDULGENCE_CONTENT4");
                skip = UIAntiIndulgenceTip.SKIPTYPE.CHARGERESON;
                break;
            case POPTYPE.MONTHCHARGE:
                title = Localization.Get("TEXT_ANTIINDULGENCE_TITLE2");
                content = Localization.Get("TEXT_ANTIINDULGENCE_CONTENT5");
                skip = UIAntiIndulgenceTip.SKIPTYPE.CHARGERESON;
                break;
            case POPTYPE.TOURISTLONGTIME:
                title = Localization.Get("TEXT_ANTIINDULGENCE_TITLE1");
                content = Localization.Get("TEXT_ANTIINDULGENCE_CONTENT6");
                skip = UIAntiIndulgenceTip.SKIPTYPE.TIMEREASON;
                break;
        }
        GameObject ui = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIANTIINDULGENCEPOP);
        ui.GetComponent<UIAntiIndulgenceTip>().Set(title, content, skip, action);
    }

    public void Trigger(GoodsTemplate template)
    {
        // JudgeCharge and the tip pop's charge path buy currentTemplate, not a passed argument.
        currentTemplate = template;
        if (playerType.Equals(AntiIndulgenceMgr.PlayerType.TOURIST))
        {
            // A tourist verifies first only when NEED_PAY_VERIFIED is set, and this call then ends
            // without buying.
            if (MonoSingleton<SDKManager>.Instance().NEED_PAY_VERIFIED)
            {
                MonoSingleton<SDKManager>.Instance().GetVerifiedInfo(null);
            }
            else
            {
                MonoSingleton<RechargeCommonApi>.Instance().BuyGoods(template);
            }
        }
        else if (playerType.Equals(AntiIndulgenceMgr.PlayerType.ADULT))
        {
            MonoSingleton<RechargeCommonApi>.Instance().BuyGoods(template);
        }
        else
        {
            // Brackets ONE to THREE need the month's spending from the server before JudgeCharge
            // can judge the price.
            SimpleJson.JsonObject jo = new SimpleJson.JsonObject();
            jo["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
            MonoSingleton<Net>.Instance().Request(RequestPro.GetPlayerMonthCharge, jo, JudgeCharge);
            currentCharge = template.Price;
        }
    }

    public void JudgeCharge(SimpleJson.JsonObject o)
    {
        int
            charge = Utils.GetInt(o, "alreadyCharge", -1);
        var mgr = TemplateMgr<AntiIndulgenceTemplateMgr, AntiIndulgenceTemplate>.Dic;
        // Bracket ONE is refused every purchase. Other brackets check the price against
        // OnceChargeMax, then the month total against MonthCharge. Example: bracket TWO with
        // limits 50 and 200 and 180 already spent. A price of 30 passes the first check, but 210
        // exceeds 200, so MONTHCHARGE shows. A price of 20 reaches exactly 200 and buys.
        if (playerType.Equals(PlayerType.ONE))
        {
            CreatePop(POPTYPE.CANTCHARGE);
            return;
        }
        else if (currentCharge > mgr[(int)playerType].OnceChargeMax && !playerType.Equals(PlayerType.ONE))
        {
            CreatePop(POPTYPE.ONCECHARGE);
            return;
        }
        int theMonthCharge = charge + currentCharge;
        if (theMonthCharge > mgr[(int)playerType].MonthCharge)
        {
            CreatePop(POPTYPE.MONTHCHARGE);
            return;
        }
        else
        {
            MonoSingleton<RechargeCommonApi>.Instance().BuyGoods(currentTemplate);
        }
    }
}
