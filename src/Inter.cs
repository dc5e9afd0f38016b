using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
/// <summary>
/// Polls network reachability every 10 seconds and toggles the notNet warning. When the network is
/// unreachable it moves notNet under endPos and shows it; otherwise it moves it back under startPos
/// and hides it.
/// </summary>
public class Inter : MonoBehaviour {
    public GameObject notNet;
    public Transform startPos;
    public Transform endPos;
    void Start () {
        StartCoroutine(Refresh());
 
    }
    IEnumerator Refresh()
    {
        while (true)
        {
            yield return new WaitForSeconds(10f);
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // The activeInHierarchy checks make each branch act only on a state change, not on
                // every poll.
                if (!notNet.activeInHierarchy)
                {
                    notNet.transform.SetParent(endPos, false);
                    notNet.SetActive(true);
                }
            }
            else
            {
                if (notNet.activeInHierarchy)
                {
                    notNet.transform.SetParent(startPos, false);
                    notNet.SetActive(false);
                }
            }
        }
    }
}
