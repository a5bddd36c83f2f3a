/*
 * Repositions the UIGrid on this object whenever the grid refresh message arrives with a payload
 * of 1, and ignores the message while the object is inactive.
 */
using FrameWork;
using UnityEngine;

public class MainViewButtonCtrl : MonoBehaviour {
    UIGrid m_grid;
	// Use this for initialization
	void Awake () {
        m_grid = transform.GetComponent<UIGrid>();
        Utils.Register(UIGameMsgType.UINotify_Refresh_Grid, this, RefreshGrid);

    }

    void RefreshGrid(object obj) {
        if (!gameObject.activeInHierarchy) {
            return;
        }
        if (obj == null) {
            return;
        }
        if ((int)obj == 1) {
            m_grid.Reposition();
        }
    }
}
