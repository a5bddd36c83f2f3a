/*
 * Keeps the client's lottery state and works out which lottery tier the player's exchange points
 * reach. ReGetLotteryState asks the server whether a draw is open, stores the answer in m_State
 * and notifies the UI. CanGet and the two level queries then read m_State, compare template costs
 * with the player's ExchangePoint, and return 0 or false while the state is NONE.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

public class LotteryMgr : Singleton<LotteryMgr>
{   
    
    public LotteryState m_State;
    public List<LotteryTemplate> m_lottery = new List<LotteryTemplate>();
    private GameMgr _gameMgr = Singleton<GameMgr>.Instance();

    public LotteryMgr()
    {        
        m_State = LotteryState.CanNotGet;
        m_lottery = TemplateMgr<LotteryTemplateMgr,LotteryTemplate>.Dic.GetTotalDic;
    } 

    public bool CanGet
    {
        get
        {
            if (m_State == LotteryState.NONE)
                return false;

            if (TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[0].CostItem.Num<=_gameMgr.Self.ExchangePoint)
                return true;

            return false;
        }
    }

    public void ReGetLotteryState()
    {
        JsonObject jo = new JsonObject();
        jo["id"] = 0;
        MonoSingleton<Net>.Instance().Request(RequestPro.dealLuckyDraw, jo, (data) =>
        {
            dealLuckyDraw dld = new dealLuckyDraw(data);
            if (dld.result == 1)
            {
                Singleton<LotteryMgr>.Instance().m_State = LotteryState.CanGet;
            }
            else
            {
                Singleton<LotteryMgr>.Instance().m_State = LotteryState.CanNotGet;
            }
            _gameMgr.Notify(UIGameMsgType.UINotify_Lottery_CanGet , null);
        }, false, true, string.Empty, null, 60);
    }
    
	public int GetNearestLevelOfLottery()
	{
        if (m_State == LotteryState.NONE)
		{
            return 0;
		}
        // The top index searched is Count-1 in invite rooms and Count-2 otherwise, so the last
        // template is left out of the search outside invite rooms.
        int max = m_lottery.Count - (_gameMgr.RoomKindId == GameType.Inivite_Room ? 1 : 2);
        // The search runs from the top tier down, so the first affordable tier found is the
        // highest one.
        for (var i = max; i >= 0; --i)
		{
            if (TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[i].CostItem.Num <= _gameMgr.Self.ExchangePoint)
			{
                // An affordable tier below max is reported one step up, as the next tier to aim
                // for. For example, with Count 5 outside an invite room, max is 3. If index 1 is
                // the highest affordable tier the result is 2; if index 3 is affordable the result
                // is 3.
                return (i + (i == max ? 0 : 1));
			}
		}
		return 0;
	}

	public int GetMaxCanGetLevelOfLottery()
	{
        if (m_State == LotteryState.NONE)
		{
            return 0;
		}
        // Uses the same bound as GetNearestLevelOfLottery, but this method returns the affordable
        // index itself without stepping up. It returns 0 when nothing is affordable, the same
        // value as when only tier 0 is.
        int max = m_lottery.Count - (_gameMgr.RoomKindId == GameType.Inivite_Room ? 1 : 2);
        for (var i = max; i >= 0; --i)
		{
            if (TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[i].CostItem.Num <= _gameMgr.Self.ExchangePoint)
			{
				return i;
			}
		}
		return 0;
	}
}
