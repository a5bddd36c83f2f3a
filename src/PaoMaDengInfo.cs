/*
 * Holds the marquee state in a singleton: queued game messages, the latest world chat text, a
 * maintenance countdown and the lobby's looping messages. The maintenance timer starts a clock and
 * notifies the UI through GameMgr, and the looping messages are rebuilt from a JSON object and
 * handed out in turn through curIndex.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

/// <summary>
/// 跑马灯数据：游戏消息队列、世界聊天、维护倒计时、大厅循环播放的消息（CDN 的 pmd 文件）
/// </summary>
public class PaoMaDengInfo : Singleton<PaoMaDengInfo>
{
    public List<PaoMaoDengMessage> messageGame = new List<PaoMaoDengMessage>();
    public string worldChat;
    public MainTainTimer mainTainTimer = new MainTainTimer();
    public LoopMessage loopMessage = new LoopMessage();

    /// <summary>维护倒计时</summary>
    public class MainTainTimer
    {
        // 待播放的维护剩余秒数
        public Queue<long> maintainList = new Queue<long>();

        /// <summary>开始维护倒计时（秒），并通知跑马灯播放</summary>
        public void Init(long leftSecond)
        {
            // The clock takes an int, so seconds beyond int.MaxValue are clamped, while the
            // notification still carries the full long value.
            Clock.CreateClock(EN_CLOCK_TYPE.MaintainTime, (int)Math.Min(leftSecond, int.MaxValue));
            JsonObject json = new JsonObject();
            json["maintainTime"] = leftSecond;
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_PaoMaDengMsg, json);
        }
    }

    /// <summary>
    /// 大厅循环消息，pmd 文件：{"isShow":true,"message":["...","..."]}；
    /// 每取一次 curIndex 轮到下一条
    /// </summary>
    public class LoopMessage
    {
        public bool isShow;
        public List<string> m_message = new List<string>();
        private int m_index;

        public int curIndex
        {
            get
            {
                int index = m_index;
                // Reading curIndex advances the cursor, so each read returns the next index and
                // wraps; with 3 messages, reads give 0, 1, 2, 0. The Max with 1 keeps an empty
                // list from a modulo by zero, so it returns 0 every time.
                m_index = (m_index + 1) % Math.Max(m_message.Count, 1);
                return index;
            }
        }

        public void SetLoopMessage(JsonObject json)
        {
            m_message.Clear();
            m_index = 0;
            if (json != null && json.ContainsKey("message") && json["message"] is JsonArray)
            {
                foreach (object message in (JsonArray)json["message"])
                {
                    m_message.Add(message.ToString());
                }
            }
            // isShow defaults to true when the key is absent but is false whenever no messages
            // were parsed; the && short circuit also keeps GetBool from being reached with a null
            // json.
            isShow = m_message.Count > 0 && Utils.GetBool(json, "isShow", true);
        }
    }
}
