/*
 * Changes to SceneName on a mistake, without calling the base OnMistake.
 */
using UnityEngine;

public class Well_GoNextTrigger : SimpleTrigger
{
    public string SceneName;
    protected override void OnMistake()
    {
        ScenesManager.Instance.ChangeScene(SceneName);
    }
}
