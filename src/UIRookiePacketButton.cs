/*
 * On load, shows the rookie-package button only if its package info is active. The
 * close-rookie-package message hides it.
 */
using UnityEngine;
using FrameWork;

public class UIRookiePacketButton : UIOpenHelper
{
    protected override void Onload()
    {
        gameObject.SetActive(MonoSingleton<RechargeCommonApi>.Instance().mRookiePackageInfo.isActive);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Close_RookiePackage, this, OnCloseRookiePackage);
    }

    void OnCloseRookiePackage(object obj)
    {
        gameObject.SetActive(false);
    }
}
