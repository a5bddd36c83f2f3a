/*
 * Runs the death effect of one boss part. Awake resets the part's dissolve value to 0, makes the
 * sprite opaque, restarts the part particles and stops the death particles. BossPartEffect then
 * tweens the material's _percent from 0 to 1 over 0.2 seconds through iTween callbacks. When the
 * tween completes, the sprite is hidden after 0.2 seconds, the death particles play, and 0.3
 * seconds later gold coins spawn for the part's hunter.
 */
using UnityEngine;
using System.Collections;

public class BullDemonKingPartEffect : BossPartEffectObj
{
    #region 专有特效播放

    /// <summary>
    /// Accessing SpriteRenderer.material gives this part its own material instance, so changing
    /// _percent affects only this part.
    /// </summary>
    private Material mat;
    #region 预先加载Material材质
    void Awake() {
        //注意这里是获取效果图
        Transform part = gameObject.transform.Find("Part");
        SpriteRenderer mryPart = part.GetComponent<SpriteRenderer>();
        // A high sorting order keeps the part above the boss.
        mryPart.GetComponent<Renderer>().sortingOrder = 641;
        mat = mryPart.material;
        mat.SetFloat("_percent", 0);
        Transform bullPart = gameObject.transform.Find("bullPart");
        Transform deathParticle = gameObject.transform.Find("deathParticle");
        // Stopping then playing restarts the part particles from the beginning each time the
        // object wakes.
        bullPart.GetComponent<ParticleSystem>().Stop();
        bullPart.GetComponent<ParticleSystem>().Play();
        deathParticle.GetComponent<ParticleSystem>().Stop();

        Color mat_color = mryPart.color;
        mat_color.a = 1;
        mryPart.color = mat_color;
    }
    #endregion
    /// <summary>
    /// BB部件特效
    /// </summary>
    public override void BossPartEffect() {
        //先播放绿光溶解后，再播放死亡特效
        Transform part = gameObject.transform.Find("Part");
        mat = part.GetComponent<SpriteRenderer>().material;
        Transform bullPart = gameObject.transform.Find("bullPart");
        Transform deathParticle = gameObject.transform.Find("deathParticle");
        bullPart.GetComponent<ParticleSystem>().Stop();
       
        // iTween calls CallOnUpdate with each eased value between 0 and 1, then passes the
        // deathParticle transform to CallOnComplete.
        iTween.ValueTo(gameObject,
                        iTween.Hash("from", 0,
                                    "to", 1,
                                    "time", 0.2f,//过渡时间
                                    "easetype", iTween.EaseType.easeOutCubic,
                                    "onupdate", "CallOnUpdate",
                                    "onupdatetarget", gameObject,
                                    "oncomplete", "CallOnComplete",
                                    "oncompleteparams", deathParticle));
    }

    void CallOnUpdate(float value) {
        mat.SetFloat("_percent", value);
    }

    void CallOnComplete(Transform obj) {
        StartCoroutine(DeathParticleDelay(obj));
    }


    /// <summary>
    /// 死亡特效延迟
    /// </summary>
    IEnumerator DeathParticleDelay(Transform obj) {
        // Waits for the dissolve to settle, then hides the sprite through its alpha and starts the
        // death particles passed in from the tween.
        yield return new WaitForSeconds(0.2f);
        //播放死亡渐变特效
        Transform bullPartSprite = gameObject.transform.Find("Part");
        SpriteRenderer bossPart = bullPartSprite.GetComponent<SpriteRenderer>();
        Color matColor = bossPart.color;
        matColor.a = 0;
        bossPart.color = matColor;
        ParticleSystem objParticle = obj.GetComponent<ParticleSystem>();
        objParticle.Play();
        yield return new WaitForSeconds(0.3f);
        //播放金币特效
        NormalFish norfish = gameObject.GetComponent<NormalFish>();

        // Spawns 4 coins at the part's position, credited to the hunter recorded on its
        // NormalFish.
        EffectMngr.Instance().ShowGoldCoin(4, gameObject.transform.position, norfish.hunterID, -1);
    }
    #endregion
}
