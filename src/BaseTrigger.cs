using UnityEngine;

/// <summary>
/// A puzzle that opens once: opening hides Close and shows Open, and is saved under savename.
/// </summary>
public abstract class BaseTrigger : BaseClick
{
    /// <summary>
    /// The inventory item this trigger takes; 0 means none.
    /// </summary>
    public int ID;
    public AudioClip Clip;
    [Tooltip("将被关闭的物体")]
    public GameObject[] Close;
    [Tooltip("将被设置出现的物体")]
    public GameObject[] Open;

    protected string savename
    {
        get { return "Trigger" + gameObject.name + ID; }
    }

    protected override void OnClick()
    {
    }

    protected void BaseOpen()
    {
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

    protected virtual void Save()
    {
        if (!GameManager.save)
        {
            return;
        }
        PlayerPrefs.SetInt(savename, 1);
    }

    protected virtual void Load()
    {
        if (!GameManager.save)
        {
            return;
        }
        if (PlayerPrefs.GetInt(savename) == 1)
        {
            BaseOpen();
        }
    }

    protected abstract void OnOpen();
}
