/*
 * A tile-matching puzzle that opens when at most one tile of itemArray differs from boolArray. A
 * press checks first, then either opens and places grid on the pressed tile or applies OnClick to
 * that tile. The pressed index is saved in PlayerPrefs, so Load can put grid back and reopen.
 */
using UnityEngine;

public class PaintingTrigger : BaseTrigger
{
    public HeibaiqiItem[] itemArray;
    public bool[] boolArray;
    public Transform grid;
    private bool isOpen;
    private string str;
    public Sprite backSprite;
    public AudioClip clipOpen;

    private void Awake()
    {
        if (GameManager.save)
        {
            Load();
        }
    }

    protected override void OnClick()
    {
    }

    public void OnClick(int num)
    {
        // Once the puzzle is open, further presses are ignored.
        if (isOpen)
        {
            return;
        }
        AudioManager.Instance.GetPlayByAudioClip(Clip);
        // Check uses the state before this press and does not look at num.
        if (Check())
        {
            isOpen = true;
            str = num.ToString();
            OnOpen();
            itemArray[num].OnClickOpen(grid);
        }
        else
        {
            itemArray[num].OnClick(backSprite);
        }
    }

    private bool Check()
    {
        int wrongCount = 0;
        for (int i = 0; i < boolArray.Length; i++)
        {
            // For example, one mismatching tile still passes, but a second one returns false
            // straight away.
            if (itemArray[i].heads != boolArray[i])
            {
                wrongCount++;
            }
            if (wrongCount > 1)
            {
                return false;
            }
        }
        return true;
    }

    protected override void OnOpen()
    {
        AudioManager.Instance.GetPlayByAudioClip(clipOpen);
        base.BaseOpen();
        if (GameManager.save)
        {
            Save();
        }
    }

    protected override void Save()
    {
        // The key joins "Trigger", the object name and ID, and str holds the index of the pressed
        // tile.
        PlayerPrefs.SetString("Trigger" + gameObject.name + ID, str);
    }

    protected override void Load()
    {
        string loadstr = PlayerPrefs.GetString("Trigger" + gameObject.name + ID);
        // GetString returns an empty string for a missing key, which means the puzzle was never
        // opened.
        if (loadstr == string.Empty)
        {
            return;
        }
        int num = int.Parse(loadstr);
        grid.SetParent(itemArray[num].transform);
        grid.localPosition = Vector3.zero;
        grid.gameObject.SetActive(true);
        // Parenting grid to the tile and zeroing its localPosition snaps grid onto that tile;
        // reparenting afterwards keeps that world position.
        grid.SetParent(transform.parent);
        base.BaseOpen();
    }
}
