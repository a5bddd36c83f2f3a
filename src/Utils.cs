/*
 * Collects static extension helpers used across the game client. They cover tolerant readers for
 * SimpleJson objects, string and object parsers that log and fall back, and UI widget shortcuts
 * for clicks with sound, activation, resizing and icon loading. Localized formatters turn times
 * and large numbers into display text. The limit checkers compare a JSON map of requirement codes
 * and amounts against the current player from GameMgr and item counts from Bag, then show a popup,
 * open a recharge view or run a callback. Item, achievement, mall and game-type data are read from
 * TemplateMgr dictionaries rather than held here. The nested SimplePool keeps one cloned instance
 * per key so views can reuse, hide or destroy them together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using System;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Filter for GetAllComponents: returning true for a component both collects it and stops the
/// search from descending into that object's children.
/// </summary>
public delegate bool GetComponentDele<T>(T com);
public static class Utils
{
    public const float PRECISION = 1e-06f;
    /// <summary>
    /// One shared zero-length array; being readonly and empty, it can be handed out repeatedly
    /// instead of allocating a new empty array.
    /// </summary>
    public static readonly string[] EmptyStringArray = new string[0];
    /// <summary>
    /// 头像最大id
    /// </summary>
    public const int HeadIconCount = 21;
    /// <summary>
    /// Maps a head-icon id to its icon name. Only ids above HeadIconCount are remapped, to key 1;
    /// zero and negative ids pass through as given. Example: 25 becomes key 1, while 7 stays 7.
    /// </summary>
    public static string GetFaceId(this int faceId)
    {
        int key = faceId;
        if (faceId > HeadIconCount)
        {
            key = 1;
        }
        return TemplateMgr<PlayerIconTemplateMgr, PlayerIconTemplate>.Dic[key, 1].Icon;
    }
    /// <summary>
    /// 获取头像框
    /// </summary>
    /// <returns>The head frame.</returns>
    /// <param name="achieveId">Achieve identifier.</param>
    public static string GetHeadFrame(this int achieveId)
    {
        // Returns the achievement's frame icon name, or an empty string when the achievement
        // dictionary yields null for the id, so callers can test the result with
        // string.IsNullOrEmpty.
        var achieve = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[achieveId];
        if (achieve != null)
            return TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[achieveId].FaceIcon;
        return string.Empty;
    }
    /// <summary>
    /// {{ for (var i = 0; i < target; i ++) {
    /// action.Invoke(i);   
    /// }}
    /// }}
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="action">Action.</param>
    public static void ForEach(this int target, Action<int> action)
    {
        // Calls action with 0, 1, … target-1 in order; a target of zero or below makes no calls.
        // NumToChina uses this to walk the digits of a number.
        for (int i = 0; i < target; i++)
        {
            action.Invoke(i);
        }
    }
    /// <summary>
    /// Parses the music E.
    /// </summary>
    /// <returns>
    /// The music E.
    /// </returns>
    /// <param name='target'>
    /// Target.
    /// </param>
    public static EN_MUSIC_TYPE ParseMusicEnum(this string target)
    {
        // The input is upper-cased and prefixed with MUSIC_ before matching enum names, so
        // "001_button" resolves to MUSIC_001_BUTTON. Checking IsDefined first keeps Enum.Parse
        // from throwing on unknown names; null, empty or unknown input gives MUSIC_NONE.
        if (string.IsNullOrEmpty(target) || Enum.IsDefined(typeof(EN_MUSIC_TYPE), "MUSIC_" + target.ToUpper()) == false)
        {
            return EN_MUSIC_TYPE.MUSIC_NONE;
        }
        return (EN_MUSIC_TYPE)Enum.Parse(typeof(EN_MUSIC_TYPE), "MUSIC_" + target.ToUpper());
    }
    /// <summary>
    /// Parses the prefab E.
    /// </summary>
    /// <returns>
    /// The prefab E.
    /// </returns>
    /// <param name='target'>
    /// Target.
    /// </param>
    public static EN_PREFAB_TYPE ParsePrefabEnum(this string target)
    {
        // Same pattern as ParseMusicEnum but with no prefix: the upper-cased text must equal an
        // EN_PREFAB_TYPE name, otherwise NONE is returned.
        if (string.IsNullOrEmpty(target) || Enum.IsDefined(typeof(EN_PREFAB_TYPE), target.ToUpper()) == false)
        {
            return EN_PREFAB_TYPE.NONE;
        }
        return (EN_PREFAB_TYPE)Enum.Parse(typeof(EN_PREFAB_TYPE), target.ToUpper());
    }
    /// <summary>
    ///  parse enums,with default value
    /// </summary>
    /// <returns>The enum.</returns>
    /// <param name="target">Target.</param>
    /// <param name="value">Value.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T ParseEnum<T>(this string target, T value)
    {
        // IsEnum is tested first so that Enum.IsDefined, which throws for non-enum types, is only
        // reached for enums. Matching is against exact, case-sensitive member names; numeric text
        // such as "3" is not a name and returns the fallback value.
        if (typeof(T).IsEnum && !string.IsNullOrEmpty(target) && Enum.IsDefined(typeof(T), target))
        {
            return (T)Enum.Parse(typeof(T), target);
        }
        else
        {
            return value;
        }
    }

    public static T ParseEnum<T>(this int target, T value)
    {
        // Converts a number to the enum member with that value; an undefined number, such as 99
        // when no member has that value, or a non-enum T returns the fallback.
        if (typeof(T).IsEnum && Enum.IsDefined(typeof(T), target))
            return (T)Enum.ToObject(typeof(T), target);
        else
            return value;
    }
    /// <summary>
    /// Fors the each.
    /// </summary>
    /// <param name='target'>
    /// Target.
    /// </param>
    /// <param name='action'>
    /// Action.
    /// </param>
    public static void ForEach<T>(this T[,] target, Action<T, int, int> action)
    {
        // Visits every cell row by row: dimension 0 is the outer index i and dimension 1 the inner
        // index j, and both are passed to the action with the value. For a 2×3 array the order is
        // (0,0), (0,1), (0,2), (1,0) and so on.
        for (int i = 0; i < target.GetLength(0); i++)
        {
            for (int j = 0; j < target.GetLength(1); j++)
            {
                action.Invoke(target[i, j], i, j);
            }
        }
    }

    /// <summary>
    /// copy itself inst
    /// </summary>
    /// <param name="instantiate">Instantiate.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="location">Location.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T Clone<T>(this Transform instantiate, Transform parent, Vector3 location = default(Vector3)) where T : Component
    {
        // The copy is created at the world origin with no rotation before being reparented.
        Transform temp = UnityEngine.Object.Instantiate(instantiate, Vector3.zero, Quaternion.identity) as Transform;
        // Assigning Transform.parent keeps the world pose, so the local position and scale are set
        // afterwards; setting them before reparenting would place the copy relative to the old
        // space instead of the new parent.
        temp.parent = parent;
        temp.localPosition = location;
        // Reparenting with the world pose kept can change the local scale to compensate for the
        // parent's scale, so it is forced back to one.
        temp.localScale = Vector3.one;
        // Returns T from the root of the copy only; if the root lacks T the result is null while
        // the copy still exists under parent.
        return temp.GetComponent<T>();
    }
    public static Transform Clone(this Transform instantiate, Transform parent, Vector3 location = default(Vector3))
    {
        // Non-generic form that returns the new copy's Transform itself.
        return instantiate.Clone<Transform>(parent, location);
    }
    /// <summary>
    /// try add an item
    /// </summary>
    /// <param name="target"></param>
    /// <param name="t"></param>
    /// <typeparam name="T"></typeparam>
    public static void TryAdd<T>(this List<T> target, T t, Action action = null)
    {
        // Contains uses the element's equality, so duplicates by Equals are skipped and the action
        // runs only when an item was actually added. The scan is linear in the list size.
        if (!target.Contains(t))
        {
            target.Add(t);
            if (action != null)
            {
                action();
            }
        }
    }

    public static int GetInt(this JsonObject target, string key, int defaultValue = -1)
    {
        int result = 0;
        try
        {
            // Succeeds only when the key exists, its value is non-null and its text parses as an
            // int. Text such as "12.5" or "abc" fails the parse and returns defaultValue, which is
            // -1 unless given; a null target throws inside the try and also ends with the default.
            if (target.ContainsKey(key) && target[key] != null && int.TryParse(target[key].ToString(), out result))
            {
                return result;
            }
        }
        catch (Exception e)
        {
        }
        return defaultValue;
    }
    public static string GetString(this JsonObject target, string key, string defaultValue = "")
    {
        try
        {
            // Any non-null value is returned through ToString, so numbers and nested objects come
            // back as text; a missing or null value gives defaultValue, an empty string unless
            // given.
            if (target.ContainsKey(key) && target[key] != null)
            {
                return target[key].ToString();
            }
        }
        catch (Exception e)
        {
        }
        return defaultValue;
    }

    public static long GetLong(this JsonObject target, string key, long defaultValue = 0)
    {
        long result = 0;
        try
        {
            // There is no null test on the value here: a null value throws in ToString inside the
            // try and the default is returned, as it is for unparsable text.
            if (target.ContainsKey(key) && long.TryParse(target[key].ToString(), out result))
            {
                return result;
            }
        }
        catch (Exception e)
        {
        }
        return defaultValue;
    }


    public static ulong GetULong(this JsonObject target, string key, ulong defaultValue = 0)
    {
        ulong result = 0;
        try
        {
            // Negative text such as "-5" does not parse as ulong and gives the default, 0 unless
            // given.
            if (target.ContainsKey(key) && ulong.TryParse(target[key].ToString(), out result))
            {
                return result;
            }
        }
        catch (Exception e)
        {
        }
        return defaultValue;
    }

    public static JsonObject GetJson(this JsonObject target, string key)
    {
        // Reads the value as text through GetString, then parses that text back into a JsonObject,
        // so it depends on the stored value's ToString producing JSON. A missing, empty or
        // unparsable value yields a new empty JsonObject rather than null.
        string defaultDic = target.GetString(key);
        if(string.IsNullOrEmpty(defaultDic))
            return new JsonObject();
        try{
            return SimpleJson.SimpleJson.DeserializeObject<JsonObject>(defaultDic);
        }catch(Exception){
            return new JsonObject();
        }
    }
    
    public static JsonArray GetArray(this JsonObject target, string key)
    {
        try
        {
            // A missing key yields a new empty JsonArray, but a present key whose value is not a
            // JsonArray yields null from the as-cast, so callers have to handle both results.
            if (target.ContainsKey(key))
            {
                return target[key] as JsonArray;
            }
        }
        catch (Exception e)
        {
            return new JsonArray();
        }
        return new JsonArray();
    }


    
    public static float GetFloat(this JsonObject target, string key, float defaultValue = 0)
    {
        float result = 0;
        try
        {
            // Same contract as GetInt with float parsing and a default of 0; for example "2.5"
            // gives 2.5f while "abc" gives the default.
            if (target.ContainsKey(key) && float.TryParse(target[key].ToString(), out result))
            {
                return result;
            }
        }
        catch (Exception e)
        {
        }
        return defaultValue;
    }


    public static bool GetBool(this JsonObject target, string key, bool defaultValue = false)
    {
        bool result = false;
        try
        {
            // bool.TryParse accepts only true or false text in any letter case, so a numeric 1 or
            // 0 gives defaultValue rather than a boolean.
            if (target.ContainsKey(key) && bool.TryParse(target[key].ToString(), out result))
            {
                return result;
            }
        }
        catch (Exception e)
        {

        }
        return defaultValue;
    }

    /// <summary>
    /// just optimize the codes,run callback.
    /// </summary>
    /// <param name="target"></param>
    /// <param name="action"></param>
    public static void OnClick(this Transform target, UIEventListener.VoidDelegate action,
        EN_MUSIC_TYPE music = EN_MUSIC_TYPE.MUSIC_001_BUTTON)
    {
        // A null action clears the click handler and returns, so the same call both sets and
        // removes it.
        if (action == null)
        {
            UIEventListener.Get(target.gameObject).onClick = null;
            return;
        }
        // Assignment replaces any earlier click handler instead of adding to it. The sound plays
        // before the action runs, using the sound chosen when the handler was set.
        UIEventListener.Get(target.gameObject).onClick = (GameObject o) =>
            {
                MusicMngr.Instance().PlayUISound(music, false);
                action(o);
            };
    }

    public static void OnClickNoScale(this Transform target, UIEventListener.VoidDelegate action,
      EN_MUSIC_TYPE music = EN_MUSIC_TYPE.MUSIC_001_BUTTON)
    {
        // Same wrapping as OnClick, but on the listener's onClickNoChangeScare event, and with no
        // branch that clears the handler for a null action.
        UIEventListener.Get(target.gameObject).onClickNoChangeScare = (GameObject o) =>
        {
            MusicMngr.Instance().PlayUISound(music, false);
            action(o);
        };
    }

    /// <summary>
    /// Shortcut so any component can toggle the activation of its whole GameObject.
    /// </summary>
    public static void SetActive<T>(this T target, bool active) where T : Component
    {
        target.gameObject.SetActive(active);
    }
    /// <summary>
    /// 设置第一级子对象激活状态
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="target"></param>
    /// <param name="active"></param>
    public static void SetAllChildsActive<T>(this T target, bool active) where T : Component
    {
        // Only direct children are toggled; grandchildren keep their own active flag, though they
        // follow their parent's state in the hierarchy.
        Transform tf = target.transform;
        for (int i = 0; i < target.transform.childCount; i++)
        {
            tf.GetChild(i).SetActive(active);
        }
    }
    /// <summary>
    /// 设置第一级子对象指定索引的激活状态
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="target"></param>
    /// <param name="index"></param>
    /// <param name="active"></param>
    public static void SetChildsActive<T>(this T target, int index, bool active) where T : Component
    {
        var tf = target.transform;
        // An index at or beyond childCount is ignored so callers can pass indexes for slots that
        // may not exist.
        if (tf.childCount <= index)
            return;
        tf.GetChild(index).SetActive(active);
    }
    /// <summary>
    /// Fors the each.
    /// </summary>
    /// <typeparam name="TKey">The 1st type parameter.</typeparam>
    /// <typeparam name="TValue">The 2nd type parameter.</typeparam>
    /// <param name="target">Target.</param>
    /// <param name="action">Action.</param>
    public static void ForEach<TKey, TValue>(this Dictionary<TKey, TValue> target, Action<TKey, TValue> action)
    {
        // Looks each value up by key while enumerating Keys; the action must not add or remove
        // keys, since changing the dictionary during enumeration makes the enumerator throw.
        foreach (TKey key in target.Keys)
        {
            action(key, target[key]);
        }
    }

    public static void ForEach(this JsonObject target, Action<string, object> action)
    {
        // Same key-then-lookup walk for a JsonObject, with each value passed as a plain object.
        foreach(string key in target.Keys){
            action(key,target[key]);
        }
    }
    public static int TryParseInt(this string target)
    {
        int result = 0;
        // Returns 0 both for the text "0" and for any failed parse, so the logged warning is the
        // only way to tell them apart.
        if (!int.TryParse(target, out result))
		{ 
            Debuger.Log("@WARNING ParseIntError");
		}
        return result;
    }
    public static int TryParseIntDefault(this string target, int defualt = 0)
    {
        int result = defualt;
        // TryParse overwrites result with 0 on failure, which is why the default is assigned again
        // below. Example: "abc" with default 5 gives 5, not 0.
        if (!int.TryParse(target, out result))
        {
            result = defualt;
            Debuger.Log("@WARNING ParseIntError");
        }
        return result;
    }

    public static void Click(this KeyCode key, Action action)
    {
        // Input.GetKey is true on every frame the key is held, so calling this from a per-frame
        // update runs the action repeatedly while the key is down, not once per press.
        if (Input.GetKey(key)
            && action != null)
        {
            action.Invoke();
        }
    }
    public static string TryParsePerCent(this float target)
    {
        string result = string.Empty;
        // Multiplies the ratio by 100 and keeps one decimal, with at least one integer digit:
        // 0.1234 gives "12.3%" and 0.005 gives "0.5%".
        result = (target * 100).ToString("#0.0") + "%";
        return result;
    }
    public static ulong TryParseUlong(this string target)
    {
        ulong result = 0;
        // Fails, logs and returns 0 for text that is not an unsigned integer, including negatives
        // like "-1".
        if (!ulong.TryParse(target, out result))
        {
            Debuger.Log("@WARNING ParseIntError");
        }
        return result;
    }

    public static float TryParseFloat(this string target)
    {
        float result = 0;
        if (!float.TryParse(target, out result))
        {
            Debuger.Log("@WARNING ParseFloatError");
        }
        return result;
    }

    public static int TryParseInt(this object target)
    {
        int result = 0;
        // A null object returns 0 without logging; any other object goes through its ToString and
        // the logging string parser.
        if (target != null)
        {
            result = target.ToString().TryParseInt();
        }
        return result;
    }

    public static int TryParseIntDefault(this object target,int def=0)
    {
        // Unlike TryParseInt(object), target must be non-null because ToString is called on it
        // directly; the same holds for the two overloads below.
        return target.ToString().TryParseIntDefault(def);
    }

    public static ulong TryParseUlong(this object target)
    {

        return target.ToString().TryParseUlong();
    }

    public static float TryParseFloat(this object target)
    {

        return target.ToString().TryParseFloat();
    }
    /// <summary>
    /// 注册消息监听事件
    /// </summary>
    public static void Register(this UIGameMsgType target, UnityEngine.Object uo, NotifyCallBack ncb)
    {
        // Forwards the message type, owner object and callback to the GameMgr singleton unchanged.
        GameMgr.Instance().Register(target, uo, ncb);
    }
    /// <summary>
    /// 发送消息
    /// </summary>
    public static void Notify(this UIGameMsgType target, object o = null)
    {

        // Forwards the message type and optional payload to GameMgr; the payload is null unless
        // given.
        GameMgr.Instance().Notify(target, o);
    }
    /// <summary>
    /// 销毁所有子对象
    /// </summary>
    /// <param name="target"></param>
    public static void DestoryAllChild(this Transform target)
    {
        if (target.childCount <= 0)
            return;
        // Destroy only takes effect at the end of the frame, so childCount stays constant while
        // this loop runs and the children are still present to any code that reads them later in
        // the same frame.
        for (int i = target.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(target.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 针对于在捕鱼中进行充值的方法
    /// </summary>
    /// <param name="type"></param>
    /// <param name="js"></param>
    public static void CheckLimitInPopGame(JsonObject js, bool showCharge, Action<CHARGE_TYPE> afterCheck = null)
    {
        // Checks each requirement code and amount in js against the current player and bag.
        // Failures overwrite errorString, so the last failing entry decides the message, and only
        // the level, VIP, gold 2001, diamond 2002 and fatigue checks choose a recharge target.
        // Example: with level 12 and 3000 money, {"1001":"10","2001":"5000"} passes the level
        // check, fails 2001 and sets the target to Gold.
        Player player = GameMgr.Instance().Self;
        CHARGE_TYPE jumpRecharge = CHARGE_TYPE.None;
        string errorString = string.Empty;
        foreach (var key in js)
        {
            // Zero amounts mean no requirement and are skipped; every value must convert to a
            // number here, since Convert.ToDecimal throws on non-numeric text.
            if (Convert.ToDecimal(key.Value) == 0)
                continue;
            switch (key.Key)
            {
                case "1001":
                    if (player.Level < key.Value.TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_01") + key.Value.TryParseInt();
                        jumpRecharge = CHARGE_TYPE.Gold;
                    }
                    break;
                case "1002":
                    if (player.VIP < key.Value.TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_02") + key.Value.TryParseInt();
                        jumpRecharge = CHARGE_TYPE.Diamod;
                    }
                    break;
                case "1003":
                    // Code 1003 is an upper limit: it fails when money is above the amount, the
                    // reverse of the other codes.
                    if (player.Money > key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_03") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                    }
                    break;
                case "1004":
                    if (player.Money < key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_04") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                    }
                    break;
                case "1005":
                    if (player.Diamond < key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_05") + key.Value.ToString().TryParseUlong();
                    }
                    break;
                case "2001":
                    if (player.Money < key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_06") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                        jumpRecharge = CHARGE_TYPE.Gold;
                    }
                    break;
                case "2002":
                    if (player.Diamond < key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_07") + key.Value.ToString().TryParseUlong();
                        jumpRecharge = CHARGE_TYPE.Diamod;
                    }
                    break;
                case "2003":
                    if (player.ExchangePoint < key.Value.ToString().TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_08") + key.Value.ToString().TryParseInt();
                    }
                    break;
                case "fatigue":
                case "1201":
                    if (player.Fatigue < key.Value.ToString().TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_09") + key.Value.ToString().TryParseInt();
                        jumpRecharge = CHARGE_TYPE.Shop;
                    }
                    break;
                default:
                    // Any other key is read as an item id and compared with the bag count; keys
                    // whose lookup gives no item template are passed over.
                    var item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[key.Key.TryParseInt()];
                    if (item != null && Bag.Instance().GetItemNum(key.Key.TryParseInt()) < key.Value.TryParseInt())
                    {
                        errorString = item.Name + Localization.Get("TEXT_UTILSLIMIT_10") + item.Name + key.Value.ToString().TryParseInt();
                    }
                    break;
            }
        }
        // A recharge target only opens a view when showCharge is true; without it, or with no
        // target, the flow moves on to the checks below.
        if (jumpRecharge != CHARGE_TYPE.None && showCharge)
        {
            if (jumpRecharge == CHARGE_TYPE.Shop)
            {
                // Fatigue shortfalls offer mall entry 30036, whose cost and goods amounts fill the
                // popup text.
                var st = TemplateMgr<MallTemplateMgr, MallTemplate>.Dic[30036];
                PopObj po = new PopObj()
                {
                    Type = PopType.Button2PopGameView,
                    TextKey = String.Format(Localization.Get("TEXT_POP_TOBUYFATIGUE"), st.CostItemNums, st.GoodsItemNums),
                    CallBack = (object o) =>
                    {
                        JsonObject go = new JsonObject();
                        go["uid"] = GameMgr.Instance().Self.Uid;
                        go["goodsId"] = 30036;
                        // On confirm the purchase request is sent with the player's uid and the
                        // goods id; a failed result only shows a normal popup.
                        Net.Instance().Request(RequestPro.buyGoodsFromShop, go, (JsonObject j) =>
                        {
                            var js2 = new buyGoodsFromShop(j);
                            if (!js2.result)
                            {
                                UIPopsMgr.Instance().CreateNormalPop("DIAMOND_LIMIT_01");
                            }
                        }, true, true);
                    }
                };
                // The popup is shown and the method carries on without waiting, so afterCheck
                // below runs before the player answers.
                UIPopsMgr.Instance().CreatePop(po);
            }
            else
            {
                // Gold and diamond targets are sent as the payload of the open-recharge message.
                UIGameMsgType.UINotify_Open_RechargeView.Notify(jumpRecharge);
            }
        }
        else if (jumpRecharge == CHARGE_TYPE.None && !string.IsNullOrEmpty(errorString))
        {
            // A failure with no recharge target shows the message and returns, so afterCheck is
            // skipped only in this case; with a target, or with no failure, afterCheck receives
            // the target, which is None when all checks passed.
            UIPopsMgr.Instance().CreateNormalPop(errorString);
            return;
        }

        if (afterCheck != null)
        {
            afterCheck(jumpRecharge);
        }
    }

    /// <summary>
    /// 外部调用检查判定方法
    /// </summary>
    /// <param name="js"></param>
    /// <param name="_event"></param>
    public static void GetRoomLimits(GameType gameType, Action<String, int> at)
    {
        // Reports only level (1001) and VIP (1002) limits from the game type's limit list through
        // the callback; other codes are ignored, and a game type with no template produces no
        // calls at all.
        var temp = TemplateMgr<GametypeTempalteMgr, GametypeTempalte>.Dic[(int)gameType];
        Player player = GameMgr.Instance().Self;
        if (temp == null)
        {
            return;
        }
        foreach (var key in temp.LimitList)
        {
            switch (key.Key)
            {
                case "1001":
                    at("1001", key.Value.TryParseInt());
                    break;
                case "1002":
                    at("1002", key.Value.TryParseInt());
                    break;
            }
        }
    }
    /// <summary>
    /// Runs the same code table as CheckLimitInPopGame but never chooses a recharge target, so a
    /// change to any limit rule has to be repeated in all three checkers. afterCheck runs only when
    /// every entry passes; with showPop false a failure is silent and nothing runs.
    /// </summary>
    public static void CheckLimit(JsonObject js, Action afterCheck, bool showPop = true)
    {

        Player player = GameMgr.Instance().Self;

        string errorString = string.Empty;
        foreach (var key in js)
        {
            if (Convert.ToDecimal(key.Value) == 0)
                continue;
            switch (key.Key)
            {
                case "1001":
                    if (player.Level < key.Value.TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_01") + key.Value.TryParseInt();
                    }
                    break;
                case "1002":
                    if (player.VIP < key.Value.TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_02") + key.Value.TryParseInt();
                    }
                    break;
                case "1003":
                    if (player.Money > key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_03") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                    }
                    break;
                case "1004":
                    if (player.Money < key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_04") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                    }
                    break;
                case "1005":
                    if (player.Diamond < key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_05") + key.Value.ToString().TryParseUlong();
                    }
                    break;
                case "2001":
                    if (player.Money < key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_06") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                    }
                    break;
                case "2002":
                    if (player.Diamond < key.Value.ToString().TryParseUlong())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_07") + key.Value.ToString().TryParseUlong();
                    }
                    break;
                case "2003":
                    if (player.ExchangePoint < key.Value.ToString().TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_08") + key.Value.ToString().TryParseInt();
                    }
                    break;
                case "fatigue":
                case "1201":
                    if (player.Fatigue < key.Value.ToString().TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_09") + key.Value.ToString().TryParseInt();
                    }
                    break;
                default:
                    var item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[key.Key.TryParseInt()];
                    if (item != null && Bag.Instance().GetItemNum(key.Key.TryParseInt()) < key.Value.TryParseInt())
                    {
                        errorString = item.Name + Localization.Get("TEXT_UTILSLIMIT_10") + item.Name + key.Value.ToString().TryParseInt();
                    }
                    break;
            }
        }
        // The message kept is from the last failing entry, as in the other checkers.
        if (!string.IsNullOrEmpty(errorString))
        {
            if (showPop)
            {
                UIPopsMgr.Instance().CreateNormalPop(errorString);
            }
        }
        else
        {
            if (afterCheck != null)
            {
                afterCheck();
            }
        }
    }
    /// <summary>
    /// Reports through the callback instead of showing anything: result is false if any entry
    /// failed and errorString holds the last failure's text, or stays empty when all passed.
    /// </summary>
    public static void CheckLimitWithBool(JsonObject js, Action<bool, string> afterCheck, bool showPop = true)
    {

        Player player = GameMgr.Instance().Self;

        string errorString = string.Empty;
        bool result = true;
        foreach (var key in js)
        {
            // Zero is detected through Convert.ToInt32 here, where the other checkers use
            // Convert.ToDecimal.
            if (Convert.ToInt32(key.Value) == 0)
                continue;
            switch (key.Key)
            {
                case "1001":
                    if (player.Level < key.Value.TryParseInt())
                    {
                        errorString = Localization.Get("TEXT_UTILSLIMIT_01") + key.Value.TryParseInt();
                        result = false;
                    }
                    break;
                case "1002":
                    if (player.VIP < key.Value.TryParseInt())
                    {
                        result = false;
                        errorString = Localization.Get("TEXT_UTILSLIMIT_02") + key.Value.TryParseInt();
                    }
                    break;
                case "1003":
                    if (player.Money > key.Value.ToString().TryParseUlong())
                    {
                        result = false;
                        errorString = Localization.Get("TEXT_UTILSLIMIT_03") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                    }
                    break;
                case "1004":
                    if (player.Money < key.Value.ToString().TryParseUlong())
                    {
                        result = false;
                        errorString = Localization.Get("TEXT_UTILSLIMIT_04") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                    }
                    break;
                case "1005":
                    if (player.Diamond < key.Value.ToString().TryParseUlong())
                    {
                        result = false;
                        errorString = Localization.Get("TEXT_UTILSLIMIT_05") + key.Value.ToString().TryParseUlong();
                    }
                    break;
                case "2001":
                    if (player.Money < key.Value.ToString().TryParseUlong())
                    {
                        result = false;
                        errorString = Localization.Get("TEXT_UTILSLIMIT_06") + FormartGoldNum(key.Value.ToString().TryParseUlong());
                    }
                    break;
                case "2002":
                    if (player.Diamond < key.Value.ToString().TryParseUlong())
                    {
                        result = false;
                        errorString = Localization.Get("TEXT_UTILSLIMIT_07") + key.Value.ToString().TryParseUlong();
                    }
                    break;
                case "2003":
                    if (player.ExchangePoint < key.Value.ToString().TryParseInt())
                    {
                        result = false;
                        errorString = Localization.Get("TEXT_UTILSLIMIT_08") + key.Value.ToString().TryParseInt();
                    }
                    break;
                case "fatigue":
                case "1201":
                    if (player.Fatigue < key.Value.ToString().TryParseInt())
                    {
                        result = false;
                        errorString = Localization.Get("TEXT_UTILSLIMIT_09") + key.Value.ToString().TryParseInt();
                    }
                    break;
                default:
                    var item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[key.Key.TryParseInt()];
                    if (item != null && Bag.Instance().GetItemNum(key.Key.TryParseInt()) < key.Value.TryParseInt())
                    {
                        result = false;
                        errorString = item.Name + Localization.Get("TEXT_UTILSLIMIT_10") + item.Name + key.Value.ToString().TryParseInt();
                    }
                    break;
            }
        }
        // The callback is invoked whether or not the checks passed; a null callback means the
        // outcome is discarded.
        if (afterCheck != null)
        {
            afterCheck(result, errorString);
        }
    }

    /// <summary>
    /// Builds one line listing existing items that have a template, each as a space, the label from
    /// GetLabelById, a fixed separator and the count. An empty list, or one with no matching items,
    /// gives an empty string.
    /// </summary>
    public static string CheckLimitFont(List<Item> js)
    {

        StringBuilder sb = new StringBuilder();
        js.ForEach(k =>
        {
            if (k.IsExist)
            {
                var item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[k.ItemTemplateId];
                if (item != null)
                {
                    sb.Append(" " + Utils.GetLabelById(k.ItemTemplateId) + "0x0" + k.Num);
                }
            }
        });

        return sb.ToString();
    }

    /// <summary>
    /// Picks the two largest units: at least a day shows days and hours, at least an hour shows
    /// hours and minutes, otherwise minutes and seconds padded to two digits. Example: 90061 gives
    /// 1 and 1 with key 01, 3725 gives 1 and 2 with key 02, and 65 gives "01" and "05".
    /// </summary>
    public static string FomatTime(this int second, bool chinese = false) //格式化时间
    {
        TimeSpan ts = new TimeSpan(0, 0, second);
        if (ts.Days >= 1)
        {
            return string.Format(Localization.Get("TEXT_FOMAT_TIME_01"), ts.Days, ts.Hours);
        }
        else if (ts.Hours >= 1)
        {
            return string.Format(Localization.Get("TEXT_FOMAT_TIME_02"), ts.Hours, ts.Minutes);
        }
        else
        {
            // The chinese flag only changes the format key in this last branch, choosing 09
            // instead of 03.
            return string.Format(chinese ? Localization.Get("TEXT_FOMAT_TIME_09") : Localization.Get("TEXT_FOMAT_TIME_03"), ts.Minutes.ToString().PadLeft(2, '0'), ts.Seconds.ToString().PadLeft(2, '0'));
        }
    }

    /// <summary>
    /// TotalMinutes is truncated so hours fold into the minute count: 3930 seconds gives 65 and 30.
    /// </summary>
    public static string FomatTimeType1(int second)//时间格式1  "05分30秒"
    {
        TimeSpan ts = new TimeSpan(0, 0, second);
        return string.Format(Localization.Get("TEXT_FOMAT_TIME_03"), (int)ts.TotalMinutes, ts.Seconds);
    }
    /// <summary>
    /// Uses only the minutes component, which wraps at 60: 3930 seconds gives 5 and 30.
    /// </summary>
    public static string FomatTimeType2(int second)//时间格式 2 '65分30秒'
    {
        TimeSpan ts = new TimeSpan(0, 0, second);
        return string.Format(Localization.Get("TEXT_FOMAT_TIME_03"), ts.Minutes, ts.Seconds);
    }

    /// <summary>
    /// Passes days, hours, minutes and seconds to the format; 509520 seconds gives 5, 21, 32 and 0.
    /// </summary>
    public static string FomatTimeType3(int second)//时间格式 天 小时 分钟 5日21小时32分
    {
        TimeSpan ts = new TimeSpan(0, 0, second);

        return string.Format(Localization.Get("TEXT_FOMAT_TIME_04"), ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
    }

    /// <summary>
    /// Hours come from the TimeSpan component and wrap after 24: 90061 seconds gives "01:01:01".
    /// </summary>
    public static string FomatTimeType4(int second)//时间格式 小时 分钟 秒  10:32:22
    {
        TimeSpan ts = new TimeSpan(0, 0, second);
        return string.Format(Localization.Get("TEXT_FOMAT_TIME_08"), ts.Hours.ToString().PadLeft(2, '0'), ts.Minutes.ToString().PadLeft(2, '0'), ts.Seconds.ToString().PadLeft(2, '0'));
    }
    public static string FomatTimeType5(int second)//时间格式 小时 分钟 秒  10:32:22  小时超过24 可以加到48
    {
        TimeSpan ts = new TimeSpan(0, 0, second);
        // Hours are computed directly so they do not wrap: 90061 seconds gives 25 and the text
        // "25:01:01".
        int hour = second / 3600;
        return string.Format(Localization.Get("TEXT_FOMAT_TIME_08"), hour.ToString().PadLeft(2, '0'), ts.Minutes.ToString().PadLeft(2, '0'), ts.Seconds.ToString().PadLeft(2, '0'));
    }

    /// <summary>
    /// Shows only the largest unit; anything under a minute gives 0 minutes, and 1 day 23 hours
    /// still shows 1 day.
    /// </summary>
    public static string EmailFomatTime(int second)
    {
        TimeSpan ts = new TimeSpan(0, 0, second);
        if (ts.Days >= 1)
        {
            return string.Format(Localization.Get("TEXT_FOMAT_TIME_05"), ts.Days);
        }
        else if (ts.Hours >= 1)
        {
            return string.Format(Localization.Get("TEXT_FOMAT_TIME_06"), ts.Hours);
        }
        else
        {
            return string.Format(Localization.Get("TEXT_FOMAT_TIME_07"), ts.Minutes);
        }
    }

    /// <summary>
    /// Same single-unit choice as EmailFomatTime, using the login-difference format keys.
    /// </summary>
    public static string FomatLoginTime(int second)
    {
        TimeSpan ts = new TimeSpan(0, 0, second);
        if (ts.Days >= 1)
        {
            return string.Format(Localization.Get("TEXT_FORMAT_DIFFTIME_01"), ts.Days);
        }
        else if (ts.Hours >= 1)
        {
            return string.Format(Localization.Get("TEXT_FORMAT_DIFFTIME_02"), ts.Hours);
        }
        else
        {
            return string.Format(Localization.Get("TEXT_FORMAT_DIFFTIME_03"), ts.Minutes);
        }

    }

    public static DateTime ParseDateTime(this long target)
    {
        // Treats target as milliseconds since the Unix epoch: the epoch is converted to local time
        // first and the span is added to it. Example: 86400000 gives one day after the local
        // epoch.
        System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0,DateTimeKind.Utc));
        TimeSpan toNow = TimeSpan.FromMilliseconds(target);
        return dtStart + toNow;
    }

    public static string FormatSystemTime(this System.DateTime time)
    {
        var now = System.DateTime.Now;
        // Three formats: today's date uses 01, any other date in the current year uses 02, and any
        // date from another year uses 03.
        if (now.Year == time.Year)
        {
            // 今天的数据直接显示 时:分
            if (now.Month == time.Month && now.Day == time.Day)
                return time.ToString(Localization.Get("TEXT_FORMAT_DATETIME_01"));
            // 昨天的数据显示 昨天 时:分
            return time.ToString(Localization.Get("TEXT_FORMAT_DATETIME_02"));
        }
        return time.ToString(Localization.Get("TEXT_FORMAT_DATETIME_03"));
    }

    /// <summary>
    /// The result depends only on time and format 04.
    /// </summary>
    public static string FormatSystemTimeWithPoint(this System.DateTime time)
    {
        var now = System.DateTime.Now;
        return time.ToString(Localization.Get("TEXT_FORMAT_DATETIME_04"));
    }

    //将钱的数值转成标准的数值
    public static string SwitchMoneyNumbers(int numbers, int checkMin = 1000000)
    {
        // Switches to a short unit once numbers reaches checkMin, since for a positive checkMin
        // the integer division is above zero only then. Chinese language files divide by 10000,
        // others by 1000, rounding to one decimal: 1234567 gives 123.5 with the 万 unit or 1234.6
        // with K. The format string doubles as the Localization key. Values below checkMin, and
        // all negatives, print as plain integers.
        string switchStr;
        if (numbers / checkMin > 0)
        {
            if (Define.LAUGUAGEFILE == "Language_zh")
            {
                float num = numbers / 10000f;
                switchStr = string.Format(Localization.Get("{0}万"), Math.Round(num, 1));
            }
            else
            {
                float num = (float)numbers / 1000f;
                switchStr = string.Format(Localization.Get("{0}K"), Math.Round(num, 1));
            }

        }
        else
        {
            switchStr = numbers.ToString();
        }
        return switchStr;
    }

    /// <summary>
    /// Picks the unit by magnitude: below 100000 the number is printed as is; below 1000000000 it
    /// uses 万 (divide by 10000) or K (divide by 1000); above that 亿 (divide by 100000000) or M
    /// (divide by 1000000). Example: 123456 gives "12.3万" or "123.5K".
    /// </summary>
    public static string FormartGoldNum(this ulong num)
    {
        if (num < 0)
        {
            return "0";
        }
        string returnStr = num.ToString();

        if (num < 100000 && num >= 0)
        {
            returnStr = num.ToString();
        }
        else if (num < 1000000000 && num >= 100000)
        {
            if (Define.LAUGUAGEFILE == "Language_zh")
            {
                // The Chinese format always shows one decimal through F1, while the K and M forms
                // print the rounded number as is, so 200000 gives "20.0万" but "200K".
                returnStr = string.Format(Localization.Get("{0:F1}万"), Math.Round((float)num / 10000f, 1));
            }
            else
            {
                returnStr = string.Format(Localization.Get("{0}K"), Math.Round((float)num / 1000f, 1));
            }

        }
        else if (num >= 1000000000)
        {
            if (Define.LAUGUAGEFILE == "Language_zh")
            {
                // Example: 2500000000 gives "25.0亿" or "2500M".
                float num1 = (float)num / 100000000f;
                returnStr = string.Format(Localization.Get("{0:F1}亿"), Math.Round(num1, 1));
            }
            else
            {
                float num1 = (float)num / 1000000f;
                returnStr = string.Format(Localization.Get("{0}M"), Math.Round(num1, 1));
            }
        }
        return returnStr;
    }

    /// <summary>
    /// Int version of the same ranges; negative values match none of the branches and come back as
    /// plain text such as "-5".
    /// </summary>
    public static string FormartGoldNum(this int num)
    {
        string returnStr = num.ToString();

        if (num < 100000 && num >= 0)
        {

            returnStr = num.ToString();
        }
        else if (num < 1000000000 && num >= 100000)
        {
            if (Define.LAUGUAGEFILE == "Language_zh")
            {
                returnStr = string.Format(Localization.Get("{0:F1}万"), Math.Round(num / 10000f, 1));
            }
            else
            {
                returnStr = string.Format(Localization.Get("{0}K"), Math.Round(num / 1000f, 1));
            }

        }
        else if (num >= 1000000000)
        {
            if (Define.LAUGUAGEFILE == "Language_zh")
            {
                float num1 = num / 100000000f;
                returnStr = string.Format(Localization.Get("{0:F1}亿"), Math.Round(num1, 1));
            }
            else
            {
                float num1 = num / 1000000f;
                returnStr = string.Format(Localization.Get("{0}M"), Math.Round(num1, 1));
            }
        }
        return returnStr;
    }



    /// <summary>
    /// Resizes a texture widget to fit inside target_w by target_h while keeping its aspect ratio.
    /// MakePixelPerfect first resets the size to the texture's native size, so repeated calls start
    /// from the same size rather than shrinking the last result.
    /// </summary>
    public static void ResizeTexture(this UITexture s, int target_w, int target_h)
    {
        if (s.type != UIBasicSprite.Type.Simple)
        {
            s.type = UIBasicSprite.Type.Simple;
        }
        s.MakePixelPerfect();
        float current_w = s.width;
        float current_h = s.height;
        float scale_factor = 0;

        // If the image's width-to-height ratio exceeds the target box's, width limits the fit,
        // otherwise height does. Example: native 200×100 into 100×100 gives factor 0.5 and 100×50;
        // sizes are truncated to ints.
        if (current_w / current_h > (float)target_w / target_h)  //图片长宽比比例比预计长宽比要大
        {
            scale_factor = target_w / current_w;
        }
        else
        {
            scale_factor = target_h / current_h;
        }
        s.width = (int)(current_w * scale_factor);
        s.height = (int)(current_h * scale_factor);
    }

    /// <summary>
    /// Reuses the label's UINumAnim if one exists, otherwise adds one, so repeated calls
    /// re-initialise the same component instead of stacking new ones.
    /// </summary>
    public static void NumAnim(ref UILabel label, ulong num, Action action)
    {
        UINumAnim anim = null;
        if (label.GetComponent<UINumAnim>())
        {
            anim = label.GetComponent<UINumAnim>();
        }
        else
        {
            anim = label.gameObject.AddComponent<UINumAnim>();
        }
        anim.Init(label, num, action);
    }


    /// <summary>
    /// Same fit-inside-box sizing as ResizeTexture, applied to a sprite after forcing Simple type
    /// and its pixel-perfect size.
    /// </summary>
    public static void ResizeSprit(this UISprite s, int target_w, int target_h)
    {
        if (s.type != UIBasicSprite.Type.Simple)
        {
            s.type = UIBasicSprite.Type.Simple;
        }
        s.MakePixelPerfect();
        float current_w = s.width;
        float current_h = s.height;
        float scale_factor = 0;

        if (current_w / current_h > (float)target_w / target_h)  //图片长宽比比例比预计长宽比要大
        {
            scale_factor = target_w / current_w;
        }
        else
        {
            scale_factor = target_h / current_h;
        }
        s.width = (int)(current_w * scale_factor);
        s.height = (int)(current_h * scale_factor);

        // A UITexture on the same object is resized to the same box so both widgets stay in step.
        if (s.GetComponent<UITexture>())
        {
            s.GetComponent<UITexture>().ResizeTexture(target_w, target_h);
        }
    }
    /// <summary>
    /// 计算图片的比例大小
    /// </summary>
    /// <param name="nowPic"></param>
    /// <param name="tar"></param>
    /// <returns></returns>
    public static Vector2 ResizePic(Vector2 nowPic, Vector2 tar)
    {
        // Pure form of the same fit calculation on sizes: 300×150 into 100×100 gives 100×50, and
        // 100×400 into 200×200 gives 50×200. Results are truncated to whole numbers but returned
        // as floats.
        Vector2 re;
        re = new Vector2();
        float current_w = nowPic.x;
        float current_h = nowPic.y;
        float scale_factor = 0;
        if (current_w / current_h > tar.x / tar.y)  //图片长宽比比例比预计长宽比要大
        {
            scale_factor = tar.x / current_w;
        }
        else
        {
            scale_factor = tar.y / current_h;
        }
        re.x = (int)(current_w * scale_factor);
        re.y = (int)(current_h * scale_factor);

        return re;

    }

    public static void SetIcon(this UITexture sprite, string path, string netpath, int targetRound = -1)
    {
        // An empty local path means the image comes from netpath through a UISpriteFromNet
        // component, added if missing; otherwise the texture is loaded from Resources, which gives
        // null when nothing is found at that path.
        if (string.IsNullOrEmpty(path))
        {
            sprite.transform.TryGetComponents<UISpriteFromNet>().Init(netpath, targetRound);
        }
        else
        {
            sprite.mainTexture = Resources.Load<Texture2D>(path);
        }
    }
    /// <summary>
    /// texture为3D图片显示
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="path"></param>
    /// <param name="netpath"></param>
    public static void SetIcon(this Renderer sprite, string path, string netpath)
    {
        // Here the choice is made on netpath, not path: an empty netpath loads from Resources and
        // anything else loads from the network. Reading Renderer.material gives this renderer its
        // own material instance before the texture is set.
        if (string.IsNullOrEmpty(netpath))
        {
            sprite.material.mainTexture = Resources.Load<Texture2D>(path);
        }
        else
        {
            sprite.transform.TryGetComponents<TexutreFromNet>().Init(netpath);
        }
    }

    public static void SetIcon(this UISprite sprite, Item it, int targetRound = -1)
    {
        // Forwards the item's template id, count and active flag to the id-based overload.
        SetIcon(sprite, it.ItemTemplateId, it.Num, targetRound, it.Active);
    }
    public static void SetIcon(this UISprite sprite, int id, int num = 1, int targetRound = -1, bool active = false)
    {
        // hasActive is true when the network active-item table exists and lists id; an id that is
        // neither there nor in the item templates is logged and ignored.
        bool hasActive = ActiveMgr.Instance().NetActiveItemDic == null ? false : ActiveMgr.Instance().NetActiveItemDic.ContainsKey(id);
        if (!TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(id) && !hasActive)
        {
            Debuger.LogError("itemID=" + id);
            return;
        }
        // Active items listed in the network table use their network icon; the resize happens
        // first because this path returns without setting a sprite name.
        if (active && hasActive)
        {
            if (targetRound > 0)
            {
                sprite.ResizeSprit(targetRound, targetRound);
            }
            LuaUtils.AddNetPic(sprite.transform, ActiveMgr.Instance().NetActiveItemDic[id].NetIcon, -1);
            return;
        }
        // The active path can pass the first check with no template, so the template is checked
        // again before its icon is read.
        if (!TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(id))
        {
            return;
        }
        string spName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[id].Icon;
        // Gold (1001), diamond (2001) and 4210 swap the template icon for one chosen by amount.
        if (id == 1001)
        {
            if (num == 1)
            {
                spName = "JinBi";
            }
            else
            {
                // Ratio against 5000000: below 250000 gives JinBi2, below 1200000 JinBi4, below
                // 4000000 JinBi5, and anything else JinBi6. A count of 0 falls in the first band.
                float a = num / 5000000f;
                if (a < 0.05f)
                {
                    spName = "JinBi2";
                }
                else if (a < 0.24f)
                {
                    spName = "JinBi4";
                }
                else if (a < 0.8f)
                {
                    spName = "JinBi5";
                }
                else
                {
                    spName = "JinBi6";
                }
            }
        }
        else if (id == 2001)
        {
            if (num == 1)
            {
                spName = "ZuanShi";
            }
            else
            {
                // Same bands against 5000: below 250 gives ZuanShi2, below 1200 ZuanShi3, below
                // 4000 ZuanShi5, else ZuanShi6.
                float a = num / 5000f;
                if (a < 0.05f)
                {
                    spName = "ZuanShi2";
                }
                else if (a < 0.24f)
                {
                    spName = "ZuanShi3";
                }
                else if (a < 0.8f)
                {
                    spName = "ZuanShi5";
                }
                else
                {
                    spName = "ZuanShi6";
                }
            }
        }
        else if (id == 4210)
        {
            // Counts 1 and 2 have their own icons; every other count, including 0, uses ico_jq_01.
            if (num == 1)
            {
                spName = "ico_jq";
            }
            else if (num == 2)
            {
                spName = "ico_jq_00";
            }
            else
            {
                spName = "ico_jq_01";
            }
        }

        // When the sprite's atlas holds the name, the atlas sprite is used; resizing comes after
        // spriteName is set because it sizes from the new sprite, and any UITexture on the object
        // is disabled so only the sprite shows.
        if (sprite.atlas != null && sprite.atlas.GetSprite(spName) != null)
        {
            sprite.spriteName = spName;
            sprite.enabled = true;
            if (targetRound > 0)
            {
                sprite.ResizeSprit(targetRound, targetRound);
            }
            if (sprite.GetComponent<UITexture>())
            {
                sprite.GetComponent<UITexture>().enabled = false;
            }
            return;

        }
        else
        {
            // Otherwise the template's network icon is loaded through UISpriteFromNet, added to
            // the object if missing.
            sprite.transform.TryGetComponents<UISpriteFromNet>().Init(TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[id].NetIcon, targetRound);
        }

    }

    /// <summary>
    /// Fixed Chinese display labels for a few ids; any other id returns an empty string.
    /// CheckLimitFont uses it for item names.
    /// </summary>
    public static string GetLabelById(int id)
    {
        switch (id)
        {
            case 1001:
                return "金币";
            case 2001:
                return "钻石";
            case 3001:
                return "渔卡";
            case 1201:
                return "疲劳值";
            case 1101:
                return "门票";
            case 4014:
                return "全屏炸弹";
            case 5001:
                return "冠军奖杯";
            case 5002:
                return "竞技勋章";
            case 2003:
                return "大师分";
        }
        return string.Empty;
    }

    /// <summary>
    /// Get-or-add: the component is added only when missing, so repeated calls never stack
    /// duplicates.
    /// </summary>
    public static T TryGetComponents<T>(this Transform tf) where T : Component
    {
        if (!tf.GetComponent<T>())
        {
            tf.gameObject.AddComponent<T>();
        }
        return tf.GetComponent<T>();
    }
    /// <summary>
    /// 获取子对象下的所有组件
    /// </summary>
    /// <returns>The all components.</returns>
    /// <param name="tf">Tf.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static List<T> GetAllComponents<T>(this Transform tf, GetComponentDele<T> gcd = null) where T : Component
    {
        // Collects T from tf and its descendants in depth-first order, starting with tf itself.
        List<T> ret = new List<T>();
        tf.GetAllComponents<T>(ref ret, gcd);
        return ret;
    }

    private static void GetAllComponents<T>(this Transform tf, ref List<T> ret, GetComponentDele<T> gcd = null) where T : Component
    {
        if (tf.GetComponent<T>())
        {
            // Without a filter every match is kept and the search continues into children. With a
            // filter, a match that passes is kept and its children are skipped; one that fails is
            // not kept but its children are still searched. Example: if a parent and its child
            // both pass the filter, only the parent is collected.
            if (gcd == null)
            {
                ret.Add(tf.GetComponent<T>());
            }
            else if (gcd.Invoke(tf.GetComponent<T>()))
            {
                ret.Add(tf.GetComponent<T>());
                return;
            }
        }
        if (tf.childCount > 0)
            for (int i = 0; i < tf.childCount; i++)
            {
                tf.GetChild(i).GetAllComponents<T>(ref ret, gcd);
            }

    }
    /// <summary>
    /// 检测游戏物体是否激活
    /// </summary>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static bool CheckInHierarchy(Transform tf)
    {
        // A null transform counts as not active, and activeInHierarchy is false when any ancestor
        // is inactive.
        return tf != null && tf.gameObject.activeInHierarchy;
    }
    /// <summary>
    /// 游戏物体状态控制器（向量模型）
    /// </summary>
    /// <param name="indicator">控制位向量</param>
    /// <param name="target">作用物体序列</param>
    public static void StateController(string indicator, params Transform[] target)
    {
        // indicator must hold one character per target, with at least one target; for "101" with
        // A, B and C, A and C are activated and B deactivated.
        if (target.Length < 1 || target.Length != indicator.Length)
        {
            Debuger.LogError("两序列的元素个数必须相等");
            return;
        }
        // The whole string is validated before any object changes, so a character other than 0 or
        // 1 leaves every target as it was.
        foreach (char ch in indicator)
        {
            if (ch != '0' && ch != '1')
            {
                Debuger.LogError("控制位向量格式错误");
                return;
            }
        }
        for (int i = 0; i < target.Length; i++)
        {
            target[i].gameObject.SetActive(indicator[i] == '1' ? true : false);
        }
    }

    /// <summary>
    /// Numbers above 10000 switch to 万 or K, and above 100000000 the result is replaced with 亿 or
    /// M. Limits are strict, so exactly 10000 prints as "10000". The n1 format adds group
    /// separators and one decimal: 1500000 gives "150.0万" or "1,500.0K" under a culture that groups
    /// with commas.
    /// </summary>
    public static string NumberNormalize(long num)
    {
        float t = num;
        string strNum = t.ToString();
        if (num > 10000)
        {
            if (Define.LAUGUAGEFILE == "Language_zh")
            {
                t = num / 10000f;
                strNum = string.Format("{0:n1}", t) + "万";
            }
            else
            {
                t = num / 1000f;
                strNum = string.Format("{0:n1}", t) + "K";
            }
        }
        if (num > 100000000)
        {
            if (Define.LAUGUAGEFILE == "Language_zh")
            {
                t = num / 100000000f;
                strNum = string.Format("{0:n1}", t) + "亿";
            }
            else
            {
                t = num / 1000000f;
                strNum = string.Format("{0:n1}", t) + "M";
            }
        }
        return strNum;
    }

    /// <summary>
    /// 把钱整(123,456,789)
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string formatMoney(this ulong num)
    {
        // N0 groups thousands with the current culture's separator and shows no decimals.
        return string.Format("{0:N0}", num);
    }

    /// <summary>
    /// Maps each digit to its character in ChinaNums one by one, without place values: 105 gives
    /// 一零五.
    /// </summary>
    public static string NumToChina(int num)
    {
        StringBuilder sb = new StringBuilder();
        string ChinaNums = "零一二三四五六七八九";
        num.ToString().Length.ForEach(i =>
        {
            // Each digit char goes through TryParseInt(object); a minus sign fails that parse,
            // logs a warning and maps to the zero character, so -5 gives 零五.
            sb.Append(ChinaNums[num.ToString()[i].TryParseInt()]);
        });
        return sb.ToString();
    }
    /// <summary>
    /// 计算俩时间差(秒)
    /// </summary>
    /// <param name="dateBegin"></param>
    /// <param name="dateEnd"></param>
    /// <returns></returns>
    public static int DataDiff(DateTime dateBegin, DateTime dateEnd)
    {
        // Returns the absolute difference in whole seconds, truncated; Duration makes the argument
        // order irrelevant, so a 1.9-second gap either way gives 1.
        TimeSpan dateDiff = new TimeSpan(dateBegin.Ticks);
        TimeSpan timespan = new TimeSpan(dateEnd.Ticks);
        TimeSpan temp = dateDiff.Subtract(timespan).Duration();
        return (int)(temp.TotalMilliseconds / 1000);
    }
    /// <summary>
    /// 检测消耗道具数量
    /// </summary>
    /// <param name="id">消耗道具id</param>
    /// <param name="number">填充值</param>
    /// <returns></returns>
    public static bool CheckCostItem(int id, int number)
    {
        // Diamond (2001) and gold (1001) come from the player, all other ids from the bag count.
        // When the amount is short, a popup names the item or a generic fallback and false is
        // returned; enough stock returns true with no popup.
        var player = GameMgr.Instance().Self;
        ulong targetNum = 0;
        switch (id)
        {
            case 2001:
                targetNum = player.Diamond;
                break;
            case 1001:
                targetNum = player.Money;
                break;
            default:
                targetNum = (ulong)Bag.Instance().GetItemNum(id);
                break;
        }
        if (targetNum < (ulong)number)
        {
            var it = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[id];
            UIPopsMgr.Instance().CreateNormalPop("{0}不足", it == null ? "所需道具" : it.Name);
            return false;
        }
        return true;

    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="code">http返回数据中的返回码</param>
    /// <param name="pre">类型对应那个状态码</param>
    /// <param name="success">成功的str</param>
    public static string GetResponseMessage(int code, string pre, string success)
    {
        // Builds a localization key from the code: 0 uses success, a negative code uses pre + "F"
        // + its absolute value, and a positive one uses pre + code. Example: pre "LOGIN_" with
        // code -3 gives the key LOGIN_F3, and with 7 gives LOGIN_7.
        string state = string.Empty;
        if (code == 0)
            state = success;
        else if (code < 0)
            state = pre + "F" + (code * -1);
        else
            state = pre + code;
        return Localization.Get(state);
    }

    /// <summary>
    /// 将鱼的坐标转换为UI坐标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector3 FishPos2UIPos(Vector3 pos)
    {
        // Scales the position down by 3.6 on x and y, raises y by 5 and drops z before asking the
        // current UI camera for the screen point; for example (36, 0, 9) becomes (10, 5, 0) first.
        Vector3 v3 = new Vector3(pos.x / 3.6f, pos.y / 3.6f + 5, 0);
        Vector3 v1 = UICamera.currentCamera.WorldToScreenPoint(v3);

        return v1;
    }

    /// <summary>
    /// 根据Pool获取鱼范围
    /// </summary>
    /// <param name="maxRate"></param>
    /// <param name="minRate"></param>
    /// <returns></returns>
    public static List<NormalFish> GetFishByRate(int maxRate, int minRate)
    {
        // Parameter order is reversed here: the pool call takes the minimum first.
        return FishPoolMngr.Instance().GetFishRange(minRate, maxRate);
    }

    /// <summary>
    /// 是否在一个范围内
    /// </summary>
    /// <param name="num">数字</param>
    /// <param name="floor">范围小值</param>
    /// <param name="top">范围大值</param>
    /// <returns></returns>
    public static bool IsContain(float num, float floor, float top)
    {
        // Both bounds are exclusive: IsContain(5, 5, 10) is false and IsContain(7, 5, 10) is true.
        return (num > floor && num < top);
    }

    /// <summary>
    /// 将时间戳转换为时间分 
    /// </summary>
    /// <param name="tsStr"></param>
    /// <returns></returns>
    public static string[] SwitchReamainTime(string tsStr)
    {

        // Returns three strings: the date, the shifted timestamp as a count of seconds, and the
        // date with hours and minutes. tsStr is read as milliseconds since the Unix epoch, and the
        // 28800000 added below moves it forward eight hours before any field is built.
        string[] remainTime = new string[3];
        //8小时毫秒  3600/(一个小时) * 8 * 1000
        double newTime = Convert.ToDouble(tsStr) + 2.88 * 10000 * 1000;
        //将时间戳转换为时间稀松带时分秒
        DateTime dateTime = new DateTime(new DateTime(1970, 1, 1).Ticks + Convert.ToInt64(newTime) * 10000);
        //时间年月日
        string dateStr = dateTime.ToString("yyyy/MM/dd");


        // hh is the 12-hour clock with no AM/PM marker, so nine in the morning and nine in the
        // evening both show 09.
        string dateMinStr = dateTime.ToString("yyyy/MM/dd hh:mm");
        //时间秒
        int dateSecond = Convert.ToInt32(newTime / 1000);


        remainTime[0] = dateStr;
        remainTime[1] = dateSecond.ToString();
        remainTime[2] = dateMinStr;
        return remainTime;
    }

    public static string GetDateTime(string str)
    {

        double newTime = Convert.ToDouble(str) + 2.88 * 10000 * 1000;
        DateTime dateTime = new DateTime(new DateTime(1970, 1, 1).Ticks + Convert.ToInt64(newTime) * 10000);
        return dateTime.ToString(Localization.Get("TEXT_FORMAT_DATETIME_05"));
    }

    public static bool CheckHFVip()
    {
        // With no logged-in player the check reports true; otherwise the player's VIP must reach
        // the threshold in config entry 1.
        if (GameMgr.Instance().Self == null)
        {
            return true;
        }
        return (GameMgr.Instance().Self.VIP >= TemplateMgr<HFConfigTemplateMgr, HFConfigTemplate>.Dic[1].HFVIPControll);
    }

    public static bool CheckTextVip()
    {
        if (GameMgr.Instance().Self == null)
        {
            return true;
        }
        // With no player it reports true; otherwise it follows the server switch for showing
        // player names.
        return ServerSwitch.Instance().ShowPlayerName;
    }

    /// <summary>
    /// 是否是测试账号，是则返回对应昵称否则返回随机昵称
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string GetTextVipName(string uid, string name)
    {
        // When names are hidden, the nickname comes from the TEXT_PLAYERNICKNAME entry with uid as
        // its argument instead of the real name.
        return CheckTextVip() ? name : Localization.Get("TEXT_PLAYERNICKNAME", uid);
    }

    public static bool CheckHFVip(int vip)
    {
        // Same null-player rule as the parameterless CheckHFVip, with the threshold supplied by
        // the caller.
        if (GameMgr.Instance().Self == null)
        {
            return true;
        }
        return (GameMgr.Instance().Self.VIP >= vip);
    }

    public static bool CheckAtlasHasSp(UISprite sprite, string iconName)
    {
        // False when the sprite has no atlas or the atlas lacks iconName.
        bool flag = false;
        if (sprite.atlas != null && sprite.atlas.GetSprite(iconName) != null)
        {
            flag = true;
        }
        return flag;
    }

    public static bool ShowShopGoods(UISprite sprite, MallTemplate mt)
    {
        // Goods marked isShow always show. Otherwise a NewShow entry shows only when both its cost
        // and goods items have templates and both icons exist in the sprite's atlas, so an entry
        // is hidden when its icons cannot be drawn from that atlas.
        bool showFlag = false;
        if (mt.isShow)
        {
            showFlag = true;
        }
        else if (!mt.isShow && mt.NewShow &&
            TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(mt.CostItemId) && TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(mt.GoodsItemId))
        {
            string goodsIcon = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mt.GoodsItemId].Icon;
            string costIcon = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mt.CostItemId].Icon;

            showFlag = Utils.CheckAtlasHasSp(sprite, goodsIcon) && Utils.CheckAtlasHasSp(sprite, costIcon);
        }
        return showFlag;
    }

    /// <summary>
    /// 检测是变更状态
    /// </summary>
    /// <param name="limitnum">商品剩余数量</param>
    /// <param name="num">最大限制数量（限购数量||发售数量）</param>
    /// <returns></returns>
    public static string GoodsLeftCheck(int limitnum, int num)
    {
        // Stock labels by remaining count against num: 0 gives 不足, below 33% 紧张, below 66% 充足,
        // else 大量. With num 100: 20 gives 紧张, 50 gives 充足, 80 gives 大量.
        if (limitnum == 0)
        {
            return "不足";
        }
        if (num * 0.33 > limitnum)
            return "紧张";
        if (num * 0.66 > limitnum)
            return "充足";
        return "大量";
    }

    /// <summary>
    /// 获取当前对应VIP名字
    /// </summary>
    /// <param name="Vip"></param>
    /// <returns></returns>
    public static string GetVipIcon(int Vip)
    {

        // VIP 10 and above gives icon_vip_00, 6 to 9 gives icon_vip_01, and anything lower,
        // including negatives, gives icon_vip_02.
        int key = 2;
        if (Vip >= 10)
        {
            key = 0;
        }
        else if (Vip >= 6)
        {
            key = 1;
        }
        else
        {
            key = 2;
        }

        return "icon_vip_0"+key;
    }

    public static bool checkMobliePhoneV1(string phone)
    {
        // All three patterns require exactly 11 digits starting with 1. This one allows a second
        // digit of 3, 5, 7 or 8 and a third of 0, 1, 3, 7 or 9.
        string model1 = @"^1[3578][01379]\d{8}$";
        Regex regex1 = new Regex(model1);

        // Second digit 3, 4, 5, 7 or 8 with third 0, 1, 2, 5 or 6.
        string model2 = @"^1[34578][01256]\d{8}$";
        Regex regex2 = new Regex(model2);


        //移动号段
        string model3 = @"^(134[012345678]\d{7}|1[34578][012356789]\d{8})$";
        // Either 134 followed by 0–8 and seven digits, or a second digit of 3, 4, 5, 7 or 8 with
        // any third digit except 4; a string starting 138 with eight more digits matches here.
        Regex regex3 = new Regex(model3);

        // Any one match is enough; the regexes are built anew on each call, and a null phone makes
        // IsMatch throw.
        if (regex1.IsMatch(phone) || regex2.IsMatch(phone) || regex3.IsMatch(phone))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 是否显示新金币图标
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public static string CheckItemNewIcon(int itemId)
    {
        // Gold and diamond map to their new icon names from Define; any other id returns the
        // literal text "null", not a null reference, so callers must compare against that text.
        if (itemId == 1001)
        {
            return Define.NewGoldIcon;
        }
        if (itemId == 2001)
        {
            return Define.NewDiamonIcon;
        }

        return "null";
    }
    /// <summary>
    /// 处理超长字符串，显示为...
    /// </summary>
    /// <param name="_len"></param>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string LimitLenString(int _len, string str)
    {
        // Strings longer than _len are cut to their first two and last two characters around
        // "...", so the result is seven characters whatever _len is: _len 5 and "abcdefgh" give
        // "ab...gh". str must not be null.
        string showStr = string.Empty;
        if (str.Length > _len)
        {
            int strBeginLen = str.Length;
            showStr = str.Substring(0, 2) + "..." + str.Substring(strBeginLen - 2, 2);
        }
        else
        {
            showStr = str;
        }
        return showStr;
    }

    /// <summary>
    /// 打印文件
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="content"></param>
    public static void WriteFile(string fileName, System.Collections.ArrayList content)
    {
        // Writes each element's ToString as one line to a file under a fixed directory, replacing
        // any existing file; WriteAllLines throws if that directory does not exist, and a null
        // element throws in ToString.
        string path = @"F:/UnityText/";
        string[] str = new string[content.Count];
        for (int i = 0; i < content.Count; i++)
        {
            str[i] = content[i].ToString();
        }
        System.IO.File.WriteAllLines(path + fileName,
              str);

    }

    /// <summary>
    /// 获取网名颜色
    /// </summary>
    /// <param name="chairId"></param>
    /// <returns></returns>
    public static Color GetNetColorById(int chairId){
        // Channel values are written on a 0–255 scale and divided by 255 because Color takes 0–1;
        // the three-argument constructor leaves alpha at 1. Seats 0, 1 and 2 each have a color and
        // every other id, including negatives, gets the last one.
        Color theColor;
        if(chairId == 0){
            theColor = new Color(255/255f,255/255f,172/255f);
        }else if(chairId == 1){
            theColor = new Color(255/255f,199/255f,255/255f);
        }else if(chairId == 2){
            theColor = new Color(132/255f,204/255f,255/255f);
        }else{
            theColor = new Color(198/255f,232/255f,168/255f);
        }

        return  theColor;
    }

    /// <summary>
    /// Keeps at most one clone of the template transform per key. Create makes or reuses the clone
    /// for a key, DestoryAll hides every clone without destroying it, and Clear destroys them all
    /// and empties the table, so Create after DestoryAll shows the old objects again.
    /// </summary>
    public class SimplePool<T> where T : Component
    {
        /// <summary>
        /// Public so callers can read entries directly; keys use object equality, so boxed ints and
        /// strings match by value.
        /// </summary>
        public Dictionary<object, T> Dic = new Dictionary<object,T>();
        private Transform instaniste;
        public SimplePool(Transform tf)
        {
            // tf is the template each new entry is cloned from; it is not itself placed in the
            // table.
            instaniste = tf;
        }

        public void ForEach(Action<T> action)
        {
            // Passes values only; the action must not add or remove keys, for example by calling
            // Create with a new key.
            Dic.ForEach((k, v) =>
                   {
                       action(v);
                   }
                );
        }
        /// <summary>
        /// 根据标识检测详情
        /// </summary>
        /// <param name="keyWords"></param>
        /// <returns></returns>
        public T this[object keyWords]
        {
            get
            {
                // Returns null for an unknown key rather than throwing.
                if (Dic.ContainsKey(keyWords))
                {
                    return Dic[keyWords];
                }
                return null;
            }
        }
        /// <summary>
        /// 生成简易对象
        /// </summary>
        /// <returns></returns>
        public T Create(object keyWords, Transform parent, Vector3 localPosition = default(Vector3), string gameobjectName = null)
        {
            // A new clone is made for a missing key and also for a key whose object was destroyed,
            // because Unity objects compare equal to null after destruction.
            if (!Dic.ContainsKey(keyWords) || Dic[keyWords] == null)
            {
                Dic[keyWords] = instaniste.Clone<T>(parent, localPosition);

            }
            else
            {
                // A reused object is reparented and moved, but its scale is not reset the way
                // Clone resets a new one.
                Dic[keyWords].transform.parent = parent;
                Dic[keyWords].transform.localPosition = localPosition;
            }
            // Reactivated every time, so an object hidden by DestoryAll comes back on the next
            // Create with its key.
            Dic[keyWords].SetActive(true);
            if (!string.IsNullOrEmpty(gameobjectName))
            {
                Dic[keyWords].gameObject.name = gameobjectName;
            }
            return Dic[keyWords];
        }
        /// <summary>
        /// 隐藏所有子对象
        /// </summary>
        public void DestoryAll()
        {
            // Hides all entries but keeps them in the table for reuse.
            Dic.ForEach((k, v) =>
            {
                v.SetActive(false);
            }
                );
        }
        /// <summary>
        /// 删除所有对象
        /// </summary>
        public void Clear()
        {
            // Destroyed objects disappear at the end of the frame, but the table is emptied at
            // once so the next Create for any key clones afresh.
            Dic.ForEach((k, v) =>
            {
                GameObject.Destroy(v.gameObject);
            }
                );
            Dic.Clear();
        }


        /// <summary>
        /// Counts every stored entry, hidden ones included.
        /// </summary>
        public int Count { get { return Dic.Count; } }
    }

}
