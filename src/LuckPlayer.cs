/*
 * Record of a lucky-draw winner: nickname, uid and the items awarded.
 */
using System.Collections.Generic;

public class LuckPlayer
{
    public string nickName;
    public int uid;
    public List<Item> awards;
}
