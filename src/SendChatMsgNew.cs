/*
 * Turns a chat send result code into a localized message. Nonnegative codes clear the message, and
 * negative ones pick an error text that details in msg can override. AnalysisDone is true after
 * parsing and false if anything throws.
 */
using System;

public class SendChatMsgNew : NetMessage
{
	public int result = -1;
	public string message = Localization.Get("TEXT_ITEM_ERROR_01");

	public SendChatMsgNew(SimpleJson.JsonObject js)
		: base("SendChatMsgNew", js, "{0}:<color=darkblue>{1}</color>")
	{
		try
		{
			result = Utils.GetInt(js, "result", -1);
			int code = result;
			// Any code of 0 or more means there is no message to show.
			if (code >= 0)
			{
				message = string.Empty;
			}
			else
			{
				// Codes without a case, such as -1 or -7, keep the TEXT_ITEM_ERROR_01 default.
				switch (code)
				{
				case -2:
					message = Localization.Get("TEXT_ITEM_ERROR_02");
					break;
				case -3:
					message = Localization.Get("TEXT_ITEM_ERROR_03");
					break;
				case -4:
					message = Localization.Get("TEXT_ITEM_ERROR_04");
					break;
				case -5:
					message = Localization.Get("TEXT_ITEM_ERROR_05");
					break;
				case -6:
					message = Localization.Get("TEXT_ITEM_ERROR_06");
					break;
				}
				// Details in msg override the code's text: isForever 1 picks TEXT_ITEM_ERROR_07,
				// and isForever 0 with a non-empty endTime formats that time into
				// TEXT_ITEM_ERROR_08.
				SimpleJson.JsonObject json = Utils.GetJson(js, "msg");
				if (json.Count > 0)
				{
					int isForever = Utils.GetInt(json, "isForever", -1);
					if (isForever == 1)
					{
						message = Localization.Get("TEXT_ITEM_ERROR_07");
					}
					else if (isForever == 0)
					{
						string endTime = Utils.GetString(json, "endTime", string.Empty);
						if (!string.IsNullOrEmpty(endTime))
						{
							message = string.Format(Localization.Get("TEXT_ITEM_ERROR_08"), new object[1] { endTime });
						}
					}
				}
			}
			base.AnalysisDone = true;
		}
		catch (Exception)
		{
			base.AnalysisDone = false;
		}
	}
}
