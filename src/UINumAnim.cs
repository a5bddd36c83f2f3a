/*
 * Counts a label down from a starting value to zero. Init shows the value, loops a score sound and
 * repeats NumAnim every 0.02 s above six digits, else 0.03 s. Each tick subtracts a digit-based
 * step; at zero, Stop cancels the repeat, plays the end sound, shows 0 and runs the end callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 数值动态增大特效
/// </summary>
public class UINumAnim : MonoBehaviour {

    UILabel label;

    ulong num;

    Action action;

    public void Init(UILabel uilabel, ulong maxnum,Action end)
    {
        label = uilabel;
        num = maxnum;
        label.text = num.ToString();
        this.action = end;
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_GETSCORE, true);
        if (maxnum.ToString().Length > 6)
        {
            this.InvokeRepeating("NumAnim", 0.02f, 0.02f);
        }else
        {
            this.InvokeRepeating("NumAnim", 0.03f, 0.03f);
        }

    }

    public void Stop()
    {
        CancelInvoke("NumAnim");
        MusicMngr.Instance().StopSound(EN_MUSIC_TYPE.MUSIC_GETSCORE);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_GETSCOREEND, false);
        label.text = "0";
        if (action != null)
        {
            action.Invoke();
        }
    }

    void NumAnim()
    {
        // Base step is 10 to the power digits−1: for 523 it is 100, and the loop below adds 0 and
        // 10, giving 110, so 523 becomes 413.
        ulong temp = (ulong)Math.Pow(10, (num.ToString().Length - 1));

        // A leading 1 drops the step a power, so 150 becomes 140.
        if (num / temp == 1)
        {
            temp = Math.Max((temp / 10),1);
        }
        else if (temp == 1)
        {
            temp = (ulong)num;
        }
        else
        {
            for (int i = 0; i <= num.ToString().Length - 2; i++)
            {
                temp += (ulong)i * (ulong)Math.Pow(10, i);
            }
        }
        num = num > temp ? num - temp : 0;
        if (num <= 0)
        {
            label.text = "0";
            Stop();
            return;
        }
        label.text = num.ToString();
    }

}
