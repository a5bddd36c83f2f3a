/*
 * Holds an inspector-assigned array of child Transforms that other code reads by index, returning
 * null with a warning for bad slots.
 */
using UnityEngine;

public class UIPart : MonoBehaviour {
    public Transform[] baseTf;


    /// <summary>
    /// Negative or out-of-range indices and empty slots give null; otherwise GetComponent&lt;T&gt;
    /// on that Transform, which can also be null.
    /// </summary>
    public T Get<T>(int index) where T : MonoBehaviour
    {
        if (index<0 || index>=baseTf.Length||baseTf[index]==null)
        {
            Debuger.LogWarning("Indxe error CurIndex is "+index+" Cur Transform is" + transform.name);
            return null;
        }
        return baseTf[index].GetComponent<T>();
    }

    public Transform Get(int index)
    {
        if (index < 0 || index >= baseTf.Length || baseTf[index] == null)
        {
            Debuger.LogWarning("Indxe error CurIndex is " + index + " Cur Transform is" + transform.name);
            return null;
        }
        return baseTf[index];
    }
}
