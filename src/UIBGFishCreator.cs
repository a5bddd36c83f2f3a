/*
 * Spawns decorative fish at random intervals until 15 are alive, placing each just off the left or
 * right edge. Each fish gets a callback that lowers the live count. The count rises in CreateFish
 * and falls only through that callback, so it relies on each fish calling back exactly once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBGFishCreator : MonoBehaviour {
    enum Direction {
        Letf = 0,
        Right = 1
    }

    // 计时器
    private float m_time = 0.0f;
    // 当前鱼的数量
    private int m_curfishNum = 0;
    //最大鱼的数量
    private int m_maxfishNum = 15;

    //创建频率
    public float m_createRate = 1f;

    public List<Transform> m_fishPrefabs = new List<Transform>();

    void Start () {
        m_time = 0;
        m_curfishNum = 0;
    }

    void CreateFish(int fishId, Direction dir, Vector3 pos, Vector3 scale, float speed) {
        // An index outside the prefab list spawns nothing and leaves the count unchanged, and this
        // includes index 0 when the list is empty.
        if (fishId >= m_fishPrefabs.Count || fishId < 0) {
            return;
        }
        GameObject fishObj = (GameObject)GameObject.Instantiate(m_fishPrefabs[fishId].gameObject);
        fishObj.transform.parent = this.transform;
        fishObj.transform.localPosition = pos;
        fishObj.transform.localScale = scale;
        fishObj.transform.TryGetComponents<UIBGfish>().Init((int)dir, speed, deletfish);
        m_curfishNum++;
    }

    void deletfish() {
        m_curfishNum--;
    }

    void Update() {
        // At the cap the timer stops accumulating, so the next fish appears a full interval after
        // a slot frees up.
        if (m_curfishNum >= m_maxfishNum) {
            return;
        }
        m_time += Time.deltaTime;
        if (m_time >= m_createRate) {
            // Integer Random.Range excludes its maximum, so this is 0 or 1, matching the Direction
            // values: 1 starts the fish at x 760 and 0 at x -760.
            int isleftorright = UnityEngine.Random.Range(0, 2);
            int fishID = UnityEngine.Random.Range(0, m_fishPrefabs.Count);
            int y = UnityEngine.Random.Range(-300, 0);
            float scale = UnityEngine.Random.Range(0.2f, 0.5f);
            int x = 760;
            if (isleftorright == 1) {
                x = 760;
            }
            else {
                x = -760;
            }
            Vector3 pos = new Vector3(x, y, 0);
            float speed = UnityEngine.Random.Range(0.1f, 0.22f);

            
            CreateFish(fishID, (Direction)isleftorright, pos, Vector3.one * scale * 100, speed);
            m_createRate = UnityEngine.Random.Range(2f, 3f);
            m_time = 0;
                      
        }
    }

}
