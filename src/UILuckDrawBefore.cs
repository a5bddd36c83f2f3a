/// <summary>
/// Pop view that restarts its scale tween, then three seconds after initView hides itself and opens
/// the stake-increase draw view.
/// </summary>
public class UILuckDrawBefore : UIPopView
{
    public TweenScale m_tweenScale;

    public void initView()
    {
        m_tweenScale.ResetToBeginning();
        m_tweenScale.PlayForward();
        Invoke("onEnd", 3.0f);
    }
    private void onEnd()
    {
        gameObject.SetActive(false);
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLINCREASEDRAW).GetComponent<UIPearlIncreaseDraw>().InitView();
    }
}
