/*
 * Applies one sorting order, and in play mode one render queue, to the renderers under this
 * object, and starts and stops the particle systems, ParticleControllor components and optionally
 * the animators found there. Awake collects these components once, and the SortingOrder and
 * RenderQueue setters push a changed value to the collected renderers. OnSpawn replays the effect
 * and returns it to the named PoolManager pool, either after a delay through DestroyParticle or at
 * once when the object is inactive. With checkForQuanlity set on a low machine in play mode, the
 * effect is hidden or despawned instead of played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

[ExecuteInEditMode]
    public class ParticleLayer : MonoBehaviour
    {
        private List<ParticleSystem> m_Particles = new List<ParticleSystem>();
        private List<Renderer> m_Renderer = new List<Renderer>();
        /// <summary>
        /// Applied to the collected renderers in Awake and again whenever SortingOrder changes.
        /// </summary>
        public int m_sortingOrder = 1;      //the layer order
        private List<ParticleControllor> m_ParticleCotrollors = new List<ParticleControllor>();

        /// <summary>
        /// Pushed only through the RenderQueue setter; Awake does not apply it, so a value set in
        /// the inspector takes effect only when the property is later changed.
        /// </summary>
        public int m_RenderQueue;
        /// <summary>
        /// Filled in Awake with includeInactive true, so renderers on inactive children also
        /// receive the order and queue; it stays null until Awake runs.
        /// </summary>
        private Renderer[] m_rendersInChilds;
        private List<Animator> m_Animator = new List<Animator>();
        
        /// <summary>
        /// When true, orders and queues are added to rather than replaced, and only for renderers
        /// whose own value is lower: layer 10 with a renderer at 3 gives 13, while a renderer at 12
        /// stays 12.
        /// </summary>
        public bool needReclac = false;     // 重新计算先后关系
        public bool needAnimator = false;
        /// <summary>
        /// With Define.IS_LOW_MECHINE in play mode, this makes Awake and Play deactivate the object
        /// and OnSpawn despawn it at once.
        /// </summary>
        public bool checkForQuanlity = false;
        
        public int SortingOrder
        {
            get { return m_sortingOrder; }
            set
            {
                // Reapplies only on a real change, so assigning the current value does no work.
                if (value != m_sortingOrder)
                {
                    m_sortingOrder = value;

                    SetParticleOrder();
                }
            }
        }

        public int RenderQueue
        {
            get { return m_RenderQueue; }
            set
            {
                if (value != m_RenderQueue)
                {
                    m_RenderQueue = value;

                    SeteRenderQueue();
                }
            }
        }

        void Awake()
        {
			// Returns before any list is filled, so the lists keep their empty initial values and
			// Stop loops over nothing.
			if (checkForQuanlity && Define.IS_LOW_MECHINE && Application.isPlaying)
			{
				this.gameObject.SetActive(false);
				return;
			}
			m_Particles = Utils.GetAllComponents<ParticleSystem>(transform, ps => { return GetComponent<ParticleControllor>() == null; });
			m_Renderer = Utils.GetAllComponents<Renderer>(transform);
            m_rendersInChilds = transform.GetComponentsInChildren<Renderer>(true); 
			m_ParticleCotrollors = Utils.GetAllComponents<ParticleControllor>(transform);
            // Animators are gathered only when needAnimator is set, and Stop and Play check the
            // same flag before touching them.
            if(needAnimator)
            {
                m_Animator = Utils.GetAllComponents<Animator>(transform);
            }


            // Because of ExecuteInEditMode this also runs in the editor; the render queue is not
            // applied here.
            SetParticleOrder();
        }

        /// <summary>
        /// Uses the same rule for both renderer collections: overwrite with m_sortingOrder, or
        /// under needReclac add it to orders below it. Null entries, including destroyed renderers,
        /// are skipped.
        /// </summary>
        private void SetParticleOrder()
        {
            for (int i = 0; i < m_Renderer.Count; i++)
            {
                if (m_Renderer[i] != null)
				{
                    if (needReclac)
                    {
                        if (m_sortingOrder > m_Renderer[i].sortingOrder)
                        {
                            m_Renderer[i].sortingOrder += m_sortingOrder;
                        }
                    }
                    else
                    {
                        m_Renderer[i].sortingOrder = m_sortingOrder;
                    }
                }
            }


            for (int i = 0; i < m_rendersInChilds.Length; i++)
            {
                if (m_rendersInChilds[i] != null)
                {
					if (needReclac)
					{
						if (m_sortingOrder > m_rendersInChilds[i].sortingOrder)
						{
							m_rendersInChilds[i].sortingOrder += m_sortingOrder;
						}
					}
					else
					{
						m_rendersInChilds[i].sortingOrder = m_sortingOrder;
					}
                }
            }
        }

        void SeteRenderQueue()
        {

            // Reading Renderer.material creates a per-renderer material instance, so queues change
            // only in play mode. Example: RenderQueue 3000 on a material at 2000 gives 5000 under
            // needReclac and 3000 otherwise.
            if (Application.isPlaying)
            {
                for (int i = 0; i < m_Renderer.Count; i++)
                {
                    if (m_Renderer[i] != null && m_Renderer[i].material != null)
                        if (needReclac)
                        {
                            if (m_RenderQueue > m_Renderer[i].material.renderQueue)
                            {
                                m_Renderer[i].material.renderQueue += m_RenderQueue;
                            }
                        }
                        else
                        {
                            m_Renderer[i].material.renderQueue = m_RenderQueue;
                        }
                }

                for (int i = 0; i < m_rendersInChilds.Length; i++)
                {
                    if (m_rendersInChilds[i] != null && m_rendersInChilds[i].material != null)
                        if (needReclac)
                        {
                            if (m_RenderQueue > m_rendersInChilds[i].material.renderQueue)
                            {
                                m_rendersInChilds[i].material.renderQueue += m_RenderQueue;
                            }
                        }
                        else
                        {
                            m_rendersInChilds[i].material.renderQueue = m_RenderQueue;
                        }
                }
            }
        }


        /// <summary>
        /// 开始播放粒子特效
        /// </summary>
        /// <param name="poolName">当粒子播放完之后，放回对象池</param>
        /// <param name="time">持续时间</param>
        public void OnSpawn(string poolName,float time = 2f)
        {
			if (checkForQuanlity && Define.IS_LOW_MECHINE && Application.isPlaying)
			{
				PoolManager.Pools[poolName].Despawn(this.gameObject.transform);
				return;
			}
			// Cancels any DestroyParticle timer left from an earlier spawn, so only the new timer
			// decides when the object returns to the pool.
			StopAllCoroutines();
            // A coroutine cannot start on an inactive object, so an inactive effect is stopped and
            // despawned immediately.
            if (gameObject.activeInHierarchy)
            {
                Replay();
                StartCoroutine(DestroyParticle(time, poolName));
            }
            else
            {
                Stop();  
                PoolManager.Pools[poolName].Despawn(this.gameObject.transform);
            }
            
        }

        /// <summary>
        /// Waits lastTime seconds, then stops every effect and returns this transform to the pool
        /// named poolName.
        /// </summary>
        IEnumerator DestroyParticle(float lastTime, string poolName)
        {
            yield return new WaitForSeconds(lastTime);
            Stop();
            PoolManager.Pools[poolName].Despawn(this.gameObject.transform);
        }


        /// <summary>
        /// 停止播放
        /// </summary>
        public void Stop()
        {
            for (int i = 0; i < m_Particles.Count; i++)
            {
                if(m_Particles!=null)
                    m_Particles[i].Stop();
            }
            for (int i = 0; i < m_ParticleCotrollors.Count; i++)
            {
                if (m_ParticleCotrollors != null)
                    m_ParticleCotrollors[i].Stop();
            }
            // Animators are frozen by disabling them.
            if(needAnimator)
            {
                for (int i = 0; i < m_Animator.Count; i++)
                {
                    if (m_Animator != null)
                        m_Animator[i].enabled = false;
                }
            }
        }

        /// <summary>
        /// 先停止播放再开始播放
        /// </summary>
        public void Replay()
        {
            // Stopping first makes Play restart each system from its beginning instead of
            // continuing.
            Stop();
            Play();
        }

        /// <summary>
        /// 开始播放
        /// </summary>
        public void Play()
        {
			// On a low machine with checkForQuanlity set, the object is hidden instead of played.
			if (checkForQuanlity && Define.IS_LOW_MECHINE && Application.isPlaying)
			{
				this.gameObject.SetActive(false);
				return;
			}
			for (int i = 0; i < m_Particles.Count; i++)
            {
                if (m_Particles != null)
                    m_Particles[i].Play();
            }
            for (int i = 0; i < m_ParticleCotrollors.Count; i++)
            {
                if (m_ParticleCotrollors != null)
                    m_ParticleCotrollors[i].Play();
            }
            if (needAnimator)
            {
                for (int i = 0; i < m_Animator.Count; i++)
                {
                    if (m_Animator != null)
                        m_Animator[i].Play(0);
                }
            }
        }
}
