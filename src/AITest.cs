/*
 * Broadcasts a gold fish-king arrival notice each time the component is enabled.
 */
using FrameWork;
using UnityEngine;

public class AITest : MonoBehaviour
{

    void Start()
    {

    }

    void OnEnable()
    {
        Utils.Notify(UIGameMsgType.UINotify_Fish_Coming, FishType.FishKing_Gold);
        
    }
}
