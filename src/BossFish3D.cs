/*
 * Controls a 3D boss fish whose meshes are the children of Fish/group1, collected once in Awake
 * into meshList. Hits tint each mesh material's _Color for half a second. _setFishLayer orders the
 * meshes by their numeric names. Death plays voice and caught sounds, stops movement, disables the
 * collider, fires the Animator's die trigger and starts the inherited CountSecond with a 0.5
 * second first argument.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

public class BossFish3D : NormalFish
{
    private Transform childFish;

    private List<Transform> meshList = new List<Transform>();

    private NotifyObject m_initFish = new NotifyObject();

    void Awake()
    {
        childFish = this.transform.Find("Fish");

        // Requires Fish/group1 to exist. Its children are read only here, so meshes added later
        // are neither tinted nor layered.
        for (int i = 0; i < childFish.Find("group1").childCount; i++)
        {
            Transform mesh = childFish.Find("group1").GetChild(i);
            meshList.Add(mesh);
        }

        Listener();
    }

    protected override void _onHit()
    {
        StopCoroutine("OnHitDelay");
        StartCoroutine("OnHitDelay", 0.5f);
    }

    IEnumerator OnHitDelay(float time)
    {
        for (int i = 0; i < meshList.Count; i++)
        {
            if (meshList[i].GetComponent<Renderer>())
            {
                // Reading Renderer.material gives this renderer its own material instance, so the
                // tint does not spread to other objects that share the asset.
                Material mat = meshList[i].GetComponent<Renderer>().material;
                mat.SetColor("_Color", new Color(255.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f, 255.0f / 255.0f));
            }
        }

        yield return new WaitForSeconds(time);

        for (int i = 0; i < meshList.Count; i++)
        {
            if (meshList[i].GetComponent<Renderer>())
            {
                Material mat = meshList[i].GetComponent<Renderer>().material;
                mat.SetColor("_Color", new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f));
            }
        }
    }

    protected override void _doSwinAnim()
    {
        // When m_initFish has an instance set, its callback gets the FishType and the collider is
        // left unchanged. Otherwise the collider is re-enabled here.
        if(m_initFish.Instance != null)
        {
            m_initFish.CallBack(FishType);
        }
        else
        {
            childFish.GetComponent<BoxCollider>().enabled = true;
        }
        this.IsFishDead = false;
    }

    protected override void _doDieAnim(int _money)
    {
        if (this.IsSelectGuide && m_guideMgr.IsFishGuiding)
        {
            m_guideMgr.IsFishGuiding = false;
            this.IsSelectGuide = false;
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
            Singleton<GuideMgr>.Instance().CheckQuery();
        }
        MusicMngr.Instance().PlayRandomWordsByFish(this.FishType);
        MusicMngr.Instance().PlayFishCaught(this.FishType);

        transform.GetComponent<hoMove>().Stop();
        childFish.GetComponent<BoxCollider>().enabled = false;
        childFish.GetComponent<Animator>().SetTrigger("die");

        StartCoroutine(CountSecond(0.5f, _money,2.0f));
    }

    protected override void _setFishLayer(int orderInLayer = 0)
    {
        for (int i = 0; i < meshList.Count; i++)
        {
            if (meshList[i].GetComponent<Renderer>())
            {
                string str = meshList[i].gameObject.name;
                // Mesh names must be integers, because Convert.ToInt32 throws on any other name.
                // Example: mesh "2" with FishDepth 3 and orderInLayer 0 gives 640 - 30 - 0 - 2 =
                // 608, so higher-numbered meshes draw further back.
                int meshIndex = System.Convert.ToInt32(str);

                int order = 640 - (FishConfig.FishDepth * 10) - orderInLayer * 2 - meshIndex;
                meshList[i].GetComponent<Renderer>().sortingOrder = order;
            }
        }
    }
}
