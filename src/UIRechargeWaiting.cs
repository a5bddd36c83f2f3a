/*
 * Waiting view whose Awake only runs the UIWaiting base setup.
 */
using UnityEngine;

public class UIRechargeWaiting : UIWaiting {
	void Awake(){
		base.Awake();
	}
}
