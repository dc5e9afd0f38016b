/*
 * Also starts the MusicNumGame sequence whenever this SimpleTrigger opens.
 */
using UnityEngine;

public class PhonographTrigger : SimpleTrigger
{
    public MusicNumGame mng;

    protected override void OnOpen()
    {
        base.OnOpen();
        mng.OnClick();
    }
}
