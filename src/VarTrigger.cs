/*
 * A multi-step scene driven by a single click handler. The cup is taken as item ID, using item ID
 * here gives item 1036, and using item 1036 plays a short drinking animation after which the cup
 * reappears. After item ID has been used three times, the dry variants replace the wet ones, and
 * the next drink shows the face, plays a sound and opens. Awake finds all child objects by path,
 * and Start calls Load so those references exist first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VarTrigger : BaseTrigger
{
    GameObject button;
    GameObject water;
    GameObject face;

    GameObject hand_water;
    GameObject hand_cup;
    GameObject hand_half;
    GameObject hand_drank;

    GameObject hand_cup_dry;
    GameObject hand_half_dry;
    GameObject hand_drank_dry;

    GameObject cup;
    GameObject cup_full;

    GameObject clothing;
    GameObject knifemask;

    public string startKey;
    public string moreKey;

    /// <summary>
    /// Counts uses of item ID on this trigger; reaching 3 switches to the dry sprites.
    /// </summary>
    private int index;
    /// <summary>
    /// Set after the first drink, so the idle dialog changes from startKey to moreKey.
    /// </summary>
    private bool drinkOnce;

    private void Awake()
    {
        // Find returns null for a missing path, so a renamed child makes .gameObject throw here.
        button = transform.Find("button").gameObject;

        water = transform.Find("water").gameObject;
        face = transform.Find("girl/face").gameObject;
        knifemask = transform.Find("girl/blood/knifemask").gameObject;

        hand_water = transform.Find("girl/Hand/hand_water").gameObject;
        hand_cup = transform.Find("girl/Hand/hand_cup").gameObject;
        hand_half = transform.Find("girl/Hand/hand_half").gameObject;
        hand_drank = transform.Find("girl/Hand/hand_drank").gameObject;

        hand_cup_dry = transform.Find("girl/Hand/hand_cup_dry").gameObject;
        hand_half_dry = transform.Find("girl/Hand/hand_half_dry").gameObject;
        hand_drank_dry = transform.Find("girl/Hand/hand_drank_dry").gameObject;

        cup = transform.Find("girl/Hand/cup").gameObject;
        cup_full = transform.Find("girl/Hand/cup(full)").gameObject;

        clothing= transform.Find("girl/clothing").gameObject;
    }

    private void Start()
    {
        Load();
    }

    protected override void OnClick()
    {
        // Branch order matters: a visible cup is always taken first, then item ID is tried, then
        // item 1036, and only then a dialog shows.
        if (cup.activeSelf)
        {
            cup.SetActive(false);
            Knapsack.Instance.GetItemByID(ID);
            AudioManager.Instance.GetPlayByAudioClip(Clip);
        }
        else
        {
            if (Knapsack.Instance.UserAndDestory(ID))
            {
                Knapsack.Instance.GetItemByID(1036);
                AudioManager.Instance.GetPlayByAudioClip(Clip);
                index++;
                // The check is for exactly 3, so further uses of item ID still raise index but do
                // not call ShowDry again.
                if (index == 3)
                {
                    ShowDry();
                }
            }
            else if (Knapsack.Instance.UserAndDestory(1036))
            {
                drinkOnce = true;
                StartCoroutine(ShowDrink());
            }
            else
            {
                // Once the face shows, a click with nothing to use does nothing.
                if (face.activeSelf)
                {
                    return;
                }
                if (drinkOnce)
                {
                    Dialog.Instance.ShowDialogByKey(moreKey);
                }
                else
                {
                    Dialog.Instance.ShowDialogByKey(startKey);
                }
            }
        }
    }

    private void ShowDry()
    {
        clothing.SetActive(false);
        water.SetActive(false);
        hand_cup.SetActive(false);
        hand_cup_dry.SetActive(true);
    }

    private IEnumerator ShowDrink()
    {
        // The 1 s block covers the 0.65 s sequence of frames (0.05 + 0.05 + 0.5 + 0.05).
        BlackMask.Instance.StopInteractable(1f);
        // index is read once at the start, so the dry branch runs only when it is exactly 3.
        if (index == 3)
        {
            hand_water.SetActive(false);
            cup_full.SetActive(true);
            hand_cup_dry.SetActive(true);
            yield return new WaitForSeconds(0.05f);
            hand_cup_dry.SetActive(false);
            cup_full.SetActive(false);
            hand_half_dry.SetActive(true);
            yield return new WaitForSeconds(0.05f);
            hand_half_dry.SetActive(false);
            hand_drank_dry.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            hand_half_dry.SetActive(true);
            hand_drank_dry.SetActive(false);
            face.SetActive(true);
            AudioManager.Instance.GetPlayByName("恐怖音效");
            yield return new WaitForSeconds(0.05f);
            hand_cup_dry.SetActive(true);
            hand_half_dry.SetActive(false);
            cup.SetActive(true);
            // Only the dry branch opens; the other branch ends with the cup visible again, which
            // restarts the loop.
            OnOpen();
        }
        else
        {
            hand_water.SetActive(false);
            cup_full.SetActive(true);
            hand_cup.SetActive(true);
            yield return new WaitForSeconds(0.05f);
            hand_cup.SetActive(false);
            cup_full.SetActive(false);
            hand_half.SetActive(true);
            yield return new WaitForSeconds(0.05f);
            hand_half.SetActive(false);
            hand_drank.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            hand_half.SetActive(true);
            hand_drank.SetActive(false);
            yield return new WaitForSeconds(0.05f);
            hand_cup.SetActive(true);
            hand_half.SetActive(false);
            cup.SetActive(true);
        }
    }

    /// <summary>
    /// Hides knifemask and button and saves, without calling BaseOpen.
    /// </summary>
    protected override void OnOpen()
    {
        knifemask.SetActive(false);
        button.SetActive(false);
        Save();
    }

    protected override void Load()
    {
        if (!GameManager.save)
        {
            return;
        }

        int isshow = PlayerPrefs.GetInt(savename);
        // Rebuilds the end state of the dry drink directly, without the animation.
        if (isshow == 1)
        {
            hand_water.SetActive(false);
            ShowDry();
            cup.SetActive(true);
            knifemask.SetActive(false);
            button.SetActive(false);
            face.SetActive(true);
        }
        else
        {
            // If neither item is held, the cup and hand_cup are shown in place of hand_water so
            // the loop can begin.
            if (!Knapsack.Instance.FindItemById(1033) && !Knapsack.Instance.FindItemById(1036))
            {
                hand_water.SetActive(false);
                cup.SetActive(true);
                hand_cup.SetActive(true);
            }
        }
    }
}
