/*
 * Shows a popup whose label counts up to a target number in timed stages, then hides itself and
 * runs a callback. Init raises the panel above the current top depth, zeroes its scale and starts
 * AddAnimation. AddAnimation turns the stage settings into per-tick increments and updates the
 * label until all stage times and pauses have passed. It then shows the exact target and waits out
 * the rest of the requested length before calling Close. If the local player has auto-fire on, it
 * is switched off for the animation and back on at the end.
 */
using FrameWork;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPowerNum : MonoBehaviour
{
    [SerializeField]
    private Animator m_anitor;

    [SerializeField]
    UILabel m_labNum;

    public System.Action action;

    [SerializeField]
    Transform m_trShanShuo;

    [Space(10)]
    [Header("数字动画参数配置")]
    [Tooltip("每阶段占比，总和=1")]
    [SerializeField]
    float[] parts;

    [Tooltip("每阶段时间，并和parts参数决定每次变化数字间隔")]
    [SerializeField]
    float[] partsTime;

    [Tooltip("转阶段中间数字停止时间")]
    [SerializeField]
    float numPauseTime;

    [Tooltip("数字变化时间的增益")]
    [SerializeField]
    int speedPower=2;

    public void Init(int target, float length, System.Action _action)
    {
        // Stops any earlier count so a repeated Init restarts the animation instead of running two
        // counters on one label.
        StopAllCoroutines();

        GetComponent<UIPanel>().depth = UIPanelControllor.GetTopDepth() + 1;
        transform.localScale = Vector3.zero;

        StartCoroutine(AddAnimation(target, length, speedPower));
        action = _action;
    }

    string SetNum(int num)
    {
        return num.ToString();
    }

    IEnumerator PlaySound() {
        yield return new WaitForSeconds(0.1f);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_032_ACHIEVEMENTAWARD, false);
        yield return new WaitForSeconds(2);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_032_ACHIEVEMENTAWARD, false);
        yield return new WaitForSeconds(2);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_032_ACHIEVEMENTAWARD, false);
    }

        IEnumerator AddAnimation(int target, float length, int speed)
    {
        // Both stage arrays must be non-empty and of equal length; otherwise the coroutine ends
        // here without calling Close, so the callback never runs.
        if (parts.Length != partsTime.Length||parts.Length==0)
        {
            Debug.LogError("PowerNum动画参数错误");
            yield break;
        }

        bool isAutoFire = GetIsAutoFire();
        {
            if (isAutoFire)
            {
                Utils.Notify(UIGameMsgType.UINotify_AutoFire, false);
            }
            
        }
        

        // Tick interval in seconds: with speed 2 this is 2/30, about 0.067 s.
        float timeOffset = 1f / 30 * speed;

        //每个阶段最大
        float[] partsTarget = new float[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            float sum = 0;
            for (int j = 0; j <=i ; j++)
            {
                sum += parts[j];
            }
            partsTarget[i] = target * sum;
        }

        float[] partsOffset = new float[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
           // Amount added per tick in stage i: target 1000, share 0.5 and stage time 1 s give
           // 1000*0.5/1*0.067, about 33 per tick.
           partsOffset[i] = target * parts[i] / partsTime[i] * timeOffset;
        }

        float sumTime = 0;

        for (int i = 0; i < parts.Length; i++)
        {
            sumTime += partsTime[i];
        }
        // Total counting time includes one pause between each pair of stages, none after the last.
        sumTime += numPauseTime * (parts.Length -1);

        float sum1 = 0;
        int currentPeriod = 0;
        int lastPeriod = 0;

        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_AWARDANIMATION_RAISERPOWER, false);

        m_anitor.SetBool("isPlay", true);
        float currentTime = 0;
        float currentOffset = partsOffset[0];
        while (currentTime < sumTime)
        {
            float periodTime = 0;
            for (int i = 0; i < parts.Length; i++)
            {
                periodTime += partsTime[i];
                // Stage boundaries are shifted by the pauses already taken before stage i.
                if (currentTime < periodTime + i * numPauseTime)
                {
                    //计算现在处于哪个阶段
                    currentPeriod = i;

                    //分阶段更新AddOffset
                    if (currentPeriod != lastPeriod)
                    {
                        lastPeriod = currentPeriod;
                        // Advancing the clock by the pause keeps the stage checks in step with the
                        // real wait that follows.
                        currentTime += numPauseTime;
                        currentOffset = partsOffset[i];
                        yield return new WaitForSeconds(numPauseTime);
                    }
                    break;
                }
            }

            sum1 += currentOffset;
            m_labNum.text = SetNum((int)(sum1));
            currentTime += timeOffset;

            yield return new WaitForSeconds(timeOffset);
        }

        // Float increments may stop short of or past the target, so the label is set to the exact
        // value.
        sum1 = target;
        m_labNum.text = SetNum((int)(sum1));

        yield return new WaitForSeconds(length - sumTime);

        if (isAutoFire)
        {
            Utils.Notify(UIGameMsgType.UINotify_AutoFire, true);
        }
        Close();
    }

    void Close()
    {
        gameObject.SetActive(false);
        MonoSingleton<UIMgr>.Instance().ShowUI(EN_UI_TYPE.JINBIDUIJI_EFFECT_01, false);
        if (action != null)
        {
            action();
        }
    }

    bool GetIsAutoFire()
    {
        Dictionary<int, UIPlayer> players = Singleton<GameMgr>.Instance().UIPlayerList;
        // The dictionary indexer throws if the local player's chair id has no entry.
        UIPlayer player = players[Singleton<GameMgr>.Instance().Self.ChairId];
        bool isAutoFire = player.IsAuto;
        return isAutoFire;
    }
}
