using UnityEngine;

/// <summary>
/// Boss：黑暗贝吉塔的死亡特效 (挂在Boss上, 由 BullDemonKingAnimator 取得)
/// </summary>
public class BullDemonDeath : MonoBehaviour {
}
