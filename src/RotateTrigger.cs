/*
 * A set of dials turned by OnClickOut, each step 30 degrees clockwise, with CurNum tracking
 * positions 1 to 12. When the first rightNumArray.Length dials match, the trigger opens after a
 * second and saves. restTime works as a cooldown that Update lowers every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RotateTrigger : BaseTrigger
{
    public AudioClip clickClip;
    public Transform[] GoArray;
    public int[] CurNum;
    public int[] rightNumArray;
    public float restTime = 0.25f;

    private void Awake()
    {
        base.Load();
    }

    private void Update()
    {
        restTime -= Time.deltaTime;
    }

    protected override void OnClick()
    {

    }

    public void OnClickOut(int i)
    {
        if (restTime <= 0)
        {
            AudioManager.Instance.GetPlayByAudioClip(clickClip);
            GoArray[i].DORotate(GoArray[i].rotation.eulerAngles + new Vector3(0, 0, -30), 0.2f, RotateMode.Fast);
            restTime = 0.25f;
            CurNum[i]++;
            // Twelve 30-degree steps make a full turn, so 12 steps to 13 and wraps to 1.
            if (CurNum[i] == 13)
            {
                CurNum[i] = 1;
            }
            StartCoroutine(Check());
        }
    }

    private IEnumerator Check()
    {
        for (int i = 0; i < rightNumArray.Length; i++)
        {
            if (CurNum[i] != rightNumArray[i])
            {
                yield break;
            }
        }
        // A two-second cooldown blocks turns during the one-second wait before OnOpen.
        restTime = 2;
        yield return new WaitForSeconds(1f);
        OnOpen();
    }

    protected override void OnOpen()
    {
        AudioManager.Instance.GetPlayByAudioClip(Clip);
        base.BaseOpen();
        Save();
    }

}
