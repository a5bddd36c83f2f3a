/*
 * Drives one background fish. After Init it swims along its local x axis and turns by a small
 * random angle every three seconds. It destroys itself when it leaves the ±760 by ±400 box, rises
 * above y 10, or has lived 35 seconds. Every exit path reaches NotifySpawner, either directly or
 * through OnDisable, which Unity runs when the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class UIBGfish : MonoBehaviour {
    Transform m_transform;

    // 计时器
    float m_time = 0.0f;

    Vector3 m_direction = Vector3.zero;

    // 方向
    int m_dir = 0;
    // 鱼速度
    float m_speed = 0.0f;

    //记录渲染层次
    int m_olderlayer;
    //鱼暴露在世界的子视图
    Transform m_fish;

    System.Action m_call;

    // Use this for initialization
    void Awake() {
        m_transform = this.transform;
        m_fish = m_transform.Find("Fish");
        m_fish.localEulerAngles = Vector3.zero;
        m_olderlayer = m_fish.gameObject.layer;
        m_fish.gameObject.layer = 5;
        m_fish.gameObject.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
        m_transform.gameObject.layer = 5;
    }
    //dir 1 角度变成 180;创建参数
    public void Init(int dir,float speed,System.Action call) {
        m_dir = dir;
        m_speed = speed;
        m_call = call;
        m_transform.Find("Fish").GetComponent<tk2dSprite>().SortingOrder = 0;
        // Direction 1 flips the fish so that its local x axis points left, which matches the spawn
        // at x 760.
        if (m_dir == 1) {
            m_transform.localEulerAngles = new Vector3(180, 0, 180);
        }

        StartCoroutine(OnDestroyFish());
    }

    void Update() {
        if (m_transform.localPosition.y > 10) {
            GameObject.DestroyObject(this.gameObject);
        }
    }

    IEnumerator OnDestroyFish()
    {
        yield return new WaitForSeconds(35);
        NotifySpawner();
        DestroyObject(this.gameObject);
        StopCoroutine("OnDestroy");
    }

    void OnDisable() {
        m_fish.gameObject.layer = m_olderlayer;
        NotifySpawner();
        StopCoroutine("OnDestroy");
        DestroyObject(this.gameObject);
    }
    private void NotifySpawner() {
        // The callback is cleared before it runs, so the spawner count drops only once even when
        // the timeout, the bounds check and OnDisable all fire for the same fish.
        if (m_call != null) {
            System.Action call = m_call;
            m_call = null;
            call();
        }
    }
    // 鱼移动
    void FishMove() {
        m_transform.Translate(Time.deltaTime * m_speed, 0, 0);
        if (m_transform.localPosition.x >= 760 || m_transform.localPosition.x <= -760 ||
                m_transform.localPosition.y >= 400 || m_transform.localPosition.y <= -400) {

            NotifySpawner();
            StopCoroutine("OnDestroy");
            DestroyObject(this.gameObject);
         
        }
    }
    // 鱼转向
    IEnumerator Turn() {
        StopCoroutine("Turn");
        // Integer arguments give a whole angle from -10 to 9. For an angle of 5, delta starts at
        // 0.1 and the loop rotates by 0.1, 1.1, 2.1, 3.1 and 4.1 degrees, 0.05 seconds apart, for
        // 10.5 degrees in all. An angle of 0 takes the else branch and rotates by 0 once.
        float angle = UnityEngine.Random.Range(-10, 10);
        float delta = angle / 50.0f;
        if (angle > 0) {
            while (delta <= angle) {
                m_transform.Rotate(0, 0, delta);
                delta++;
                yield return new WaitForSeconds(0.05f);
            }
        }
        else {
            while (delta >= angle) {
                m_transform.Rotate(0, 0, delta);
                delta--;
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    void FixedUpdate() {
        m_time += Time.deltaTime;
        if (m_time > 3.0f) {
            StartCoroutine(Turn());
            m_time = 0;
        }

        FishMove();
    }
}
