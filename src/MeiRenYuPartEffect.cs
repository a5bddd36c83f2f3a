/*
 * Boss-part effect component whose Awake and BossPartEffect overrides have empty bodies.
 */
using UnityEngine;

public class MeiRenYuPartEffect : BossPartEffectObj {

    void Awake() {
    }
    #region 播放特效

    /// <summary>
    /// 播放特效
    /// </summary>
    public override void BossPartEffect() {
    }
    #endregion
}
