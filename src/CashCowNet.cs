/*
 * Shakes the net when played and, while enabled, spins every child of "YuwangCJ" each frame if the
 * last bullet id was 61 or 62; any other id stops the spin.
 */
using UnityEngine;

public class CashCowNet : MonoBehaviour {

	private bool m_inEnergy;
	private bool m_isOpen;
	private ShakeAble shake;

	public void PlayNet(int bulletId)
	{
		m_inEnergy = false;
		//防止网中途扩大变成小网
		if(bulletId == 61||bulletId==62)
		{
			m_inEnergy = true;
		}

		GetComponent<ShakeAble> ().Shake ();
	}

	public void OnDisable()
	{
		m_isOpen = false;
	}

	public void OnEnable()
	{
		m_isOpen = true;
	}

	void Update()
	{
		if(m_inEnergy && m_isOpen)
		{
			Transform ball = transform.Find("YuwangCJ");
			int childCount = ball.childCount;

			for (int i = 0 ; i < childCount ; ++i)
			{
				Transform childTransform = ball.GetChild(i);

				// The turn is about the local z axis at 200 degrees per second, so it does not
				// depend on frame rate.
				childTransform.Rotate(Vector3.forward,200*Time.deltaTime);
			}
		}
	}
}
