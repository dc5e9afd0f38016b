using System;

/// <summary>
/// Opens when clicked while the player holds the item ID, which is used up; otherwise it is a
/// mistake.
/// </summary>
public class SimpleTrigger : BaseTrigger
{
    public event Action OnTriggerOpen;
    public event Action OnTriggerMistake;

    private void Awake()
    {
        Load();
    }

    protected override void OnClick()
    {
        if (Knapsack.Instance.UserAndDestory(ID))
        {
            OnOpen();
        }
        else
        {
            OnMistake();
        }
    }

    /// <summary>
    /// OnTriggerOpen is raised after BaseOpen, so listeners see the opened objects.
    /// </summary>
    protected override void OnOpen()
    {
        AudioManager.Instance.GetPlayByAudioClip(Clip);
        BaseOpen();
        Save();
        if (OnTriggerOpen != null)
        {
            OnTriggerOpen();
        }
    }

    protected virtual void OnMistake()
    {
        if (OnTriggerMistake != null)
        {
            OnTriggerMistake();
        }
    }
}
