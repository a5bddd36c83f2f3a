/*
 * Keeps the player's mail list, keyed by mail id, and the requests that fill it and act on it.
 * RequestEmailData clears the list and fetches it again, and Refresh adds each mail in the
 * response's mailData array, sorts, and tells the mail view to redraw. RequestGiftOnSure sends
 * claim or delete actions, and its success handler refetches the whole list, so the server's copy
 * replaces any local removals. The list is also cleared on logout.
 */
using System.Collections.Generic;
using SimpleJson;

public class EmailMgr : GameData<EmailMgr, int, EmailMessage>
{
    private bool mHasVoucher;

    public bool IsEmpty
    {
        get { return (data == null) || (data.Count == 0); }
    }

    public bool HasNew
    {
        get
        {
            foreach (var v in data.Values)
            {
                if (!v.mailIsRead)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool HasVoucher
    {
        get { return mHasVoucher; }
        set { mHasVoucher = value; }
    }

    public EmailMgr()
    {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(DeleteAll);
    }

    public void RequestEmailData()
    {
        // Clearing first drops mails the server no longer returns instead of leaving them in the
        // list.
        DeleteAll();
        NGUIDebug.Log("Get Email From Server");
        MonoSingleton<Net>.Instance().Request(RequestPro.addPush, null, Refresh);
    }

    public override void Refresh(JsonObject emailMsg)
    {
        NGUIDebug.Log("email " + emailMsg);
        Debuger.Log("addPush:<color=darkblue>" + emailMsg + "</color>");
        // An empty response adds nothing, but the list is still sorted and the view still
        // notified.
        if (emailMsg.Count == 0)
        {
            NGUIDebug.Log("No Email At All");
        }
        else
        {
            JsonArray msg = Utils.GetArray(emailMsg, "mailData");

            foreach (object temp in msg)
            {
                JsonObject tempObj = temp as JsonObject;
                EmailMessage _temp = new EmailMessage(tempObj);
                Add(_temp.mailId, _temp);
            }
        }
        Sort();
        Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_EmailView, null);
    }

    /// <summary>
    /// 发送信息至后台
    /// 0 领取奖励 1 删除邮件 2 一键领取 3 一键删除 4 删除已读
    /// </summary>
    public void RequestGiftOnSure(int status, int mailId = 0)
    {
        // Only the bulk actions do local work first. Status 2 and 3 remove matching mails locally,
        // and if none matched they show a notice and return without sending the request.
        if (status == 0)
        {
        }
        else if (status ==1)
        {

        }
        else if (status == 2)
        {
            int getMailNum = OneKeyGetEmailMethod();
            if (getMailNum == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_MAIL_TO_DEL");
                return;
            }
        }
        else if (status == 3)
        {
            int deleteMailNum = OneKeyDeleteEmailMethod();
            if (deleteMailNum == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_MAIL_TO_DEL");
                return;
            }
        }

        JsonObject o = new JsonObject();
        o["type"] = status;
        // Single-mail actions send the given mailId; every other status, including 4, sends -1.
        if (status == 0 || status == 1)
        {
            o["id"] = mailId;
        }
        else
        {
            o["id"] = -1;
        }
        Debuger.Log(o);
        MonoSingleton<Net>.Instance().Request(RequestPro.quitPush, o,
            js =>
            {
                ResponseGiftOnSure(js, status, mailId);
            });
    }

    private void ResponseGiftOnSure(JsonObject emailMsg, int status, int mailId)
    {
        // A missing result field reads as -1 and takes the failure branch.
        int Result = Utils.GetInt(emailMsg, "result",-1);
        if (Result == 0)
        {
            // Claiming one mail needs that mailId still in Data, since the award popup looks up
            // its goodsObj by key.
            if (status == 0)
            {
                Debuger.Log("Get Mail Award Success！");
                //显示领奖成功弹窗
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(Instance().Data[mailId].goodsObj, null);
                mHasVoucher = true;
            }
            else if (status == 1)
            {
                Debuger.Log("Delet Mail Success！");
            }
            else if (status == 2)
            {
                Debuger.Log("Get Mail Award Success！");
                //显示一键领取提示
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_GET_MAIL_VIC");
                OneKeyGetEmailMethod();
            }
            else if (status == 3)
            {
                Debuger.Log("Delect Mail Success！");
                //显示一键删除提示
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_DEL_MAIL_VIC");
                OneKeyDeleteEmailMethod();
            }
            // Every successful status reloads the list from the server after its own handling.
            RequestEmailData();
            Instance().Sort();
        }
        else
        {
            Debuger.Log("Get Mail Award Fail！！！");
        }
    }

    private int OneKeyDeleteEmailMethod()
    {
        int DeletMailNum = 0;
        if (Instance().IsEmpty)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_MAIL_TO_DEL");
            return DeletMailNum;
        }

        // Ids are collected first and deleted after the loop, because a dictionary cannot change
        // while it is being enumerated.
        List<int> key = new List<int>();
        foreach (EmailMessage item in Instance().Data.Values)
        {
            if (item.mailIsRead)
            {
                DeletMailNum ++;
                key.Add(item.mailId);
            }
        }
        key.ForEach(i => Delete(i)) ;
        Sort();

        // Besides the local removal, a type 4 request with no id is sent, and its reply only
        // re-sorts. The count is local: 3 read mails out of 5 returns 3 before the server answers.
        JsonObject o = new JsonObject();
        o["type"] = 4;
        Debuger.Log(o);
        MonoSingleton<Net>.Instance().Request(RequestPro.quitPush, o,
            delegate (JsonObject res)
            {
                Sort();
            });

        return DeletMailNum;
    }

    private int OneKeyGetEmailMethod()
    {
        int GetMailNum = 0;
        if (Instance().IsEmpty)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_MAIL_TO_DEL");
            return GetMailNum;
        }

        List<int> key = new List<int>();
        foreach (EmailMessage item in Instance().Data.Values)
        {
            // A mail counts only when haveGoods is exactly 1. Nothing is sent here; the caller
            // sends the request.
            if (item.haveGoods == 1)
            {
                GetMailNum++;
                key.Add(item.mailId);
            }
        }
        key.ForEach(i => Delete(i)) ;
        Sort();
        return GetMailNum;
    }

    public int GetNewId
    {
        get
        {
            // Returns the mailId of the first entry met in enumeration, which depends on Sort
            // having refilled the dictionary, or -1 when it is empty.
            if (IsEmpty)
            {
                return -1;
            }
            foreach (var v in Instance().Data)
            {
                return v.Value.mailId;
            }
            return -1;
        }
    }

    public void Sort()
    {
        // Values are copied, sorted with EmailCompare, and re-added to the cleared dictionary in
        // that order.
        List<EmailMessage> items = new List<EmailMessage>(data.Values);

        items.Sort(new EmailCompare());

        data.Clear();

        for (int i = 0; i < items.Count; i ++)
        {
            data.Add(items[i].mailId, items[i]);
        }
    }
}

public class EmailCompare : IComparer<EmailMessage>
{
    /// <summary>
    /// Unread mails come before read ones (false sorts before true), then lower haveGoods, then
    /// lower mailId. Example: unread id 9 precedes read id 2, and for two unread mails with equal
    /// haveGoods, id 4 precedes id 7.
    /// </summary>
    int IComparer<EmailMessage>.Compare(EmailMessage x, EmailMessage y)
    {
        if (x.mailIsRead.CompareTo(y.mailIsRead) != 0)
        {
            return x.mailIsRead.CompareTo(y.mailIsRead);
        }

        if (x.haveGoods.CompareTo(y.haveGoods) != 0)
        {
            return x.haveGoods.CompareTo(y.haveGoods);
        }

        return x.mailId.CompareTo(y.mailId);
    }
}
