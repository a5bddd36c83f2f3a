/*
 * Runs a tutorial overlay: a full-screen background texture whose material cuts a rectangular or
 * circular hole around a target, with an optional pointing finger, a bobbing fish mascot and a
 * highlight sprite drawn around rectangular holes. InitView reads the current page from GuideMgr,
 * shows the matching child of m_page and resets the indicators, then InitViewLater looks up that
 * page's anchor children and sets up the hole, the panel depth and the indicators for that page. A
 * click on the page's LockClick child reaches OnLockLoc, which either moves GuideMgr to the next
 * page and calls InitView again, or hides the overlay and calls GuideMgr.CheckQuery. The refresh
 * notification registered in Awake moves the circular hole to a normalized position and depends on
 * m_tfLockBtn, which InitViewLater assigns.
 */
using UnityEngine;
using System.Linq;
using FrameWork;

/// <summary>
/// 游戏中新手指引
/// </summary>
public class UINewPlayGuide : MonoBehaviour
{
    /// <summary>
    /// These private fields get their values from the NguiBuf.Instance.DeSerilize call that
    /// InitView makes first, so nothing here may read them before InitView has run once.
    /// </summary>
    [NguiBufField(new int[] { 0 })]
    private UILabel m_labGuideDec;
    [NguiBufField(new int[] { 1 })]
    private Transform m_tfUnLockBtn;
    [NguiBufField(new int[] { 2 })]
    private Transform m_tfFish;
    [NguiBufField(new int[] { 3 })]
    private Transform m_tfFiger;
    [NguiBufField(new int[] { 4 })]
    private UITexture m_txBg;
    [NguiBufField(new int[] { 5 })]
    private TweenPosition m_tfFishYu;
    [NguiBufField(new int[] { 6 })]
    private UISprite m_spGuideLight;

    /// <summary>
    /// A copy of GuideMgr.m_curGuidePage taken in InitView. OnLockLoc writes the next page to
    /// GuideMgr rather than to this field, so a new page only takes effect once InitView reads it
    /// again.
    /// </summary>
    private GuidePage m_curPage;
    /// <summary>
    /// Indexed by the integer value of GuidePage. Each page needs the children FishPos, FigerPos,
    /// HolePos and LockClick, because InitViewLater looks them up by name.
    /// </summary>
    public Transform[] m_page;
    /// <summary>
    /// Rectangle cutout material, driven through _MaskMode, _Center and _RectangleSize.
    /// </summary>
    public Material m_material;
    /// <summary>
    /// Circle cutout material, driven through _Center and _Radius.
    /// </summary>
    public Material m_materialCirCle;
    /// <summary>
    /// The current page's LockClick child. A new one is found on every InitViewLater call, and
    /// RefreshPos and the click-positioned pages move it onto the hole so that clicks land where
    /// the hole is.
    /// </summary>
    private Transform m_tfLockBtn;

    /// <summary>
    /// When set, the end of InitViewLater shows the fish at the page's FishPos and restarts its
    /// tweens. InitView clears it on every call.
    /// </summary>
    private bool m_needFish;
    private bool m_needFiger;

    /// <summary>
    /// Anchors found on the current page. _Hole.localPosition is the hole centre for most pages,
    /// and it is also where the highlight sprite goes.
    /// </summary>
    private Transform _Fish, _Figer, _Hole;

    private GuideMgr m_guideMgr;

    void Awake()
    {
        // Lets other code send a normalized position that moves the circular hole, the finger and
        // the click target together.
        Utils.Register(UIGameMsgType.UINotify_Refresh_GuideHolePos, this, RefreshPos);
        m_guideMgr = GuideMgr.Instance();
    }

    /// <summary>
    /// obj must be a boxed Vector3 with x and y as fractions of the screen. Each axis is scaled to
    /// pixels and then shifted so that the centre is the origin. For example, with a width of 1280,
    /// x = 0.25 gives 320 - 640 = -320.
    /// </summary>
    private void RefreshPos(object obj)
    {
        Vector3 vec = (Vector3)obj;
        Vector3 pos = new Vector3(vec.x * Define.SCREEN_WIDTH - Define.SCREEN_WIDTH / 2f, vec.y * Define.SCREEN_HEIGHT - Define.SCREEN_HEIGHT / 2f, 0);
        m_tfFiger.localPosition = pos;
        m_tfLockBtn.localPosition = pos;

        // The texture is switched off while the circle centre is updated and the material is
        // assigned, then switched back on. This always puts the circle material in place, even
        // when the page was using the rectangle one.
        Utils.SetActive(m_txBg, false);
        m_materialCirCle.SetVector("_Center", pos);

        m_txBg.material = m_materialCirCle;
        Utils.SetActive(m_txBg, true);
    }

    /// <summary>
    /// holePos is in screen pixels measured from the bottom-left corner. Only FishBomb_29,
    /// FishAngry_30 and FishJuqing_31 use it; every other page ignores the default zero.
    /// </summary>
    public void InitView(Vector3 holePos = new Vector3())
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // Undoes InitAlpha, which hid the panel by setting alpha to 0.
        transform.GetComponent<UIPanel>().alpha = 1;
        m_curPage = m_guideMgr.m_curGuidePage;
        // A page outside m_page returns here after the panel has already been made visible, so the
        // previous page's objects and settings stay as they were.
        if (m_curPage < 0 || (int)m_curPage >= m_page.Length)
            return;

        Utils.OnClick(m_tfUnLockBtn, OnUnLockLoc);

       
        // Only the child whose index equals the page value is active, so page-specific children
        // from earlier pages disappear.
        for (int i = 0; i < m_page.Length; i++)
            Utils.SetActive(m_page[i], i == (int)m_curPage);

        // Each flag and indicator goes back to hidden here, so nothing from the previous page
        // carries over. Each case in InitViewLater turns back on only what its page needs.
        Utils.SetActive(m_tfFish, false);
        Utils.SetActive(m_tfFiger, false);
        m_tfFishYu.enabled = false;

        m_needFish = false;
        m_needFiger = false;
        m_isCircleHole = false;



        InitViewLater(holePos);
    }

    /// <summary>
    /// Makes the overlay invisible without deactivating it. The next InitView sets alpha back to 1.
    /// </summary>
    public void InitAlpha()
    {
        transform.GetComponent<UIPanel>().alpha = 0;
    }

    /// <summary>
    /// Picks the circle material (true) or the rectangle material and highlight sprite (false) at
    /// the end of InitViewLater.
    /// </summary>
    private bool m_isCircleHole = false;
    /// <summary>
    /// Depends on m_curPage and the resets done in InitView. If it is called on its own, flags set
    /// by the previous page are still in effect.
    /// </summary>
    public void InitViewLater(Vector3 holePos = new Vector3())
    {
        // Transform.Find returns null for a missing child, and the case code below would then fail
        // when it dereferences the anchor.
        _Fish = m_page[(int)m_curPage].Find("FishPos");
        _Figer = m_page[(int)m_curPage].Find("FigerPos");
        _Hole = m_page[(int)m_curPage].Find("HolePos");
        m_tfLockBtn = m_page[(int)m_curPage].Find("LockClick");
        Utils.OnClick(m_tfLockBtn, OnLockLoc);

        // Hidden by default. Only the rectangle path at the end shows it again, centred on the
        // hole.
        Utils.SetActive(m_spGuideLight, false);

        // The localization key ends in the page number; for example, page 5 reads
        // "TEXT_NEWPLAYGUIDE_TEXT_5".
        m_labGuideDec.text = Localization.Get("TEXT_NEWPLAYGUIDE_TEXT_" + (int)m_curPage);

        // A page with no case here keeps the reset flags. It therefore gets the rectangle material
        // with whatever _Center and _RectangleSize that material last held, and the highlight
        // sprite at its previous size.
        switch (m_curPage)
        {
            //话费
            case GuidePage.HuaFei_0:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;
                // Rectangle pages follow one pattern: mask mode 1, a centre at HolePos, a cutout
                // size, and a separate, larger size for the highlight sprite, such as 55x45 and
                // 142x114 here.
                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(55, 45));

                m_spGuideLight.height = 114;
                m_spGuideLight.width = 142;
                break;

            case GuidePage.HuaFei_1:
                // Raised above the current top panel depth so that the overlay draws over the UI
                // the previous step opened.
                GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 4;
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(120, 120));

                m_spGuideLight.height = 263;
                m_spGuideLight.width = 261;

                break;

            case GuidePage.HuaFei_2:
                // The fish is moved to its anchor but stays hidden, because m_needFish stays false
                // and InitView deactivated it.
                m_tfFish.position = _Fish.position;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;
                m_isCircleHole = true;
                m_materialCirCle.SetInt("_Radius", 45);
                m_materialCirCle.SetVector("_Center", _Hole.localPosition);
                break;

            case GuidePage.PaoTaiPos_3:
                // The local player's seat object is found through the chair id. The characters
                // from index 7 of its name are parsed as an integer: 0 puts the circle at (-250,
                // -316) and any other value mirrors it to (250, -316).
                UIPlayer player = GameMgr.Instance().UIPlayerList[GameMgr.Instance().Self.ChairId];

                int pos = Utils.TryParseInt(player.name.Substring(7));
                Vector3 paopos = new Vector3(pos == 0 ? -250 : 250, -316, 0);
                player.ShowPlayerPosition(true);

                m_isCircleHole = true;
                m_materialCirCle.SetVector("_Center", paopos);
                m_materialCirCle.SetInt("_Radius", 170);

                // PaoTaiPos_3 has no click step. After 3.1 seconds FireGuide queues the next page
                // and rebuilds the view.
                Invoke("FireGuide", 3.1f);
                break;

            case GuidePage.FireGuide_4:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;
                m_isCircleHole = true;
                m_materialCirCle.SetVector("_Center", _Hole.localPosition);
                m_materialCirCle.SetInt("_Radius", 80);
                break;

            case GuidePage.BaoJi_5:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(140, 50));
                break;

            case GuidePage.FishPropGuide_7:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(50, 46));

                m_spGuideLight.width = 130;
                m_spGuideLight.height = 119;
                break;

            case GuidePage.FishPropGuide_8:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(185, 56));

                m_spGuideLight.width = 398;
                m_spGuideLight.height = 140;
                break;

            case GuidePage.FishCard_9:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(165, 46));
                m_spGuideLight.width = 360;
                m_spGuideLight.height = 120;

                // A fixed depth of 11, unlike the neighbouring pages, which place themselves
                // relative to the top depth.
                GetComponent<UIPanel>().depth = 11;

                break;

            case GuidePage.FishCard_10:
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(160, 56));

                GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 1;

                m_spGuideLight.width = 346;
                m_spGuideLight.height = 138;

                break;

            case GuidePage.NuclearRace_11:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(130, 200));
                GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 8;

                m_spGuideLight.width = 294;
                m_spGuideLight.height = 423;

                break;

            case GuidePage.NuclearRace_12:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(350, 180));

                m_spGuideLight.width = 725;
                m_spGuideLight.height = 388;
                break;

            case GuidePage.NuclearRace_13:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(115, 40));

                m_spGuideLight.width = 256;
                m_spGuideLight.height = 100;
                break;

            case GuidePage.Guild_14:
                m_needFish = true;
                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(285, 195));
                GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 8;

                m_spGuideLight.width = 597;
                m_spGuideLight.height = 411;

                break;

            case GuidePage.Guild_15:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(90, 40));

                m_spGuideLight.width = 204;
                m_spGuideLight.height = 104;

                break;

            case GuidePage.Guild_16:
                m_needFish = true;
                
                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                // A 1x1 cutout and a zero-sized highlight leave the screen masked with no visible
                // opening. Dragon_21 and NuclearWar_25 do the same.
                m_material.SetVector("_RectangleSize", new Vector2(1, 1));

                m_spGuideLight.height = 0;
                m_spGuideLight.width = 0;
                break;

            case GuidePage.Dragon_17:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(165, 165));
                GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 8;

                m_spGuideLight.height = 357;
                m_spGuideLight.width = 354;

                break;

            case GuidePage.Dragon_18:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(150, 50));

                m_spGuideLight.width = 325;
                m_spGuideLight.height = 124;
                break;

            case GuidePage.Dragon_19:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(150, 50));

                m_spGuideLight.width = 325;
                m_spGuideLight.height = 124;
                break;

            case GuidePage.Dragon_20:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(50, 200));
                GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 8;

                m_spGuideLight.width = 127;
                m_spGuideLight.height = 420;

                break;

            case GuidePage.Dragon_21:
                m_needFish = true;
                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(1, 1));

                m_spGuideLight.height = 0;
                m_spGuideLight.width = 0;
                break;

            case GuidePage.NuclearWar_22:
                // The seat is worked out the same way as on PaoTaiPos_3. Seat 0 uses the negative
                // x offsets (-346 and -471) and any other seat uses their mirror.
                UIPlayer playerNuclear = GameMgr.Instance().UIPlayerList[GameMgr.Instance().Self.ChairId];

                int posNuclear = Utils.TryParseInt(playerNuclear.name.Substring(7));
                Vector3 posNuclear1 = new Vector3(posNuclear == 0 ? -346 : 346, -115, 0);
                Vector3 posNuclear2 = new Vector3(posNuclear == 0 ? -471 : 471, -316, 0);
                // m_needFish stays false, so the fish shown at posNuclear1 is not moved back to
                // FishPos by the final block.
                m_needFish = false;

                Utils.SetActive(m_tfFish, true);
                m_tfFish.localPosition = posNuclear1;
                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", posNuclear2);
                m_material.SetVector("_RectangleSize", new Vector2(90, 50));
                // Moving the HolePos anchor makes the highlight sprite, which is placed at
                // _Hole.localPosition at the end, follow the computed hole.
                _Hole.localPosition = posNuclear2;

                m_spGuideLight.width = 199;
                m_spGuideLight.height = 124;

                break;

            case GuidePage.NuclearWar_23:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(150, 60));
                GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 8;

                m_spGuideLight.width = 325;
                m_spGuideLight.height = 147;

                break;

            case GuidePage.NuclearWar_24:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(390, 210));

                m_spGuideLight.width = 805;
                m_spGuideLight.height = 444;
                break;

            case GuidePage.NuclearWar_25:
                m_needFish = true;
                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(1, 1));

                m_spGuideLight.height = 0;
                m_spGuideLight.width = 0;
                break;

            case GuidePage.FriendRecu_26:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(500, 185));
                GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 8;

                m_spGuideLight.width = 1017;
                m_spGuideLight.height = 395;

                break;

            case GuidePage.FriendRecu_27:
                m_needFish = true;

                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(135, 50));

                m_spGuideLight.width = 294;
                m_spGuideLight.height = 123;
                break;

            case GuidePage.FriendRecu_28:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;
                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(135, 50));
                m_spGuideLight.width = 294;
                m_spGuideLight.height = 123;
                break;

            case GuidePage.FishBomb_29:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                // Converts the bottom-left pixel position to centre-origin local coordinates. For
                // example, on a 1280x720 screen, holePos (640, 360) becomes (0, 0). The finger,
                // the click target and the circle are all placed there.
                Vector3 fishBombHolePos = new Vector3(holePos.x - Define.SCREEN_WIDTH / 2f, holePos.y - Define.SCREEN_HEIGHT / 2f, 0);
                m_tfFiger.localPosition = fishBombHolePos;
                m_tfLockBtn.localPosition = fishBombHolePos;
                m_isCircleHole = true;
                m_materialCirCle.SetVector("_Center", fishBombHolePos);
                m_materialCirCle.SetInt("_Radius", 90);
                // Drawn 4 above the HALLBUTTONS panel so that the hole sits over that UI.
                GetComponent<UIPanel>().depth = MonoSingleton<UIMgr>.Instance().GetUIPannelDepth(EN_UI_TYPE.HALLBUTTONS) + 4;
                break;

            case GuidePage.FishAngry_30:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                Vector3 fishAngryHolePos = new Vector3(holePos.x - Define.SCREEN_WIDTH / 2f, holePos.y - Define.SCREEN_HEIGHT / 2f, 0);
                m_tfFiger.localPosition = fishAngryHolePos;
                m_tfLockBtn.localPosition = fishAngryHolePos;
                m_isCircleHole = true;
                m_materialCirCle.SetVector("_Center", fishAngryHolePos);
                m_materialCirCle.SetInt("_Radius", 200);
                GetComponent<UIPanel>().depth = MonoSingleton<UIMgr>.Instance().GetUIPannelDepth(EN_UI_TYPE.HALLBUTTONS) + 4;
                break;

            case GuidePage.FishJuqing_31:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                Vector3 bossCardHolePos = new Vector3(holePos.x - Define.SCREEN_WIDTH / 2f, holePos.y - Define.SCREEN_HEIGHT / 2f, 0);
                m_tfFiger.localPosition = bossCardHolePos;
                m_tfLockBtn.localPosition = bossCardHolePos;
                m_isCircleHole = true;
                m_materialCirCle.SetVector("_Center", bossCardHolePos);
                m_materialCirCle.SetInt("_Radius", 300);
                GetComponent<UIPanel>().depth = MonoSingleton<UIMgr>.Instance().GetUIPannelDepth(EN_UI_TYPE.HALLBUTTONS) + 4;
                break;

            case GuidePage.Paoma_32:
                m_needFish = true;
                Utils.SetActive(m_tfFiger, true);
                m_tfFiger.position = _Figer.position;
                m_material.SetFloat("_MaskMode", 1);
                m_material.SetVector("_Center", _Hole.localPosition);
                m_material.SetVector("_RectangleSize", new Vector2(350, 40));

                // In the hall, the overlay goes just above the regular room list when that list is
                // showing, and otherwise 4 above the main view. In fishing it goes above the hall
                // buttons only when they are shown; in any other case the depth is left unchanged.
                if (GameMgr.Instance().CurScene == EN_SCENE_TYPE.HALL)
                {
                    if (MonoSingleton<UIMgr>.Instance().IsShow(MonoSingleton<UIMgr>.Instance().GetHpUI("REGULARROOMLIST")))
                    {
                        GetComponent<UIPanel>().depth = MonoSingleton<UIMgr>.Instance().GetUIPannelDepth(MonoSingleton<UIMgr>.Instance().GetHpUI("REGULARROOMLIST")) + 1;
                    }
                    else
                    {
                        GetComponent<UIPanel>().depth = MonoSingleton<UIMgr>.Instance().GetUIPannelDepth(MonoSingleton<UIMgr>.Instance().GetHpUI("MAINVIEWV1")) + 4;
                    }
                }
                else if (GameMgr.Instance().CurScene == EN_SCENE_TYPE.FISHING && MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.HALLBUTTONS))
                {
                    GetComponent<UIPanel>().depth = MonoSingleton<UIMgr>.Instance().GetUIPannelDepth(EN_UI_TYPE.HALLBUTTONS) + 1;
                }

                m_spGuideLight.height = 104;
                m_spGuideLight.width = 725;
                break;
        }
        // Rectangle pages also show the highlight sprite. Circle pages leave it hidden, as
        // InitViewLater's first step set it.
        if (m_isCircleHole)
        {
            m_txBg.material = m_materialCirCle;
        }
        else
        {
            m_txBg.material = m_material;

            Utils.SetActive(m_spGuideLight, true);
            m_spGuideLight.transform.localPosition = _Hole.localPosition;
        }

        // TweenScale replays the fish's pop-in. The bob tween starts from the current local
        // position and ends 2 units left and 6 up, so a call made while the tween is mid-way uses
        // that mid-way point as its new base.
        if (m_needFish)
        {
            Utils.SetActive(m_tfFish, true);
            m_tfFish.position = _Fish.position;
            m_tfFish.GetComponent<TweenScale>().Replay();
            m_tfFishYu.from = m_tfFishYu.transform.localPosition;
            m_tfFishYu.to = m_tfFishYu.transform.localPosition + new Vector3(-2, 6, 0);
            m_tfFishYu.enabled = true;
            m_tfFishYu.Replay();
        }
    }


    /// <summary>
    /// Called by Invoke from the PaoTaiPos_3 case. InitView then rebuilds from whatever page
    /// GuideMgr reports after the CheckQuery and AddQuery calls.
    /// </summary>
    private void FireGuide()
    {
        m_guideMgr.CheckQuery();
        m_guideMgr.AddQuery(GuidePage.FireGuide_4);
        InitView();
    }

    private void CheckQuery()
    {
        m_guideMgr.CheckQuery();
    }

    /// <summary>
    /// Each case either writes the next page to GuideMgr and calls InitView, or hides this object
    /// and hands control back through GuideMgr.CheckQuery or a notification.
    /// </summary>
    void OnLockLoc(object obj)
    {
        switch (m_curPage)
        {
            //话费
            case GuidePage.HuaFei_0:
                // The overlay is hidden and the next page stored, but InitView is not called here,
                // so HuaFei_1 appears only once something else builds the view again.
                Utils.SetActive(transform, false);
                m_guideMgr.m_curGuidePage = GuidePage.HuaFei_1;
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECHARGEVIEW).GetComponent<UIRechargeView>().OpenRechagre(6);
                break;

            case GuidePage.HuaFei_1:
                m_guideMgr.m_curGuidePage = GuidePage.HuaFei_2;
                InitView();
                break;

            case GuidePage.HuaFei_2:
                // Closes the recharge view that HuaFei_0 opened before moving on to the seat page.
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Close_RechargeView);
                m_guideMgr.m_curGuidePage = GuidePage.PaoTaiPos_3;
                InitView();

                break;

            case GuidePage.FireGuide_4:
                Utils.SetActive(transform, false);
                m_guideMgr.CheckQuery();
                break;
                
            case GuidePage.BaoJi_5:
                Utils.SetActive(transform, false);
                // The sit-down request runs as the callback after leaving the room, so it follows
                // the quit. The seat request uses RoomMgr's quick-start room.
                MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(delegate
                {
                    MonoSingleton<NetMgr>.Instance().RequestSitdown(Singleton<RoomMgr>.Instance().GetQuickStartRoom());
                });
                m_guideMgr.CheckQuery();
                break;

            case GuidePage.FishPropGuide_7:
                Utils.Notify(UIGameMsgType.UINotify_Open_BombSelect, 1);
                m_guideMgr.m_curGuidePage = GuidePage.FishPropGuide_8;
                InitView();
                break;

            case GuidePage.FishPropGuide_8:
                Utils.SetActive(transform, false);
                Utils.Notify(UIGameMsgType.UINotify_Open_BombSelect, 2);
                m_guideMgr.CheckQuery();
                break;

            case GuidePage.FishCard_9:
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UILOTTERY);
                m_guideMgr.m_curGuidePage = GuidePage.FishCard_10;
                InitView();
                break;

            // Hides the overlay and sends notification 4 without calling CheckQuery, unlike
            // FishPropGuide_8 and FriendRecu_28.
            case GuidePage.FishCard_10:
                Utils.SetActive(transform, false);
                Utils.Notify(UIGameMsgType.UINotify_Open_BombSelect, 4);
                break;

            case GuidePage.NuclearRace_11:
                m_guideMgr.m_curGuidePage = GuidePage.NuclearRace_12;
                InitView();
                break;

            case GuidePage.NuclearRace_12:
                m_guideMgr.m_curGuidePage = GuidePage.NuclearRace_13;
                InitView();
                break;

            case GuidePage.NuclearRace_13:
                Utils.SetActive(transform, false);
                // Same pattern as BaoJi_5: leave the room, then in the callback ask to sit down
                // with the fixed value 1060.
                MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(delegate
                {
                    MonoSingleton<NetMgr>.Instance().RequestSitdown(1060);
                });
                Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearRaceEntry);
                m_guideMgr.CheckQuery();
                break;

            case GuidePage.Guild_14:
                m_guideMgr.m_curGuidePage = GuidePage.Guild_15;
                InitView();
                break;

            case GuidePage.Guild_15:
                m_guideMgr.m_curGuidePage = GuidePage.Guild_16;
                InitView();
                break;

            case GuidePage.Guild_16:
                Utils.SetActive(transform, false);
                m_guideMgr.CheckQuery();

                break;

            case GuidePage.Dragon_17:
                m_guideMgr.m_curGuidePage = GuidePage.Dragon_18;
                InitView();
                break;

            case GuidePage.Dragon_18:
                m_guideMgr.m_curGuidePage = GuidePage.Dragon_19;
                InitView();
                break;

            case GuidePage.Dragon_19:
                m_guideMgr.m_curGuidePage = GuidePage.Dragon_20;
                // The notification goes out before InitView, so whatever it opens exists when
                // Dragon_20 is built.
                Utils.Notify(UIGameMsgType.UINotify_Switch_DragonNestList, true);
                InitView();
                break;

            case GuidePage.Dragon_20:
                m_guideMgr.m_curGuidePage = GuidePage.Dragon_21;
                InitView();
                break;

            case GuidePage.Dragon_21:
                Utils.SetActive(transform, false);
                m_guideMgr.CheckQuery();

                break;

            case GuidePage.NuclearWar_22:
                m_guideMgr.m_curGuidePage = GuidePage.NuclearWar_23;
                InitView();
                break;

            case GuidePage.NuclearWar_23:
                // Opens the panel that NuclearWar_24's hole frames before that page is built.
                Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
                m_guideMgr.m_curGuidePage = GuidePage.NuclearWar_24;
                InitView();
                break;

            case GuidePage.NuclearWar_24:
                m_guideMgr.m_curGuidePage = GuidePage.NuclearWar_25;
                InitView();
                break;

            case GuidePage.NuclearWar_25:

                Utils.SetActive(transform, false);
                m_guideMgr.CheckQuery();

                break;

            case GuidePage.FriendRecu_26:
                m_guideMgr.m_curGuidePage = GuidePage.FriendRecu_27;
                InitView();
                break;

            case GuidePage.FriendRecu_27:
                m_guideMgr.m_curGuidePage = GuidePage.FriendRecu_28;
                InitView();
                break;
            case GuidePage.FriendRecu_28:
                Utils.SetActive(transform, false);               
                Utils.Notify(UIGameMsgType.UINotify_Open_BombSelect, 5);
                m_guideMgr.CheckQuery();
                break;

            // These three pages share one exit: hide the overlay, send notification 6, then let
            // GuideMgr continue.
            case GuidePage.FishBomb_29:
            case GuidePage.FishAngry_30:
            case GuidePage.FishJuqing_31:
                Utils.SetActive(transform, false);
                Utils.Notify(UIGameMsgType.UINotify_Open_BombSelect, 6);
                m_guideMgr.CheckQuery();
                break;

            case GuidePage.Paoma_32:
                Utils.SetActive(transform, false);
                Utils.Notify(UIGameMsgType.UINotify_Switch_BroadRecord, true);
                m_guideMgr.CheckQuery();
                break;

        }
    }

    void OnUnLockLoc(object obj)
    {

    }
}
