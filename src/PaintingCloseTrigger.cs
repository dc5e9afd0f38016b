/*
 * Fills a row of hidden pieces from the inventory. Each item in IDArray that
 * Knapsack.UserAndDestory accepts reveals the next inactive object in OpenGoArray and saves, and
 * revealing the last one opens the trigger. Save and Load store OpenGoArray through SaveHelp under
 * savename, and only when saving is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintingCloseTrigger : BaseTrigger
{
    public int[] IDArray;
    public GameObject[] OpenGoArray;

    private void Awake()
    {
        Load();
    }

    protected override void OnClick()
    {
        // One click can consume several listed items, because break only ends the search for a
        // free slot.
        foreach (var item in IDArray)
        {
            if (Knapsack.Instance.UserAndDestory(item))
            {
                for (int i = 0; i < OpenGoArray.Length; i++)
                {
                    if (!OpenGoArray[i].activeSelf)
                    {
                        OpenGoArray[i].SetActive(true);
                        AudioManager.Instance.GetPlayByAudioClip(Clip);
                        Save();
                        // Opening depends on the revealed slot being the last index, so slots are
                        // expected to fill in order.
                        if (i == OpenGoArray.Length - 1)
                        {
                            OnOpen();
                        }
                        break;
                    }
                }
            }
        }
    }

    protected override void OnOpen()
    {
        AudioManager.Instance.GetPlayByAudioClip(Clip);
        base.BaseOpen();
        Save();
    }

    protected override void Save()
    {
        if (!GameManager.save)
        {
            return;
        }
        SaveHelp.Save(savename, OpenGoArray);
    }

    protected override void Load()
    {
        if (!GameManager.save)
        {
            return;
        }
        string isshow = SaveHelp.Load(savename, OpenGoArray);
        // BaseOpen runs only when the loaded string is exactly "111", whatever the length of
        // OpenGoArray.
        if (isshow == "111")
        {
            base.BaseOpen();
        }
    }
}
