/*
 * Creates and stacks the item buttons from the m_props prefabs and attaches tutorial arrows to
 * them. AddIntoGuide runs on level-change messages and assumes InitView has already produced at
 * least three clones.
 */
using System.Collections.Generic;

using UnityEngine;
using FrameWork;

[AddComponentMenu("Game/UIItemListView")]
public class UIItemListView : MonoBehaviour
{
	private Transform m_transform;

	public Transform[] m_props;
	private List<Transform> m_itemObjList = new List<Transform>();

	// Use this for initialization
	void Awake()
	{
		m_transform = transform;

		AddIntoGuide (null);
		Utils.Register (FrameWork.UIGameMsgType.UINotify_Change_level, this, AddIntoGuide);
	}



	public void InitView()
	{
		// Clones are rebuilt only when their count differs from the prefab array. Otherwise the
		// existing clones are just reactivated.
		if(m_itemObjList.Count != m_props.Length)
		{
			if(m_itemObjList.Count > 0)
			{
				for(int i = 0; i < m_itemObjList.Count; i ++)
				{
					DestroyObject(m_itemObjList[i].gameObject);
				}
			}

			m_itemObjList.Clear();

			for(int i = 0; i < m_props.Length; i++)
			{
				try {
					if(m_props[i] != null)
					{
						Transform go = (Transform)Instantiate(m_props[i]);
						go.SetParent(m_transform);
						// Buttons are stacked 80 units apart from the top: index 0 at y 80, index
						// 1 at 0, index 2 at -80. Null prefabs are skipped and instantiation
						// errors are swallowed.
						go.localPosition = new Vector3(0, 80 - i * 80, 0);
						go.localScale = Vector3.one;
						m_itemObjList.Add(go);

					}
				}
				catch{
				}
			}


		}
		else
		{
			if(m_itemObjList.Count > 0)
			{
				for(int i = 0; i < m_itemObjList.Count; i ++)
				{
					m_itemObjList[i].gameObject.SetActive(true);
				}
			}
		}

		Utils.SetActive (m_itemObjList [0], true);
	}

	void AddIntoGuide(object obj)
	{
        // The message payload is a bool, and a null payload counts as false, so the call from
        // Awake adds no guides.
        bool answer = obj == null ? false : (bool)obj;

        if (answer)
        {
            #region 6 - 10 新手引导

            int level = Singleton<GameMgr>.Instance().Self.Level;
            if (level >= 6 && level <= 10)
            {
                // For levels 6 to 10, each button whose items are in the bag is queued in the
                // guide system, with a callback that shows its arrow later.
                if (Singleton<Bag>.Instance().GetItemNum(4020) > 0 || Singleton<Bag>.Instance().GetItemNum(4014) > 0 || Singleton<Bag>.Instance().GetItemNum(4021) > 0)
                {
                    MonoSingleton<Guide>.Instance().AddGuideObject(new NotifyObject()
                    {
                        Instance = m_itemObjList[0].gameObject,
                        CallBack = (o) =>
                        {
                            Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_itemObjList[0].transform, "GUIDE_TIP_FULLSCREEN", 150, EN_POS.NONE, 3.5f);
                        }
                    });
                }
                if (Singleton<Bag>.Instance().GetItemNum(4012) > 0)//能量
                {
                    MonoSingleton<Guide>.Instance().AddGuideObject(new NotifyObject()
                    {
                        Instance = m_itemObjList[1].gameObject,
                        CallBack = (o) =>
                        {
                            Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_itemObjList[1].transform, "GUIDE_TIP_ENERGY", 150, EN_POS.NONE, 3.5f);
                        }
                    });
                }
                if (Singleton<Bag>.Instance().GetItemNum(4013) > 0)
                {
                    MonoSingleton<Guide>.Instance().AddGuideObject(new NotifyObject()
                    {
                        Instance = m_itemObjList[2].gameObject,
                        CallBack = (o) =>
                        {
                            Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_itemObjList[2].transform, "GUIDE_TIP_FIXSCREEN", 150, EN_POS.NONE, 3.5f);
                        }
                    });
                }
            }
            #endregion

            // Levels 3, 7 and 8 show an arrow at once. Levels 7 and 8 can also queue a guide entry
            // above.
            switch (Singleton<GameMgr>.Instance().Self.Level)
            {
                case 3:
                    Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_itemObjList[2], "GUIDE_TIP_FIXSCREEN", 150, EN_POS.NONE, 3.5f);
                    break;
                case 7:
                    Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_itemObjList[1], "GUIDE_TIP_ENERGY", 150, EN_POS.NONE, 3.5f);
                    break;
                case 8:
                    Singleton<UIPopsMgr>.Instance().CreateGuideArrow(m_itemObjList[0], "GUIDE_TIP_FULLSCREEN", 150, EN_POS.NONE, 3.5f);
                    break;

            }
        }

	}

}
