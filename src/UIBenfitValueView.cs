/*
 * Alms (relief gold) popup: Init shows the amount, plays the scale tween and locks the claim
 * button behind a countdown, after which the button turns white and clickable. Clicking sends a
 * gainAlms request with the player's device, table, chair and room ids and hides the popup at
 * once. The server reply then updates AlmsTimes and opens an award popup, or opens a normal popup
 * named after the failure code. Leaving the room also hides the popup.
 */
using UnityEngine;
using System;
using System.Collections;
using FrameWork;
using SimpleJson;
using System.Collections.Generic;

public class UIBenfitValueView : UIPopView
{
    [SerializeField] private Transform m_waitStatus;
    [SerializeField] private Transform m_endWait;
    [SerializeField] private UILabel m_labTime;

    [SerializeField] private BoxCollider m_click;
    [SerializeField] private UILabel m_labGold;
    [SerializeField] private UISprite m_btnSp;

    [SerializeField] private TweenScale m_tweenSc; 

	private int m_totalTime = 5;

    void Awake ()
    {
        UIEventListener.Get(m_click.gameObject).onClick = OnClose;

        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Player_Quit_Room, this, (o) =>
        {
            gameObject.SetActive(false);
        });
    }

    public void Init(ulong gold)
    {
        // Shown as x followed by the amount, e.g. 2000 gives x2000.
        m_labGold.text = "x" + gold;

        m_tweenSc.Replay();

        waitCountDown();

        StartCoroutine(CountDown());
    }

    void OnPlayerChange (object obj)
    {
        if(!gameObject.activeInHierarchy)
        {
            return;
        }
        Player player = Singleton<GameMgr>.Instance().Self;
        if(player.Money > 0)
        {
			StopCoroutine ("CountDown");
            gameObject.SetActive(false);
        }
    }

    //倒计时领取救济金
	IEnumerator CountDown ()
	{
        int idx = 0;
		m_totalTime = 5;
		// idx stays 0, so the loop ends when m_totalTime drops below zero: the labels 5s, 4s, 3s,
		// 2s, 1s and 0s appear a second apart, and the button unlocks about six seconds after
		// Init.
		while (idx <= m_totalTime)
		{
			m_labTime.text = String.Format("{0}s", m_totalTime);
			yield return new WaitForSeconds(1);
			m_totalTime--;
		}
		EndCountDown();
	}

    private void waitCountDown()
    {
        m_click.enabled = false;
        m_waitStatus.gameObject.SetActive(true);
        m_endWait.gameObject.SetActive(false);
        m_btnSp.color = Color.gray;
    }

    private void EndCountDown()
    {
        m_click.enabled = true;
        m_waitStatus.gameObject.SetActive(false);
        m_endWait.gameObject.SetActive(true);
        m_btnSp.color = Color.white;
    }

    private void OnClose(object obj)
    {
        Player player = Singleton<GameMgr>.Instance().Self;

        JsonObject jsonMessage = new JsonObject();
        jsonMessage["deviceID"] = MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId;
        //                 *桌子ID
        jsonMessage["tableID"] = Singleton<GameMgr>.Instance().TableId;
        //                *椅子ID
        jsonMessage["chairID"] = player.ChairId;
        //                 *场次ID
        jsonMessage["roomID"] = Singleton<GameMgr>.Instance().RoomId;

        MonoSingleton<Net>.Instance().Request(RequestPro.gainAlms, jsonMessage, (result) =>
        {
            Debuger.Log(result);
            BenifitResult errorType = (BenifitResult)new gainAlms(result).result;
            if(errorType == BenifitResult.Get_Success)
            {
                player.AlmsTimes = Utils.GetInt(result, "almsTimes");
              
                JsonObject param = new JsonObject();
                // The award popup takes item ids as keys; key 1001 carries the gold amount from
                // the reply.
                param["1001"] = result["gold"];
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(param);
            }
            else
            {
              Singleton<UIPopsMgr>.Instance().CreateNormalPop(errorType.ToString());
            }
        }, true, true, string.Empty, null, 60);

        // Runs right after the request is sent, not in its callback, so the popup closes before
        // the reply arrives.
        gameObject.SetActive(false);
    }
}
