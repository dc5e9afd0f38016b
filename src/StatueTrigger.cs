/*
 * Opens the statue's jaw once both eyes are in place. Either eye button's OnTriggerOpen checks
 * that rightOpenEyes and leftOpenEyes are both active. OnOpen animates both jaw parts down 145
 * units over 2.5 s, and Load applies the same offset at once when the saved flag is 1.
 */
using DG.Tweening;
using UnityEngine;

public class StatueTrigger : BaseTrigger
{
    public Transform jawop;
    public Transform jawcl;
    public SimpleTrigger rightEyesButton;
    public SimpleTrigger leftEyesButton;

    public GameObject rightOpenEyes;
    public GameObject leftOpenEyes;

    private void Awake()
    {
        Load();
    }

    private void Start()
    {
        rightEyesButton.OnTriggerOpen += OnGetEyes;
        leftEyesButton.OnTriggerOpen += OnGetEyes;
    }

    private void OnDestroy()
    {
        rightEyesButton.OnTriggerOpen -= OnGetEyes;
        leftEyesButton.OnTriggerOpen -= OnGetEyes;
    }

    private void OnGetEyes()
    {
        if (rightOpenEyes.activeSelf&&leftOpenEyes.activeSelf)
        {
            OnOpen();
        }
    }

    protected override void OnOpen()
    {
        BlackMask.Instance.StopInteractable(2.5f);
        jawop.DOLocalMoveY(jawop.localPosition.y - 145, 2.5f);
        jawcl.DOLocalMoveY(jawcl.localPosition.y - 145, 2.5f);
        BaseOpen();
        Save();
    }


    protected override void OnClick()
    {
    }

    protected override void Load()
    {
        // GetInt returns 0 for a missing key, which leaves the jaw closed.
        int isshow = PlayerPrefs.GetInt(savename);
        if (isshow == 1)
        {
            // This must match the 145 in OnOpen so that a loaded scene matches the end of the
            // animation.
            jawcl.localPosition -= new Vector3(0, 145, 0);
            jawop.localPosition -= new Vector3(0, 145, 0);
            BaseOpen();
        }
    }
}
