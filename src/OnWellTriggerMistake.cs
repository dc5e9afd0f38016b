/*
 * Changes to the scene named scenesname whenever the SimpleTrigger on the same object raises
 * OnTriggerMistake, and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class OnWellTriggerMistake : MonoBehaviour
{

    public string scenesname;
    void Start()
    {
        GetComponent<SimpleTrigger>().OnTriggerMistake += OnTriggerMistake;
    }

    private void OnDestroy()
    {
        GetComponent<SimpleTrigger>().OnTriggerMistake -= OnTriggerMistake;
    }

    private void OnTriggerMistake()
    {
        ScenesManager.Instance.ChangeScene(scenesname);
    }
}
