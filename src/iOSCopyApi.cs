/*
 * Copies text to the iOS clipboard through a native function linked into the player; on any other
 * platform the call does nothing.
 */
using System.Runtime.InteropServices;
using UnityEngine;


public class iOSCopyApi : MonoBehaviour
{
    #region Open Api IOS

    [DllImport("__Internal")]
    private static extern void _copyTextToClipboard(string text);
#endregion

    public static void CopyToClipboard( string text )
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _copyTextToClipboard(text);
        }
    }
}
