/*
 * Wobbles once when the scene starts. When clicked, it slides away downward while it opens and
 * saves; OnOpen does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OnX_bigTriggerOpen : BaseTrigger
{
    private void Awake()
    {
        base.Load();
    }

    void Start()
    {
        OnTriggerOpen();
    }

    private void OnTriggerOpen()
    {
        // Yoyo with two loops tilts to -3 degrees and back, taking one second in all.
        transform.DORotate(new Vector3(0, 0, -3), 0.5f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InOutQuad);
    }

    protected override void OnClick()
    {
        BlackMask.Instance.StopInteractable(1f);
        // Input is blocked for 1 s while the 1.7 s slide runs.
        transform.DOLocalMove(transform.localPosition + transform.up * -1000, 1.7f).SetEase(Ease.InQuad);
        base.BaseOpen();
        base.Save();
    }

    protected override void OnOpen()
    {

    }
}
