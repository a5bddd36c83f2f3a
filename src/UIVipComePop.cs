/*
 * Destroys this popup's game object once OnFinished is called.
 */
using UnityEngine;
using FrameWork;

public class UIVipComePop : MonoBehaviour
{
	public void OnFinished ()
	{
		DestroyObject (gameObject);
	}
}
