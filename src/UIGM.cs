/*
 * Debug command console: Awake wires an open button that slides the panel in or out with a
 * position tween, and wires both an enter button and the input's submit event to SendGMMessage.
 * SendGMMessage splits the typed line on spaces and dispatches on the first token. Depending on
 * the command, it changes local settings, calls local managers, or sends a request to a gmHandler
 * route on the server, then shows a popup echoing the command. Arguments are read by position from
 * the split array, so each command expects its values in a fixed order after the keyword.
 */
using UnityEngine;

public class UIGM : MonoBehaviour
{
    UIPart self;

    /// <summary>
    /// 打开UI
    /// </summary>
    Transform mTfOpen;

    /// <summary>
    /// 回车
    /// </summary>
    Transform mEnter;

    /// <summary>
    /// 自定义GM指令
    /// </summary>
    UIInput mInput;

    /// <summary>
    /// 平移动画
    /// </summary>
    TweenPosition mTp;

    void Awake()
    {
        self = GetComponent<UIPart>();

        // Parts are fetched by index from the UIPart list, so its entries must be ordered open
        // button, input, enter button, position tween.
        mTfOpen = self.Get(0);
        mInput = self.Get<UIInput>(1);
        mEnter = self.Get(2);
        mTp = self.Get<TweenPosition>(3);

        Utils.OnClick(mTfOpen,OpenGMPanel);
        Utils.OnClick(mEnter, SendGMMessage);

        //回车调用的回调
        mInput.onSubmit.Add(new EventDelegate(this, "OnSubmit"));
    }

    private void OnSubmit()
    {
        // Null is passed as the sender because SendGMMessage never reads it.
        SendGMMessage(null);
    }

    private void SendGMMessage(GameObject go)
    {
        string gmStr = mInput.value;

        // A dash anywhere passes this check, so "abc-x" gets through and then falls to the default
        // branch, which shows the wrong-command popup instead.
        if (!gmStr.Contains("-"))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_WRONG_GM");
            return;
        }

        SimpleJson.JsonObject jsonGMData = new SimpleJson.JsonObject();
        SimpleJson.JsonObject _userParam = new SimpleJson.JsonObject();

        // Every recognized keyword, including purely local ones, leaves this true; only the
        // default branch clears it.
        bool flag = true;

        // Splitting is on single spaces, so "-setmoney 500" gives two tokens; two spaces in a row
        // produce an empty token that shifts every later argument.
        string[] sendData = gmStr.Split(' ');
        switch (sendData[0])
        {
            case "-setip":
                FrameWork.Define.WEB_SERVER_URL = sendData[1];
                break;
            case "-setactive":
                FrameWork.Define.EXCHANGE_WEB = sendData[1];
                break;
            case "-setversion":
                // Takes two arguments and rejoins them with one space, e.g. "-setversion 1.2 beta"
                // stores "1.2 beta".
                FrameWork.Define.VERSION = sendData[1] + " " + sendData[2];
                break;
            case "-clearlogin":
                AccountMgr.Instance().DelAllData();
                break;
            case "-setchannelid":
                SDKManager.Instance().ChannelID = System.Convert.ToInt32(sendData[1]);
                AccountMgr.Instance().ClearQuickLoginInfo();
                break;
            case "-additem":
                // The first argument is used as the key as typed and the second is parsed as the
                // count; both are nested under "award" and sent to gainAward.
                _userParam[sendData[1]] = Utils.TryParseInt(sendData[2]);
                jsonGMData["award"] = _userParam;
                Debuger.Log(jsonGMData);
                Net.Instance().Request("gameFrame.gmHandler.gainAward", jsonGMData);
                break;
            case "-setmoney":
                // money and nuclear are parsed with the ulong parser, while vip_exp and diamond
                // use the int parser; all four are sent to setPlayerInfo under "userParam".
                _userParam["money"] = Utils.TryParseUlong(sendData[1]);
                jsonGMData["userParam"] = _userParam;
                Debuger.Log(jsonGMData);
                Net.Instance().Request("gameFrame.gmHandler.setPlayerInfo", jsonGMData);
                break;
            case "-setnuclear":
                _userParam["nuclear"] = Utils.TryParseUlong(sendData[1]);
                jsonGMData["userParam"] = _userParam;
                Debuger.Log(jsonGMData);
                Net.Instance().Request("gameFrame.gmHandler.setPlayerInfo", jsonGMData);
                break;
            case "-setvipexp":
                _userParam["vip_exp"] = Utils.TryParseInt(sendData[1]);
                jsonGMData["userParam"] = _userParam;
                Debuger.Log(jsonGMData);
                Net.Instance().Request("gameFrame.gmHandler.setPlayerInfo", jsonGMData);
                break;
            case "-setdiamond":
                _userParam["diamond"] = Utils.TryParseInt(sendData[1]);
                jsonGMData["userParam"] = _userParam;
                Debuger.Log(jsonGMData);
                Net.Instance().Request("gameFrame.gmHandler.setPlayerInfo", jsonGMData);
                break;
            case "-getconfig":
                // Only logs the result of TemplateBase.LoadData for the named argument and parsed
                // id through NGUIDebug; nothing is sent to the server.
                NGUIDebug.ForceLog(FrameWork.TemplateBase.LoadData(sendData[1], Utils.TryParseInt(sendData[2])));
                break;
            case "-addrobot":
                // The request carries only the local player's chair id taken from GameMgr.
                jsonGMData["chairID"] = GameMgr.Instance().Self.ChairId;
                Debuger.Log(jsonGMData);
                Net.Instance().Request("gameFrame.gmHandler.addRobotOnTable", jsonGMData);
                break;
            case "-setdebug":
                // The negation of the parsed argument is saved, so "-setdebug false" stores true;
                // Convert.ToBoolean accepts only true/false text in any case and throws
                // FormatException otherwise.
                SetMgr.Instance().SaveToggleDB(Toggle.debug, !System.Convert.ToBoolean(sendData[1]));
                break;
            case "-openurl":
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_Url, sendData[1]);
                break;
            case "-opendownload":
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_Url, FrameWork.Define.DOWNLOAD_URL);
                break;
            case "-setpoplevel":
                PopGame.PopGameMgr.Instance().EnterLevel(Utils.TryParseInt(sendData[1]));
                break;
            case "-setfishgroup":
                // The table and room come from GameMgr and the single argument is the fish array
                // id sent to clearScreen.
                jsonGMData["tableID"] = GameMgr.Instance().TableId;
                jsonGMData["roomID"] = GameMgr.Instance().RoomId;
                jsonGMData["fishArrayID"] = Utils.TryParseInt(sendData[1]);
                Net.Instance().Request("gameFrame.gmHandler.clearScreen", jsonGMData);
                break;
            case "-timemission":
                jsonGMData["tableID"] = GameMgr.Instance().TableId;
                jsonGMData["roomID"] = GameMgr.Instance().RoomId;
                jsonGMData["chairID"] = GameMgr.Instance().Self.ChairId;
                Net.Instance().Request("gameFrame.gmHandler.activeTimeLimitMission", jsonGMData);
                break;
            case "-newfish":
                jsonGMData["tableID"] = GameMgr.Instance().TableId;
                jsonGMData["roomID"] = GameMgr.Instance().RoomId;
                jsonGMData["fishType"] = Utils.TryParseInt(sendData[1]);
                Net.Instance().Request("gameFrame.gmHandler.callFishByType", jsonGMData);
                break;
            case "-showframe":
                // Only this command reads a reply: the callback puts the response text into a
                // one-button popup. The other requests pass no callback.
                Net.Instance().Request("gameFrame.gmHandler.getSelfGameFrameId", jsonGMData, res =>
                  {
                      PopObj pop = new PopObj();
                      pop.Type = FrameWork.PopType.Button1PopView;
                      pop.TextKey = res.ToString();
                      Singleton<UIPopsMgr>.Instance().CreatePop(pop);
                  });
                break;
            case "-newfishking":
                jsonGMData["fishType"] = Utils.TryParseInt(sendData[1]);
                Net.Instance().Request("gameFrame.gmHandler.startFishKingSystem", jsonGMData);
                break;
            default:
                flag = false;
                break;
        }

        // The success popup appears as soon as a keyword matches and any request is issued, not
        // after a server reply.
        if (flag)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Send GM Message Vic:" + gmStr);
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("@ERROR WRONG GM:" + gmStr);
        }
    }
    /// <summary>
    /// 打开GM界面
    /// </summary>
    /// <param name="go"></param>
    private void OpenGMPanel(GameObject go)
    {
        // The panel toggles only when it rests at one end of the tween; a click mid-slide matches
        // neither end and is ignored.
        if (mTp.transform.localPosition == mTp.from)
        {
            mTp.PlayForward();
        }
        else if (mTp.transform.localPosition == mTp.to)
        {
            mTp.PlayReverse();
        }
    }
}
