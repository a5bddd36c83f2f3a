/*
 * Tracks, per puzzle template ID, which of nine pieces the player has placed and whether a newly
 * obtained item could feed a puzzle, keeping a local copy in step with the server. GetInfo loads
 * every puzzle through Refresh, while PutIntoPanel and GetAward each send one request and change
 * the local entry only when the server answers code 0. CheckSinglePuzzleCanBeDown and
 * CheckCanGetAwardID compare empty slots against bag counts, and CheckSinglePuzzleIsDown lets
 * GetAward send its request only once all nine slots are filled. Get creates entries on demand,
 * and logout clears them all.
 */
using FrameWork;
using SimpleJson;
using System.Collections.Generic;
using System;

public class PuzzleMgr : GameData<PuzzleMgr, int, PuzzleMgr.SinglePuzzleData>
{
    /// <summary>
    /// Local state of one puzzle: a slot list that lines up index by index with the template's nine
    /// cost items, plus a flag raised by NewItem.
    /// </summary>
    public class SinglePuzzleData
    {
        public bool hasNew = false;
        /// <summary>
        /// Starts as nine ISEMPTY slots, so a fresh entry reads as a puzzle with nothing placed.
        /// </summary>
        public List<int> data = new List<int>()
        {
            0, 0, 0, 0, 0, 0, 0, 0, 0
        };
    }

    /// <summary>
    /// Slot values: 0 marks an empty slot and 1 a placed piece; MAXCOUNT is both the slot count and
    /// the cost length a template must have for the checks below to act.
    /// </summary>
    public const int ISEMPTY = 0;
    public const int ALREADYPUT = 1;
    public const int MAXCOUNT = 9;
    public PuzzleMgr()
    {
        // Drops every stored entry at logout so the next account starts with none; Get then
        // recreates them as defaults.
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(delegate
        {
            base.DeleteAll();
        });
    }
    /// <summary>
    /// True as soon as any stored entry has hasNew set; entries never created through Get or Add
    /// are not counted.
    /// </summary>
    public bool HasNew
    {
        get
        {
            foreach (var item in base.data)
            {
                if (item.Value.hasNew)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Lazily adds a default all-empty entry for an unknown key, so callers get an entry even for
    /// puzzles the server never sent.
    /// </summary>
    public override SinglePuzzleData Get(int key)
    {
        if (base.Check(key))
        {
            return data[key];
        }
        else
        {
            base.Add(key, new SinglePuzzleData());
            return data[key];
        }
    }

    public void NewItem(Item it)
    {
        // No flag is raised while the player's level is 5 or below, for items that do not exist,
        // or for items whose template type is not Puzzle.
        if (Singleton<GameMgr>.Instance().Self.Level <= 5)
        {
            return;
        }
        if (!it.IsExist)
        {
            return;
        }
        if (TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[it.ItemTemplateId].Type != ItemType.Puzzle)
        {
            return;
        }
        // Only the first puzzle, in template order, whose cost lists this item is flagged, and the
        // notify fires once; Get also creates entries for every puzzle it passes on the way.
        foreach (var item in TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic.GetTotalDic)
        {
            var newData = Get(item.ID);
            foreach (var i in item.cost)
            {
                if (it.ItemTemplateId == i.ItemTemplateId)
                {
                    newData.hasNew = true;
                    Utils.Notify(UIGameMsgType.UINotify_Puzzle_NewItem, null);
                    return;
                }
            }
        }

    }

    public void GetInfo(Action action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.getImage, new JsonObject(), (js) =>
        {
            Debuger.Log(RequestPro.getImage + "/" + js);
            // Any code other than 0 leaves local data untouched and never calls action.
            if (Utils.GetInt(js, "code", -1) == 0)
            {
                Refresh(Utils.GetJson(js, "info"));
                if (action != null)
                {
                    action();
                }
            }
        }, true, true, string.Empty, null, 60f);
    }

    /// <summary>
    /// Rebuilds the slot list of every puzzle template from the server JSON; the entry object is
    /// reused, so its hasNew flag survives.
    /// </summary>
    public override void Refresh(JsonObject js)
    {
        var all = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic.GetTotalDic;
        for (int i = 0; i < all.Count; i++)
        {
            // The server keys each puzzle's array by its ID as text, e.g. ID 3 is read from "3".
            var array = Utils.GetArray(js, all[i].ID + "");

            var newData = Get(all[i].ID);

            List<int> l = new List<int>();

            // Only an array of exactly nine values is taken; any other length, including zero,
            // resets the puzzle to all empty rather than keeping partial data.
            if (array.Count == MAXCOUNT)
            {
                array.ForEach((o) =>
                 {
                     l.Add(Utils.TryParseInt(o));
                 });
            }
            else
            {
                l = new List<int>()
                {
                    ISEMPTY, ISEMPTY, ISEMPTY, ISEMPTY, ISEMPTY, ISEMPTY, ISEMPTY, ISEMPTY, ISEMPTY
                };
            }

            newData.data = l;

            Add(all[i].ID, newData);

        }
    }

    /// <summary>
    /// Returns the ID of the first puzzle, in template order, that the bag can complete, or -1 when
    /// none can.
    /// </summary>
    public int CheckCanGetAwardID()
    {
        var all = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic.GetTotalDic;
        for (int i = 0; i < all.Count; i++)
        {
            if (CheckSinglePuzzleCanBeDown(all[i].ID))
            {
                return all[i].ID;
            }
        }
        return -1;
    }

    /// <summary>
    /// True when every still-empty slot i could be filled from the bag, meaning the bag holds at
    /// least cost[i].Num of cost[i]'s item; slots already placed need nothing.
    /// </summary>
    public bool CheckSinglePuzzleCanBeDown(int puzzleId)
    {
        var puzzleTemplate = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[puzzleId];
        if (puzzleTemplate == null)
        {
            return false;
        }

        var singlePuzzleData = Get(puzzleId);

        if (singlePuzzleData == null || puzzleTemplate.cost.Count != MAXCOUNT)
        {
            return false;
        }

        // For example, with slots 0 to 7 placed and slot 8 empty, only cost[8] is checked against
        // the bag.
        for (int i = 0; i < MAXCOUNT; i++)
        {
            if (singlePuzzleData.data[i] == ISEMPTY)
            {
                Item it = puzzleTemplate.cost[i];
                int hasNum = Singleton<Bag>.Instance().GetItemNum(it.ItemTemplateId);
                if (hasNum < it.Num)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// True only when all nine slots are non-empty; an unknown template or a cost list not nine
    /// long gives false.
    /// </summary>
    public bool CheckSinglePuzzleIsDown(int puzzleId)
    {
        var puzzleTemplate = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[puzzleId];
        if (puzzleTemplate == null)
        {
            return false;
        }

        var singlePuzzleData = Get(puzzleId);

        if (singlePuzzleData == null || puzzleTemplate.cost.Count != MAXCOUNT)
        {
            return false;
        }

        // Any slot value other than ISEMPTY counts as filled.
        for (int i = 0; i < MAXCOUNT; i++)
        {
            if (singlePuzzleData.data[i] == ISEMPTY)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Places one piece: an already placed slot shows a tip and sends nothing; otherwise the server
    /// decides, and cb runs only on success.
    /// </summary>
    public void PutIntoPanel(int puzzleId, int index, Action cb)
    {
        var puzzleTemplate = TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>.Dic[puzzleId];
        if (puzzleTemplate == null)
        {
            return;
        }

        var sp = Get(puzzleId);

        if (sp == null || puzzleTemplate.cost.Count != MAXCOUNT)
        {
            return;
        }

        if (sp.data[index] == ALREADYPUT)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PUZZLE_TIPS002", Utils.EmptyStringArray);
            return;
        }

        JsonObject request = new JsonObject();
        request["id"] = puzzleId;
        request["index"] = index;

        // The local slot is marked only after the server accepts, so a failed or refused request
        // leaves it empty.
        MonoSingleton<Net>.Instance().Request(RequestPro.clickImagePiece
            , request
            , (js) =>
             {
                 Debuger.Log(RequestPro.clickImagePiece + "/" + js);
                 var code = Utils.GetInt(js, "code", -1);
                 switch (code)
                 {
                     case 0:
                         sp.data[index] = ALREADYPUT;
                         if (cb != null)
                         {
                             cb();
                         }
                         break;

                     case 1:
                     case -400:
                     case -300:
                     case -100:
                     case -20:

                         // The popup key is the prefix plus the code, e.g. -300 gives
                         // "ERROR_PUZZLEPUT-300"; unlisted codes are ignored silently and cb is
                         // not called.
                         Singleton<UIPopsMgr>.Instance().CreateNormalPop("ERROR_PUZZLEPUT" + code, Utils.EmptyStringArray);
                         break;
                     default:
                         break;
                 }
             }, true, true, string.Empty, null, 60f);

    }

    /// <summary>
    /// Claims a finished puzzle; nothing is sent unless all nine slots are filled, and cb receives
    /// the "award" JSON only on code 0.
    /// </summary>
    public void GetAward(int puzzleId, Action<JsonObject> cb)
    {
        if (!CheckSinglePuzzleIsDown(puzzleId))
        {
            return;
        }
        JsonObject request = new JsonObject();
        request["id"] = puzzleId;
        MonoSingleton<Net>.Instance().Request(RequestPro.getImageAward, request, (js) =>
        {
            Debuger.Log(RequestPro.getImageAward + "/" + js);

            int code = Utils.GetInt(js, "code", -1);
            switch (code)
            {
                case 0:
                    // After a successful claim the puzzle restarts with a fresh entry: nine empty
                    // slots and hasNew cleared.
                    Add(puzzleId, new SinglePuzzleData());
                    if (cb != null)
                    {
                        cb(Utils.GetJson(js, "award"));
                    }
                    break;
                case 1:
                case 2:
                case -300:
                case -100:
                    // For example, code 2 shows "ERROR_PUZZLEGET2".
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("ERROR_PUZZLEGET" + code, Utils.EmptyStringArray);
                    break;
                default:
                    break;
            }
        }, true, true, string.Empty, null, 60f);
    }
}
