using UnityEngine;
using FrameWork;

/// <summary>
/// Empty component: Start and Update do nothing.
/// </summary>
public class UIBaoJiTip : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
