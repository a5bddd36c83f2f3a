/*
 * MonoBehaviour whose Start and Update are empty, so it adds no behaviour to its object.
 */
using UnityEngine;

public class UIMonthCardPanel : MonoBehaviour 
{
    void Start()
    {

    }

    void Update()
    {

    }
}
