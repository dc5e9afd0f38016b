/*
 * A swap puzzle over WeightItems. The first click selects and darkens an item; the second swaps
 * the two items' positions and locations and recomputes their heights. The puzzle opens when every
 * item's high is 0, and opening hides the item at location 4. A CanvasGroup added in Awake stops
 * clicks once the puzzle is solved or loaded as solved.
 */
using DG.Tweening;
using UnityEngine;

public class WeightTrigger : BaseTrigger
{
    public WeightItem[] itemArray;
    public int[] powerArray;

    private WeightItem _curItem;

    private CanvasGroup cg;

    public AudioClip openClip;

    private void Awake()
    {
        // Added before Load, which sets blocksRaycasts on it.
        cg = gameObject.AddComponent<CanvasGroup>();
        Load();
    }

    protected override void OnClick()
    {

    }

    public void OnClick(WeightItem item)
    {
        AudioManager.Instance.GetPlayByAudioClip(Clip);
        if (_curItem == null)
        {
            _curItem = item;
            item.Blacken();
        }
        else
        {
            // Clicking the selected item again swaps it with itself, so it only deselects.
            // Positions are swapped directly; ChangePos then tweens each item's local y and
            // whitens it, which also clears the selection colour.
            Vector3 vec = item.transform.position;
            item.transform.position = _curItem.transform.position;
            _curItem.transform.position = vec;

            int num = item.location;
            item.location = _curItem.location;
            _curItem.location = num;

            item.ChangePos();
            _curItem.ChangePos();
            _curItem = null;
            if (Check())
            {
                BlackMask.Instance.StopInteractable(1f);
                cg.blocksRaycasts = false;
                // Invoke finds OnOpen by name, and input stays blocked for that second.
                Invoke("OnOpen",1);
            }
        }
    }

    protected override void OnOpen()
    {
        AudioManager.Instance.GetPlayByAudioClip(openClip);
        base.BaseOpen();
        foreach (var item in itemArray)
        {
            // Only the first item found at location 4 is hidden.
            if (item.location == 4)
            {
                item.gameObject.SetActive(false);
                break;
            }
        }
        Save();
    }

    private bool Check()
    {
        for (int i = 0; i < itemArray.Length; i++)
        {
            if (itemArray[i].high != 0)
            {
                return false;
            }
        }
        return true;
    }

    protected override void Load()
    {
        if (!GameManager.save)
        {
            return;
        }

        int isshow = PlayerPrefs.GetInt(savename);
        if (isshow == 1)
        {
            base.BaseOpen();
            foreach (var item in itemArray)
            {
                if (item.location == 4)
                {
                    item.gameObject.SetActive(false);
                    break;
                }
            }
            cg.blocksRaycasts = false;
        }
    }
}
