/*
 * Drives a reward popup. Awake caches its child widgets, particle systems and loop lights by fixed
 * child names. StartPop chooses sprites by PopJiangLiEnum, shows at most one particle system,
 * resets the loop lights, replays the tweeners and starts NumEffect. NumEffect counts the label up
 * to the given number digit by digit and shows a bonus from EffectMngr, then waits, shrinks the
 * popup and hides the particles. The FenXiang child acts as a button that hides itself and calls
 * ResourceMgr.GetScreen.
 */
using UnityEngine;
using System.Collections;
using FrameWork;
using System.Collections.Generic;

public class PopJiangLi : MonoBehaviour {

    private Transform m_labelObj;
    private UILabel m_label;
    private UILabel m_ScoreAdd;

    private Transform m_bgLight;
    private TweenScale m_starScale;
    private UISprite m_up1;
    private UISprite m_up2;
    private UISprite m_down;
    private UISprite m_name;
    private ParticleSystem m_particle;
    private ParticleSystem m_particle_YiYeBaoFu;
    private ParticleSystem m_particle_Nuclear;

    private Transform m_loopLight;
    /// <summary>
    /// Holds the children of LoopLight, collected once in Awake and reset to half scale on each
    /// StartPop.
    /// </summary>
    private List<Transform> m_loopLightList = new List<Transform>();

    private Transform m_fenXiang;
    private Transform mCoinAddTf;

    private void Awake()
    {
        // Every child path is fixed; if one is missing, Find returns null and the GetComponent
        // call after it throws.
        m_bgLight = transform.Find("BgLight");
        m_labelObj = transform.Find("Label");
        m_label = m_labelObj.GetComponent< UILabel>();
        m_ScoreAdd = transform.Find("CoinAdd/addNum").GetComponent<UILabel>();
        mCoinAddTf = transform.Find("CoinAdd").transform;
        m_up1 = transform.Find("Up1").GetComponent<UISprite>();
        m_up2 = transform.Find("Up2").GetComponent< UISprite>();
        m_down = transform.Find("Down2").GetComponent< UISprite>();
        m_name = transform.Find("Name").GetComponent<UISprite>();
        m_fenXiang = transform.Find("FenXiang");
        // Clicking the FenXiang child calls FenXiang.
        UIEventListener.Get(m_fenXiang.gameObject).onClick = FenXiang;
        m_loopLight = transform.Find("LoopLight");
        m_loopLightList.Clear();
        for (int i = 0; i < m_loopLight.childCount; ++i)
            m_loopLightList.Add(m_loopLight.GetChild(i));

        m_particle = transform.Find("Particle").GetComponent<ParticleSystem>();
        m_particle_YiYeBaoFu = transform.Find("Particle_Yiyebaofu").GetComponent<ParticleSystem>();
        m_particle_Nuclear = transform.Find("Particle_Nuclear").GetComponent<ParticleSystem>();
    }

	/// <summary>
	/// Any PopJiangLiEnum value outside the four cases keeps the sprites from the previous pop. Num
	/// counts up over about one second, then the popup stays for showTime seconds before it
	/// shrinks.
	/// </summary>
	public void StartPop(PopJiangLiEnum type, int Num = 1000, float showTime = 1)
	{
        switch (type)
	    {
            case PopJiangLiEnum.FaDaLe:
                m_name.spriteName = "ZhuanQian_Zi_B";
                m_up1.spriteName = "ZhuanQian_BG_A2";
                m_up2.spriteName = "ZhuanQian_BG_A2";
                m_down.spriteName = "ZhuanQian_BG_B3";

                break;

            case PopJiangLiEnum.ZhuanQianLe:
                m_name.spriteName = "ZhuanQian_Zi_A";
                m_up1.spriteName = "ZhuanQian_BG_A2";
                m_up2.spriteName = "ZhuanQian_BG_A2";
                m_down.spriteName = "ZhuanQian_BG_B3";

                break;

            case PopJiangLiEnum.ZhuanFanLe:
                m_name.spriteName = "ZhuanQian_Zi_C";
                m_up1.spriteName = "ZhuanQian_BG_C2";
                m_up2.spriteName = "ZhuanQian_BG_C2";
                m_down.spriteName = "ZhuanQian_BG_C3";

                break;

            case PopJiangLiEnum.YiYeBaoFu:
                m_name.spriteName = "ZhuanQian_Zi_D";
                m_up1.spriteName = "ZhuanQian_BG_D2";
                m_up2.spriteName = "ZhuanQian_BG_D2";
                m_down.spriteName = "ZhuanQian_BG_D1";

                break;
	    }

		// 设置粒子效果是否显示
        PlayParticle(type == PopJiangLiEnum.YiYeBaoFu);
		// 调整名字
        Utils.ResizeSprit(m_name, 290, 290);
		// 初始化光圈
        InitLoopLight();
        // Restarts every UITweener that Utils.GetAllComponents finds under this object, so each
        // pop animates from its start.
        Utils.GetAllComponents<UITweener>(transform).ForEach(t => t.Replay());

        StartCoroutine(NumEffect(Num, showTime));
	}

    /// <summary>
    /// Hides all three systems, then shows and restarts at most one. YiYeBaoFu pops use the Nuclear
    /// system when RoomId is 1070 and the YiYeBaoFu system otherwise. Other pops use the plain
    /// system, except in room 1070, where none is shown.
    /// </summary>
    void PlayParticle(bool isAbundant)
    {
        m_particle.gameObject.SetActive(false);
        m_particle_YiYeBaoFu.gameObject.SetActive(false);
        m_particle_Nuclear.gameObject.SetActive(false);

        if (isAbundant)
        {
            if (Singleton<GameMgr>.Instance().RoomId == 1070)
            {
                m_particle_Nuclear.gameObject.SetActive(true);
                // Calling Stop before Play restarts the system from its start if it was still
                // running.
                m_particle_Nuclear.Stop();
                m_particle_Nuclear.Play();
            }
            else
            {
                m_particle_YiYeBaoFu.gameObject.SetActive(true);
                m_particle_YiYeBaoFu.Stop();
                m_particle_YiYeBaoFu.Play();
            }
        }
        else
        {
            if (Singleton<GameMgr>.Instance().RoomId != 1070)
            {
                m_particle.gameObject.SetActive(true);
                m_particle.Stop();
                m_particle.Play();
            }
        }
    }

    /// <summary>
    /// Example: n = 3572 gives code {2,7,5,3}. Each step raises every digit still below its target
    /// by one, so the label reads 1111, 2222, 3332, 3442, 3552, 3562, 3572 and then stays. No digit
    /// exceeds 9, so the ten steps always end on n, about one second at 0.1 s each.
    /// </summary>
    IEnumerator NumEffect(int n, float showTime = 1)
    {
        int len = n.ToString().Length;
        int[] code = new int[len];          //code用来记录显示的每个器的值 个位为code[0]
        int[] codeTemp = new int[len];      //codetemp记录从0~code暂时的值  个位为codeTemp[0]
        int temp = n;

        //对位数进行循环 记录每一位的值
        for (int k = 0; k < len; k++)
        {
            // For k = 0 the divisor 10^0 is 1, so the modulo alone gives the digit.
            if (k == 0)
            {
                //对测试数n求10^(k+1)10的余数，再/10^k就是当前的值
                code[k] = temp % Mathf.FloorToInt(Mathf.Pow(10, 1));
            }
            else
            {
                //对测试数n求10^(k+1)10的余数，再/10^k就是当前的值
                int tempProto = temp % Mathf.FloorToInt(Mathf.Pow(10, k + 1));
                code[k] = tempProto / Mathf.FloorToInt(Mathf.Pow(10, k));
            }
            codeTemp[k] = 0;
        }
        //进行一个个位数显示渐进的循环
        for (int j = 0; j < 10; j++)
        {
            //如果当前位值不等于最终值    分数从0一个一个增加
            //直到每个位数的值都等于设定值
            for (int i = 0; i < len; i++)
            {
                if (codeTemp[i] < code[i])
                {
                    codeTemp[i]++;
                }
            }
            int sum = 0;
            //把codeTemp中的值相加赋值给m_label
            for (int i = 0; i < codeTemp.Length; i++)
            {
                sum += (codeTemp[i] * Mathf.FloorToInt(Mathf.Pow(10, i)));
            }
            m_label.text = sum.ToString();
            // The CoinAdd group shows only while the count times EffectMngr's
            // LastFullScreenBombRate is positive, and its label shows that product, e.g. 3572 × 2
            // = 7144.
            Utils.SetActive(mCoinAddTf, sum*EffectMngr.Instance().LastFullScreenBombRate > 0);
            m_ScoreAdd.text = (sum*EffectMngr.Instance().LastFullScreenBombRate).ToString();
            yield return new WaitForSeconds(0.1f);
        }
        // Cleared as soon as counting ends, before the showTime wait.
        EffectMngr.Instance().LastFullScreenBombCount = 0;
        yield return new WaitForSeconds(showTime);
        TweenScale scaleTween = transform.GetComponent<TweenScale>();
        // Plays the root TweenScale backwards, then stops and hides all three particle systems.
        scaleTween.PlayReverse();

        m_particle.Stop();
        Utils.SetActive(m_particle, false);

        m_particle_YiYeBaoFu.Stop();
        Utils.SetActive(m_particle_YiYeBaoFu, false);

        m_particle_Nuclear.Stop();
        Utils.SetActive(m_particle_Nuclear, false);
    }

    void InitLoopLight()
    {
        // Half scale is the starting size each loop light returns to before the tweeners replay.
        for (int i = 0, imax = m_loopLightList.Count; i < imax; ++i)
            m_loopLightList[i].localScale = 0.5f * Vector3.one;
    }



    private void OnDisable()
    {
        this.StopCoroutine(NumEffect(3));
		m_particle.Stop() ;
        m_particle_YiYeBaoFu.Stop() ;
    }


    private void OnEnable()
    {
        // The share button is hidden each time the popup is enabled.
        m_fenXiang.gameObject.SetActive(false)   ;
    }


    public void FenXiang(object obj)
    {
        // Hides the button before GetScreen runs, so it cannot be clicked again until something
        // shows it.
        m_fenXiang.gameObject.SetActive(false)   ;
        Debuger.Log("开始分享！！！！！！！！！！！")     ;
        ResourceMgr.Instance().GetScreen()   ;
    }
}
