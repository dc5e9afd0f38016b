/*
 * Decides whether to show a no-network panel by pinging two addresses, then moving itself between
 * startPos and endPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using DG.Tweening;
public class NetConnect : MonoBehaviour
{
    int timer = 0;
    public Transform startPos;
    public Transform endPos;

    void Awake()
    {
       
        StartCoroutine(CheckNetContent());
    }
    IEnumerator CheckNetContent()
    {
        Ping pingBaiDu = new Ping("114.114.114.114");
        Ping pingGoogle = new Ping("8.8.8.8");
        yield return new WaitForSeconds(1.0f);

        // After the first 1-second wait, timer goes 1, 2, 3 across three more waits. On the next
        // check 3 > 2 triggers ShowNotNet, about 4 seconds in total. If both pings finish first,
        // the panel is hidden instead.
        while (!pingBaiDu.isDone || !pingGoogle.isDone)
        {
            if (timer > 2)
            {
                timer = 0;
                ShowNotNet();
                yield break;
            }
            timer++;
            yield return new WaitForSeconds(1.0f);
        }
        ShowRecommend();

    }
    public void ShowRecommend()
    {
        transform.SetParent(startPos, false);
        gameObject.SetActive(false);
    }
    public void ShowNotNet()
    {
        transform.SetParent(endPos, false);
        gameObject.SetActive(true);
    }
}
