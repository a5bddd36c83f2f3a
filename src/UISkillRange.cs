/*
 * Init shows only the one of the first two children whose index equals type.
 */
using UnityEngine;

public class UISkillRange : MonoBehaviour
{
    public void Init(int type)
    {
        Utils.ForEach(2, (i) => Utils.SetActive(transform.GetChild(i), type == i));
    }

}
