/*
 * Short toast popup. InitView runs the pop's callback, sets localized text and replays the fade
 * and height tweens. When the height tween ends, OnFinished hides the view and plays the pop
 * sound.
 */
using UnityEngine;

public class UINormalPopView : MonoBehaviour {

    [SerializeField]
    UILabel label;
    [SerializeField]
    UISprite sprite;
    [SerializeField]
    TweenAlpha lbTween;
    [SerializeField]
    TweenHeight spTween;
    private void Awake()
    {
        spTween.AddOnFinished(OnFinished);
    }

    public void InitView(PopObj popObj)
    {
        if (popObj.CallBack != null)
        {
            // The callback runs before the text is set and receives this view's object.
            popObj.CallBack(this.gameObject);
        }

        // Without args, the localized text is used as is, so braces in it are never treated as
        // format placeholders.
        if (popObj.args == null || popObj.args.Length <= 0)
        {
            label.text = Localization.Get(popObj.TextKey);
        }
        else
        {
            label.text = string.Format(Localization.Get(popObj.TextKey), popObj.args);
        }
        lbTween.Replay();
        spTween.Replay();
    }

    public void OnFinished()
    {
        this.gameObject.SetActive(false);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_NORMAIL_POP, false);
    }
}
