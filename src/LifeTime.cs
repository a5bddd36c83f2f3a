/*
 * Shows a GameObject and, when lifeTime is positive, hides it again after that many seconds; the
 * default of -1 keeps it shown until Hide is called.
 */
using UnityEngine;
using System.Collections;

public class LifeTime : MonoBehaviour {

	public float lifeTime = -1;
    IEnumerator IHide() {
        yield return new WaitForSeconds(lifeTime);
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        if (lifeTime > 0)
        {
            StartCoroutine(IHide());
        }
        
    }
    public void Hide()
    {
        gameObject.SetActive(false);
        // Stops any pending hide timer so that a timer from an earlier Show cannot fire later.
        StopAllCoroutines();
    }
}
