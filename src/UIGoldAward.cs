using UnityEngine;
using System.Collections.Generic;

public class UIGoldAward : MonoBehaviour
{
    List<UILabel> m_lsNums = new List<UILabel>();
    List<UILabel> m_lsNumTweens = new List<UILabel>();
    Dictionary<int, char> m_difNum = new Dictionary<int, char>();
    [NguiBufField( 0 )]
    UIGrid m_grid;
    [NguiBufField( 1 )]
    UIGrid m_gridTween;
    char[] m_oldNumArry;

    long m_oldNum = -1;
    long m_target = -1;
    int m_maxLen = 9;

    public float m_tweenTime = 0.5f;
    public iTween.EaseType tweenType = iTween.EaseType.linear;
    public bool m_isFixed = false;
    public long m_Input = 654564;

    public long m_step = 2345;
    public float m_rate = 3;
    public float m_timeGapRate = 0.1f;
    public float m_fixedGap = 0.1f;


    bool isPlaying = false;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        GetChild();
    }

    private void GetChild()
    {
        int _count = m_grid.transform.childCount;
        for (int i = 0; i < _count; i++)
        {
            m_lsNums.Add(m_grid.transform.GetChild(i).GetComponent<UILabel>());
            m_lsNumTweens.Add(m_gridTween.transform.GetChild(i).GetComponent<UILabel>());
        }
        m_lsNums.Reverse();
    }


    void OnDisable()
    {
        Reset();
    }
    void InitNum(long num)
    {
        m_oldNum = num;
        m_target = num;
        m_oldNumArry = SplitNum(num);
        SetNumText( m_oldNumArry );
    }

    void SetNumText( char[] array )
    {
        SetText( array, m_lsNums );
    }

    void SetTweenNumText( Dictionary<int, char> dif )
    {
        for (int i = 0; i < m_lsNumTweens.Count; i++)
        {
            if (!dif.ContainsKey( i ))
            {
                Utils.SetActive( m_lsNumTweens[i],false );
            }
            else
            {
                Utils.SetActive( m_lsNumTweens[i], true );
                m_lsNumTweens[i].text = dif[i].ToString();
            }
        }
    }

    void SetText(char[] array,List<UILabel> ls)
    {
        for (int i = 0; i < ls.Count; i++)
        {
            if (i < array.Length)
            {
                ls[i].text = array[ array.Length - i - 1 ].ToString();
            }
            else
            {
                ls[i].text = "0";
            }
        }
    }

    char[] SplitNum( long num )
    {
        char[] nums = num.ToString().ToCharArray();
        return nums;
    }

    /// <summary>
    /// 外部调用接口
    /// </summary>
    /// <param name="num"></param>
    public void SetNum( long num )
    {
        if (m_oldNum < 0)
        {
            InitNum( num );
            return;
        }
        m_target = num;
        CompareNum();
    }


    void DoTween()
    {
        int _index = 0;
        foreach (var key in m_difNum.Keys)
        {
            Vector3 _oldPos = m_lsNums[ m_maxLen - key - 1].transform.localPosition;
            float _height = m_lsNums[m_maxLen - key - 1 ].height;
            float _y = (_oldPos.y + _height);
            iTween.MoveTo( m_lsNums[m_maxLen - key - 1].gameObject,
                iTween.Hash( "y", _y,"islocal",true,
                            "time", m_tweenTime,
                            "delay", m_isFixed ? m_fixedGap : _index * m_tweenTime * m_timeGapRate,
                            "easetype", tweenType, 
                            "oncompletetarget", this.gameObject,
                            "oncomplete", "OnOldTweenEnd",
                            "oncompleteparams", m_maxLen - key - 1) );

            _y -= _height;

            iTween.MoveTo( m_lsNumTweens[key].gameObject,
                iTween.Hash( "y", _y,"islocal",true,
                           "time", m_tweenTime, 
                            "delay", m_isFixed ? m_fixedGap : _index * m_tweenTime * m_timeGapRate,
                            "easetype", tweenType,
                            "oncompletetarget", this.gameObject,
                            "oncomplete", "OnnNewTweenEnd", 
                            "oncompleteparams", key) );
            _index++;
        }
        isPlaying = true;
    }

    void OnOldTweenEnd( int index )
    {
        Vector3 _pos = m_lsNums[index].transform.localPosition;
        Vector3 _newPos = new Vector3( _pos.x, _pos.y - m_lsNums[index].height );
        m_lsNums[index].text = m_lsNumTweens[m_maxLen - index - 1].text;
        m_lsNums[index].transform.localPosition =  _newPos ;
    }

    void OnnNewTweenEnd( int index )
    {
        Vector3 _pos = m_lsNumTweens[index].transform.localPosition;
        Vector3 _newPos = new Vector3( _pos.x, _pos.y - m_lsNumTweens[index].height );
        m_lsNumTweens[index].transform.localPosition = _newPos;
        Utils.SetActive( m_lsNumTweens[index],false );
        if (m_difNum.ContainsKey( index ))
        {
            m_difNum.Remove( index );
        }
        if (m_difNum.Count == 0)
        {
            isPlaying = false;
            return;
        }
    }

    void CompareNum()
    {
        m_difNum.Clear();
        if (m_target == m_oldNum)
        {
            return;
        }
        char[] t_num = SplitNum( m_target );

        if (t_num.Length > m_oldNumArry.Length)
        {
            for (int i = 0; i < t_num.Length; i++)
            {
                m_difNum.Add( m_maxLen - i - 1, t_num[t_num.Length - i - 1] );
            }
        }
        else
        {
            for (int i = 0; i < m_maxLen; i++)
            {
                if (i < t_num.Length &&
                    i < m_oldNumArry.Length &&
                    m_oldNumArry[m_oldNumArry.Length - i - 1] != t_num[t_num.Length - i - 1])
                {
                    m_difNum.Add( m_maxLen - i - 1, t_num[t_num.Length - i - 1] );
                }
                else if (i >= t_num.Length && i < m_oldNumArry.Length)
                {
                    m_difNum.Add( m_maxLen - i - 1, '0' );
                }
            }
        }    
        if (m_difNum.Count > 0)
        {
            SetTweenNumText( m_difNum );
            DoTween();
            m_oldNum = m_target;
            m_oldNumArry = t_num;
            
        }
    }
    void Reset()
    {
        m_oldNum = -1;
        m_target = -1;
        for (int i = 0; i < m_lsNums.Count; i++)
        {
            m_lsNums[i].text = "0";
            m_lsNumTweens[i].text = "0";
        }
    }

    //编辑器里的滚动测试
#if UNITY_EDITOR
    float time;
    private void Update()
    {
        time += Time.deltaTime;
        if (time >= m_rate)
        {
            time = 0;
            m_Input += m_step;
            SetNum( m_Input );
        }
    }
#endif

}
