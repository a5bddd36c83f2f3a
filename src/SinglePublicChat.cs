/*
 * Builds one chat line's display string: a colour tag chosen by whether the speaker is the local
 * player, the nickname in 【】, then the message colour and text. Both texts pass through
 * NGUIText.EscapeSymbols so brackets typed by users are not read as colour tags.
 */
using UnityEngine;

public class SinglePublicChat
{
    //----------------常量------------------
    private static readonly string _otherNameColor = "FFA836";//别人的昵称颜色
    private static readonly string _myNameColor = "00DC3E";//自己的昵称颜色
    private static readonly string _msgColor = "DDF1FF";//消息颜色

    public int idx;
    private string _nickName = "我";
    private string _msg = "...";
    public string info = string.Empty;

    public SinglePublicChat(bool isSelf, string nickName, string msg)
    {
        _nickName = isSelf? "我" : nickName;
        _msg = msg;

        //拼接聊天信息；
        info = "[" + (isSelf? _myNameColor : _otherNameColor) + "]【" + NGUIText.EscapeSymbols(_nickName) + "】[" + _msgColor + "]" + NGUIText.EscapeSymbols(_msg);
    }
}
