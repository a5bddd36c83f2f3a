/*
 * Plays the fish poker animation. InitData deals three cards that match FishPokerData.TypeId,
 * shows them face down at the given position and starts StartPlay, which flips the cards, shows
 * the rate, pops the money result and flies the awards to the player. Cards are drawn from
 * m_listNumber (numbers 0 to 12) and m_listColor (colors 0 to 3), which ResetList refills and each
 * generator consumes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using FrameWork;
using SimpleJson;
using Random = System.Random;

public class UIFishPokerAction : MonoBehaviour
{
    /// <summary>
    /// Indexed in step with the three-entry card arrays, so it must hold no more than three cards;
    /// StartPlay also uses Cards[1] as the starting point for the awards.
    /// </summary>
    public Transform[] Cards;
    [NguiBufField] private UILabel m_tfAwardRate;
    [NguiBufField] private TweenScale m_tweenScale;


    private FishPokerData m_data;
    private int[] m_cardColor = new int[3];
    private int[] m_cardNumber = new int[3];
    private List<int> m_listColor = new List<int>();
    private List<int> m_listNumber = new List<int>();
    private Random random = new Random();
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    public void InitData(FishPokerData data,Vector3 postion)
    {
        // Blocks FishActionMgr from starting another action until StartPlay ends.
        Singleton<FishActionMgr>.Instance().IsPlaying = true;
        m_data = data;
        transform.position = postion;
        // The generators remove entries from both lists, so the lists must be refilled before each
        // deal.
        ResetList();

        // TypeIds 7 to 10 deal three of a kind with the fixed numbers 9 to 12; an unknown id deals
        // a plain hand.
        switch (m_data.TypeId)
        {
            case 1:
                GetNormarl();
                break;
            case 2:
                GetPair();
                break;
            case 3:
                GetStraight();
                break;
            case 4:
                GetFlush();
                break;
            case 5:
                GetStraightFlush();
                break;
            case 6:
                GetThree();
                break;
            case 7:
                GetThree(9);
                break;
            case 8:
                GetThree(10);
                break;
            case 9:
                GetThree(11);
                break;
            case 10:
                GetThree(12);
                break;
            default:
                GetNormarl();
                break;
        }

        foreach (Transform card in Cards)
        {
            card.GetComponent<TweenRotation>().ResetToBeginning();
            card.GetComponent<UISprite>().spriteName = "img_card_back";
            // Called without color and number, so SetCard hides the face parts and only the back
            // shows.
            SetCard(card);
        }

        m_tfAwardRate.text= "翻牌中...";
        transform.Find("UIFrame").localScale = Vector3.zero;
        StartCoroutine(StartPlay());
    }

    IEnumerator StartPlay()
    {
        //background
        m_tweenScale.PlayForward();

        yield return new WaitForSeconds(1);

        for (int i = 0; i < Cards.Length; i++)
        {
            Cards[i].GetComponent<TweenRotation>().PlayForward();
            yield return new WaitForSeconds(0.2f);
            Cards[i].GetComponent<UISprite>().spriteName = "img_card_front";
            // The face is set 0.2 s into the flip tween; with three cards, the flips take 1.5 s
            // after the 1 s opening wait.
            SetCard(Cards[i], m_cardColor[i], m_cardNumber[i]);
            yield return new WaitForSeconds(0.3f);
        }

        //award
        m_tfAwardRate.text =  string.Format(Localization.Get("TEXT_FISHPOKER_TOTALRATE"), Localization.Get("TEXT_FISHPOKER_CARDTYPE_" + m_data.TypeId), m_data.Rate);

        yield return new WaitForSeconds(3);

        m_tweenScale.PlayReverse();
        yield return new WaitForSeconds(0.5f);

        UIPopsMgr.Instance().StrategyOfPop(m_data.Rate, m_data.Money, false, false);

        // Each award flies from the middle card's position, with its index and the total count.
        using (List<Item>.Enumerator awards = m_data.Awards.GetEnumerator())
        {
            int index = 0;
            int total = m_data.Awards.Count;
            while (awards.MoveNext())
            {
                EffectMngr.Instance().ItemFlyDirectToPlayer(awards.Current, GameMgr.Instance().Self.ChairId, Cards[1].position, index++, total);
            }
        }

        yield return new WaitForSeconds(0.5f);

        Utils.SetActive(transform, false);
        // Releases the queue and starts the next waiting action, if any.
        Singleton<FishActionMgr>.Instance().IsPlaying = false;
        Singleton<FishActionMgr>.Instance().PlayNext();
    }

    void SetCard(Transform trans, int color = -1, int number = -1)
    {
        var number1 = trans.Find("Number").GetComponent<UISprite>();
        var color1 = trans.Find("Color1").GetComponent<UISprite>();
        var color2 = trans.Find("Color2").GetComponent<UISprite>();

        Utils.SetActive(number1.transform, color != -1);
        Utils.SetActive(color1.transform, color != -1);
        Utils.SetActive(color2.transform, color != -1);

        if (color != -1)
        {
            // The number sprite family is 0 for colors 0 and 2 and 1 for colors 1 and 3; for
            // example, color 3 with number 5 gives number_1_5.
            number1.spriteName = string.Format("number_{0}_{1}", color == 0 || color == 2 ? 0 : 1, number);
            color1.spriteName = string.Format("color_{0}", color);
            color2.spriteName = color1.spriteName;
        }
    }

    void ResetList()
    {
        m_listColor.Clear();
        for (int i = 0; i < 4; i++)
        {
            m_listColor.Add(i);
        }

        m_listNumber.Clear();
        for (int i = 0; i < 13; i++)
        {
            m_listNumber.Add(i);
        }
    }

    /// <summary>
    /// Deals three different numbers with no three in a row, because the second lies at least three
    /// away from the first (a first card of 5 removes 3 to 7). One color is removed and placed on a
    /// random card, and the other two are drawn from the remaining three, so the three colors never
    /// all match.
    /// </summary>
    void GetNormarl()
    {
        m_cardNumber[0] = GetNumberFromList();
        for (int i = 0; i < 13; i++)
        {
            if (i> m_cardNumber[0] - 3 && i < m_cardNumber[0] + 3)
                m_listNumber.Remove(i);
        }

        m_cardNumber[1] = GetNumberFromList();

        m_listNumber.Clear();
        for (int i = 0; i < 13; i++)
        {
            if(i != m_cardNumber[0] && i != m_cardNumber[1])
                m_listNumber.Add(i);
        }

        m_cardNumber[2] = GetNumberFromList();

        int color = GetColorFromList();
        m_listColor.Remove(color);
        int index = random.Next(0, m_cardColor.Length);
        for (int i = 0; i < m_cardColor.Length; i++)
        {
            if (i == index)
            {
                m_cardColor[i] = color;
            }
            else
            {
                m_cardColor[i] = GetColorFromList();
            }
        }
    }

    /// <summary>
    /// Two cards share a number in two different colors. The random other card gets a number from a
    /// list with the pair's number removed, and any of the four colors.
    /// </summary>
    void GetPair()
    {
        int number = GetNumberFromList();
        m_listNumber.Remove(number);
        int color = GetColorFromList();
        m_listColor.Remove(color);
        int color1 = GetColorFromList();

        int index = random.Next(0, m_cardNumber.Length);
        var again = false;
        for (int i = 0; i < m_cardNumber.Length; i++)
        {
            if (i == index)
            {
                m_cardNumber[i] = GetNumberFromList();
                m_cardColor[i] = random.Next(0, 4);
            }
            else
            {
                m_cardColor[i] = again? color : color1;
                m_cardNumber[i] = number;

                again = true;
            }
        }
    }

    void GetStraight()
    {
        // With 13 numbers the start is 0 to 10, and only start to start+2 remain, so a start of 4
        // keeps 4, 5 and 6. Removing each pick deals them in random order.
        int index = random.Next(0, m_listNumber.Count-2);
        for (int i = 0; i < 13; i++)
        {
            if (i < index || i > index+2)
                m_listNumber.Remove(i);
        }

        int index1 = random.Next(0, m_cardNumber.Length);
        // As in GetNormarl, one card takes the removed color and the others draw from the rest, so
        // the three colors never all match.
        int color = GetColorFromList();
        m_listColor.Remove(color);
        for (int i = 0; i < m_cardNumber.Length; i++)
        {
            m_cardNumber[i] = GetNumberFromList();
            m_listNumber.Remove(m_cardNumber[i]);

            if (index1 == i)
            {
                m_cardColor[i] = color;
            }
            else
            {
                m_cardColor[i] = GetColorFromList();
            }
        }
    }

    /// <summary>
    /// Numbers are dealt as in GetNormarl, with one color for all three cards.
    /// </summary>
    void GetFlush()
    {
        m_cardNumber[0] = GetNumberFromList();
        for (int i = 0; i < 13; i++)
        {
            if (i > m_cardNumber[0] - 3 && i < m_cardNumber[0] + 3)
                m_listNumber.Remove(i);
        }

        m_cardNumber[1] = GetNumberFromList();

        m_listNumber.Clear();
        for (int i = 0; i < 13; i++)
        {
            if (i != m_cardNumber[0] && i != m_cardNumber[1])
                m_listNumber.Add(i);
        }

        m_cardNumber[2] = GetNumberFromList();

        int color = GetColorFromList();

        for (int i = 0; i < m_cardColor.Length; i++)
        {
            m_cardColor[i] = color;
        }
    }

    /// <summary>
    /// Three consecutive numbers as in GetStraight, all in one color.
    /// </summary>
    void GetStraightFlush()
    {
        int index = random.Next(0, m_listNumber.Count - 2);
        for (int i = 0; i < 13; i++)
        {
            if (i < index || i > index + 2)
                m_listNumber.Remove(i);
        }

        int color = GetColorFromList();
        for (int i = 0; i < m_cardNumber.Length; i++)
        {
            m_cardNumber[i] = GetNumberFromList();
            m_listNumber.Remove(m_cardNumber[i]);
            m_cardColor[i] = color;
        }
    }

    void GetThree(int number = -1)
    {
        if (number == -1)
        {
            // The random number is at most 8, so a plain three of a kind never uses 9 to 12.
            number = random.Next(0, 9);
        }
        for (int i = 0; i < m_cardNumber.Length; i++)
        {
            m_cardNumber[i] = number;
            m_cardColor[i] = GetColorFromList();
            // Removing each color gives the three cards different colors.
            m_listColor.Remove(m_cardColor[i]);
        }
    }

    int GetNumberFromList()
    {
        return m_listNumber[random.Next(0, m_listNumber.Count)];
    }

    int GetColorFromList()
    {
        return m_listColor[random.Next(0, m_listColor.Count)];
    }
}
