/*
 * Each addPillarItem call removes the oldest pillar if three are already shown, spawns a prefab
 * child, sets its coin fill and draw depth, and lays out the row again. Update counts down every
 * pillar's time and removes the expired ones. The list keeps insertion order, which is also the
 * left-to-right order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 现金场(摇钱树)玩家炮台旁的金币柱: 每次捕到鱼加一根, 柱子的高度按鱼的倍率(得分/炮倍), 柱顶显示得分;
/// 最多同时显示 MAX_PILLAR 根 (多了先去掉最早的), 每根显示 SHOW_TIME 秒
/// </summary>
public class UIPillarCtrl : MonoBehaviour
{
    public const int MAX_PILLAR = 3;
    public const float SHOW_TIME = 3f;
    private const float PILLAR_GAP = 60f;       //柱子间距
    private const float FULL_RATE = 100f;       //柱子满高时的倍率

    private class Pillar
    {
        public PillarItem item;
        public Transform tf;
        public float leftTime;
    }

    private List<Pillar> m_pillars = new List<Pillar>();
    /// <summary>
    /// Increments with every pillar and is never reset, so each new coin gets a higher depth than
    /// every earlier one and draws above it.
    /// </summary>
    private int m_depth;

    public void addPillarItem(int fishBet, int score)
    {
        if (m_pillars.Count >= MAX_PILLAR)
        {
            RemovePillar(0);
        }

        Pillar pillar = new Pillar();
        pillar.item = new PillarItem(fishBet, score, ++m_depth);
        pillar.tf = NGUITools.AddChild(gameObject, ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.CASHCOINPILLAR).gameObject).transform;
        pillar.leftTime = SHOW_TIME;

        UISprite coin = pillar.tf.Find("Coin").GetComponent<UISprite>();
        // The fill is the fish multiple divided by FULL_RATE and clamped to 0..1. Score 3000 at
        // bet 100 is 30x, giving 0.3; 100x or more fills the bar; a bet of 0 or less shows it
        // full.
        coin.fillAmount = fishBet > 0 ? Mathf.Clamp(score / (float)fishBet / FULL_RATE, 0f, 1f) : 1f;
        coin.depth = pillar.item.depth;
        pillar.tf.Find("Label").GetComponent<UILabel>().text = score.ToString();

        m_pillars.Add(pillar);
        Reposition();
    }

    void Update()
    {
        // Walking backwards lets RemovePillar drop an entry without skipping the one after it.
        for (int i = m_pillars.Count - 1; i >= 0; i--)
        {
            m_pillars[i].leftTime -= Time.deltaTime;
            if (m_pillars[i].leftTime <= 0)
            {
                RemovePillar(i);
                Reposition();
            }
        }
    }

    void RemovePillar(int index)
    {
        Destroy(m_pillars[index].tf.gameObject);
        m_pillars.RemoveAt(index);
    }

    //最早的在最左边
    void Reposition()
    {
        for (int i = 0; i < m_pillars.Count; i++)
        {
            m_pillars[i].tf.localPosition = new Vector3(i * PILLAR_GAP, 0f, 0f);
        }
    }
}
