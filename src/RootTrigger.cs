/*
 * Checks the most recent presses against rightNumArray. Each OnClick(int) flashes one root for 0.2
 * s, then shifts numArray left and appends the press as a 1-based number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RootTrigger : BaseTrigger
{
    public GameObject[] rootArray;
    public List<int> numArray;
    public int[] rightNumArray;

    void Start()
    {

    }

    void Update()
    {

    }

    protected override void OnClick()
    {

    }

    public void OnClick(int num)
    {
        AudioManager.Instance.GetPlayByAudioClip(Clip);
        StartCoroutine(ShowRoot(rootArray[num]));
        num++;
        // The length stays fixed, so numArray needs at least one starting entry; e.g. [0,0,0]
        // after presses 2, 0, 1 becomes [3,1,2].
        numArray.RemoveAt(0);
        numArray.Add(num);
        if (Success())
        {
            OnOpen();
        }
    }

    private bool Success()
    {
        // rightNumArray needs at least numArray.Count entries.
        for (int i = 0; i < numArray.Count; i++)
        {
            if (numArray[i] != rightNumArray[i])
            {
                return false;
            }
        }
        return true;
    }

    protected override void OnOpen()
    {
        BaseOpen();
    }

    private IEnumerator ShowRoot(GameObject go)
    {
        go.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        go.SetActive(false);
    }
}
