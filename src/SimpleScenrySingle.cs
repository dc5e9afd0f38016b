/*
 * On every click, plays an optional sound at this object's position, then hides each Close object
 * and shows each Open object, keeping no state, so repeated clicks give the same result.
 */
using UnityEngine;

public class SimpleScenrySingle : BaseClick
{
    [Tooltip("将被关闭的物体")]
    public GameObject[] Close;
    [Tooltip("将被设置出现的物体")]
    public GameObject[] Open;

    public AudioClip clip;
    protected override void OnClick()
    {

        if (clip != null)
        {
            AudioManager.Instance.GetPlay(clip, transform.position);
        }

        if (Close != null)
        {
            foreach (var item in Close)
            {
                item.SetActive(false);
            }
        }

        if (Open != null)
        {
            foreach (var item in Open)
            {
                item.SetActive(true);
            }
        }
    }
}
