/*
 * On each enable, sets up three showcase panels in list order as first award, second award and
 * combo list; the list needs at least three entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class Show1026Page : MonoBehaviour
{
    [SerializeField]
    private List<FlipCard1026ShowItem> flipCard1026ShowList;

    private void Start()
    {
    }

    private void Init()
    {
        this.flipCard1026ShowList[0].Init(1);
        this.flipCard1026ShowList[1].Init(2);
        this.flipCard1026ShowList[2].Init(3);
    }

    private void OnEnable()
    {
        this.Init();
    }

    private void Update()
    {
    }
}
