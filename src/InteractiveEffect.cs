/*
 * Moves the assigned white transform to a given local position.
 */
using UnityEngine;

public class InteractiveEffect : MonoBehaviour {
	[SerializeField]
	private Transform m_trWhite;
		
	public void SetWhitePos(Vector3 pos)
	{
		m_trWhite.localPosition = pos;
	}
}
