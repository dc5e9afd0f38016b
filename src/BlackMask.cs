using UnityEngine;

/// <summary>
/// Screen cover whose CanvasGroup blocks clicks while a StopInteractable wait runs.
/// </summary>
public class BlackMask : MonoSingleton<BlackMask>
{
    private CanvasGroup cg;

    protected override void Awake()
    {
        base.Awake();
        cg = gameObject.AddComponent<CanvasGroup>();
        cg.blocksRaycasts = false;
    }

    /// <summary>
    /// A new call restarts the wait.
    /// </summary>
    public void StopInteractable(float time)
    {
        cg.blocksRaycasts = true;
        CancelInvoke("Interactable");
        Invoke("Interactable", time);
    }

    private void Interactable()
    {
        cg.blocksRaycasts = false;
    }
}
