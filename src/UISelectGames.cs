/*
 * Game-mode picker pop-up. It binds its children by UIPart slot, shows the entries allowed by the
 * VersionSwitch flags, and routes clicks to enter a major room, enter the pop world or show a
 * "wait" notice. mEntering blocks repeated entry: an entry click starts IClick, which holds it
 * true for 3 seconds, and further entry clicks in that window are ignored.
 */
using System.Collections;
using UnityEngine;
using FrameWork;

public class UISelectGames : UIPopView
{
    UIPart self;
    Transform mBack;
    Transform mGame1;
    Transform mGame2;
    Transform mGame3;
    Transform mLeftButton;
    Transform mRightutton;
    UIGrid mGrid;
    bool mEntering;

    void Awake()
    {
        self = gameObject.GetComponent<UIPart>();
        // Slots 0 to 6 must match the order set up on the UIPart component.
        mBack = self.Get(0);
        mGame1 = self.Get(1);
        mGame2 = self.Get(2);
        mGame3 = self.Get(3);
        mLeftButton = self.Get(4);
        mRightutton = self.Get(5);
        mGrid = self.Get<UIGrid>(6);
        Utils.SetActive(mGame1, Singleton<VersionSwitch>.Instance().ShowPop);
        Utils.SetActive(mGame2, Singleton<VersionSwitch>.Instance().ShowMajor);
        Utils.OnClick(mGame1, OnEnterPopWorld, EN_MUSIC_TYPE.MUSIC_002_SELECTROOM);
        Utils.OnClick(mGame2, OnEnterMajorWorld, EN_MUSIC_TYPE.MUSIC_002_SELECTROOM);
        Utils.OnClick(mGame3, OnWaitNewGame, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mBack, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The left and right buttons only play the click sound.
        Utils.OnClick(mLeftButton, (GameObject g) => { }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mRightutton, (GameObject g) => { }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        UITexture tex = gameObject.transform.Find("Texture").GetComponent<UITexture>();
        tex.mainTexture = Resources.Load(MonoSingleton<UIMgr>.Instance().GetHpLoadTex()) as Texture2D;
    }

    protected override void OnEnable()
    {
        // The guard is cleared on every show, in case a back press stopped IClick before it reset
        // the flag. The grid is repositioned because entries may have been hidden in Awake.
        base.OnEnable();         mEntering = false;
        mGrid.Reposition();
    }

    protected override void OnBackEvent(object obj)
    {
        // Stopping the coroutine here leaves mEntering as it was; OnEnable clears it the next time
        // the pop-up opens.
        StopAllCoroutines();
        base.OnBackEvent(obj);
    }

    IEnumerator IClick()
    {
        mEntering = true;
        yield return new WaitForSeconds(3f);
        mEntering = false;
    }

    void OnEnterMajorWorld(GameObject go)
    {
        if (!mEntering)
        {
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(GameType.Major_Room, null);
            StartCoroutine(IClick());
        }
    }

    void OnEnterPopWorld(GameObject go)
    {
        if (!mEntering)
        {
            Singleton<PopGame.PopGameMgr>.Instance().EnterPopWorld();
            StartCoroutine(IClick());
        }
    }

    void OnWaitNewGame(GameObject go)
    {
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SELECTGAME_WAIT");
    }
}
