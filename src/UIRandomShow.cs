/*
 * Each time the object is enabled, exactly one of rfs is shown at random and the others are
 * hidden; an empty array does nothing.
 */
using UnityEngine;
using static Utils;

public class UIRandomShow : MonoBehaviour {
    public Transform[] rfs;
    void OnEnable ()
    {
        int rnd = Random.Range(0, rfs.Length);
        Utils.ForEach(rfs.Length, (i) => { Utils.SetActive(rfs[i], i == rnd); });
    }
	
}
