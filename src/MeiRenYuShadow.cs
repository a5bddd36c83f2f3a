/*
 * Plays a three-figure shadow animation and, on request, spawns a heart effect on one figure.
 * PlayMRYShadowEffect restarts the Animator, shows the MRY_0 to MRY_2 children and fires the
 * "play" trigger. MRY_AiXin takes an index from 0 to 2 and spawns a MEIRENYU_AIXIN boss effect for
 * that child, one unit above it, which returns to BossEffectPools after 0.6 s.
 */
using UnityEngine;

public class MeiRenYuShadow : MonoBehaviour {
    private Transform MRY_0;
    private Transform MRY_1;
    private Transform MRY_2;
    private Vector3 m_position;
    private Transform m_MRYShadow;

    public Animator m_animator;

    private void Awake()
    {
        MRY_0 = transform.Find("MRY_0");
        MRY_1 = transform.Find("MRY_1");
        MRY_2 = transform.Find("MRY_2");
        m_animator = gameObject.GetComponent<Animator>();
    }
    public void PlayMRYShadowEffect()
    {
        m_animator = gameObject.GetComponent<Animator>();
        m_animator.Play(0);
        Utils.SetActive<Transform>(MRY_0, true);
        Utils.SetActive<Transform>(MRY_1, true);
        Utils.SetActive<Transform>(MRY_2, true);
        m_animator.SetTrigger("play");
    }
    public void MRY_AiXin(int t)
    {
        Debuger.Log(t + "21314124");
        //  和 MeiRenYuShadowEffect 共同影响此功能
        switch (t)  
        {
            case 0:
                m_position = MRY_0.position;
                m_MRYShadow = MRY_0;
                break;
            case 1:
                m_position = MRY_1.position;
                m_MRYShadow = MRY_1;
                break;
            case 2:
                m_position = MRY_2.position;
                m_MRYShadow = MRY_2;
                break;
        }
        
        Transform ts = EffectMngr.Instance().CreateBossEffect(EN_PREFAB_TYPE.MEIRENYU_AIXIN, m_position, m_MRYShadow);
        ts.localEulerAngles = m_MRYShadow.localEulerAngles;
        ts.position = m_MRYShadow.position;
        // This localPosition assignment overrides the world position set on the line before.
        ts.localPosition = new Vector3(0, 1, 0);
        ts.GetComponent<ParticleLayer>().OnSpawn("BossEffectPools", 0.6f);
    }


}
