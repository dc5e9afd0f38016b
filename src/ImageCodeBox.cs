/*
 * A four-symbol code lock. Each OnNumClick steps one slot through the values 0 to 6 and shows the
 * matching sprite. CheckWin opens the box when all four slots equal rightNumArray. Without needkey
 * every click checks at once; with it, the check waits for OnClickCheckButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageCodeBox : BaseTrigger
{
    public Sprite[] spriteArray;
    public Image[] imageList;
    public AudioClip clickClip;
    public bool needkey;
    public string sceneName;
    [SerializeField]
    private int[] numList = new int[4];
    [SerializeField]
    private int[] rightNumArray = new int[4];


    private void Awake()
    {
        if (GameManager.save)
        {
            Load();
        }
    }

    protected override void OnOpen()
    {
        base.BaseOpen();
        base.Save();
    }

    public void OnNumClick(int i)
    {
        AudioManager.Instance.GetPlayByAudioClip(clickClip);
        int a = numList[i];
        a++;
        // The value wraps after 6, e.g. 6 steps to 7 and becomes 0, so spriteArray needs at least
        // seven sprites.
        if (a == 7)
        {
            a = 0;
        }
        numList[i] = a;
        imageList[i].sprite = spriteArray[a];
        if (!needkey)
        {
            StartCoroutine(CheckWin());
        }
    }

    public void OnClickCheckButton()
    {
        // ID 0 checks without an item; any other ID first needs Knapsack.UserItem(ID) to return
        // true.
        if (base.ID == 0)
        {
            StartCoroutine(CheckWin());
        }
        else
        {
            if (Knapsack.Instance.UserItem(base.ID))
            {
                StartCoroutine(CheckWin());
            }
        }
    }

    private IEnumerator CheckWin()
    {
        if (numList[0] == rightNumArray[0]
            && numList[1] == rightNumArray[1]
            && numList[2] == rightNumArray[2]
            && numList[3] == rightNumArray[3])
        {
            AudioManager.Instance.GetPlayByAudioClip(Clip);
            if (needkey)
            {
                // The key item is removed only when the code is correct.
                Knapsack.Instance.DestoryCurItem();
            }
            BlackMask.Instance.StopInteractable(1);
            // Input is blocked for the same 1 s the coroutine waits before opening.
            yield return new WaitForSeconds(1);
            OnOpen();
            if (sceneName != string.Empty)
            {
                ScenesManager.Instance.ChangeScene(sceneName);
            }
        }
    }
}
