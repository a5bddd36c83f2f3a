/*
 * Refreshes the linked drawer button's UI whenever this panel is enabled or disabled.
 */
using UnityEngine;

public class UIMainViewLeft : MonoBehaviour
{
    [SerializeField]
    UIDrawerButton btnControl;

    private void OnEnable()
    {
        btnControl.RefreshUI();
    }

    private void OnDisable()
    {
        btnControl.RefreshUI();
    }
}
