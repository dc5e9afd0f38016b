/*
 * Plays an optional sound at this object's position on each click and toggles two object sets: odd
 * clicks hide Close and show Open, even clicks reverse that, and isOnce stops it after the first.
 */
using UnityEngine;

public class SimpleScenry : BaseClick
{
    [Tooltip("将被关闭的物体")]
    public GameObject[] Close;
    [Tooltip("将被设置出现的物体")]
    public GameObject[] Open;

    public AudioClip clip;
    public bool isOnce = false;
    bool isOpen = false;

    protected override void OnClick()
    {
        // With isOnce set, clicks after the first return here, skipping both the sound and the
        // toggle.
        if (isOnce && isOpen)
            return;

        if (clip != null)
        {
            AudioManager.Instance.GetPlay(clip, transform.position);
        }

        if (isOpen == false)
        {
            if (Close != null)
            {
                foreach (var item in Close)
                {
                    item.SetActive(false);
                }
            }

            // Runs after Close, so an object listed in both arrays ends active.
            if (Open != null)
            {
                foreach (var item in Open)
                {
                    item.SetActive(true);
                }
            }
        }
        else
        {
            if (Close != null)
            {
                foreach (var item in Close)
                {
                    item.SetActive(true);
                }
            }

            if (Open != null)
            {
                foreach (var item in Open)
                {
                    item.SetActive(false);
                }
            }
        }
        isOpen = !isOpen;
    }
}
