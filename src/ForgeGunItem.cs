/*
 * Shows one gun entry in a selectable row. Awake caches every sprite, label and particle layer
 * beneath it, plus its starting local y. Selceted then enlarges the entry to 1.2, tints it white
 * and starts the particles, while UnSelceted shrinks it to 0.8, tints it gray and stops them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForgeGunItem : MonoBehaviour
{
    private float mResourcePsoitionY;
    private List<UISprite> m_spriteGroup = new List<UISprite>();
    private List<UILabel> m_uiGroup = new List<UILabel>();
    private List<ParticleLayer> m_ParticleLayerGrop = new List<ParticleLayer>();
    void Awake()
    {
        m_spriteGroup = Utils.GetAllComponents<UISprite>(transform);
        m_uiGroup = Utils.GetAllComponents<UILabel>(transform);
        m_ParticleLayerGrop = Utils.GetAllComponents<ParticleLayer>(transform);
        mResourcePsoitionY = transform.localPosition.y;
    }

    public void Selceted()
    {
        transform.localScale = Vector3.one * 1.2f;
        // Restores the y captured in Awake and keeps x and z, so any vertical offset applied
        // elsewhere is dropped on each state change.
        transform.localPosition = new Vector3(transform.localPosition.x, mResourcePsoitionY, transform.localPosition.z);
        m_spriteGroup.ForEach(i=> i.color = Color.white);
        m_ParticleLayerGrop.ForEach(i => i.Play());
        m_uiGroup.ForEach(i => i.color = Color.white);
    }

    public void UnSelceted()
    {
        transform.localScale = Vector3.one * 0.8f;
        transform.localPosition = new Vector3(transform.localPosition.x, mResourcePsoitionY, transform.localPosition.z);
        m_spriteGroup.ForEach(i => i.color = Color.gray);
        m_ParticleLayerGrop.ForEach(i => i.Stop());
        m_uiGroup.ForEach(i => i.color = Color.gray);
    }
}
