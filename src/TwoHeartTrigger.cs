/*
 * Opens after both watched SimpleTriggers have hidden their objects. Each OnTriggerOpen event
 * checks that st1 and st2 are both inactive, blocks input for a second, then calls OnOpen by name
 * to play Clip, open and save.
 */
using UnityEngine;

public class TwoHeartTrigger : BaseTrigger
{
    public SimpleTrigger st1;
    public SimpleTrigger st2;

    private void Awake()
    {
        base.Load();
    }

    private void Start()
    {
        st1.OnTriggerOpen += OnTrigger;
        st2.OnTriggerOpen += OnTrigger;
    }

    private void OnDestroy()
    {
        st1.OnTriggerOpen -= OnTrigger;
        st2.OnTriggerOpen -= OnTrigger;
    }

    private void OnTrigger()
    {
        if (!st2.gameObject.activeSelf && !st1.gameObject.activeSelf)
        {
            BlackMask.Instance.StopInteractable(1f);
            Invoke("OnOpen",1f);
        }
    }

    protected override void OnClick()
    {

    }

    protected override void OnOpen()
    {
        AudioManager.Instance.GetPlayByAudioClip(Clip);
        BaseOpen();
        Save();
    }
}
