/*
 * Loads the Loading scene at once when this object starts.
 */
using UnityEngine;

public class UIInitView : MonoBehaviour
{
	private void Start()
	{
		MonoSingleton<SceneLoadManager>.Instance().LoadSceneRightNow("Loading", null, false);
	}
}
