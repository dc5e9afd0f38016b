using System;
using UnityEngine.UI;

/// <summary>
/// Shows the line stored under a key, from the keys and lines set in the inspector.
/// </summary>
public class Dialog : MonoSingleton<Dialog>
{
    public string[] keys = new string[0];
    public string[] lines = new string[0];

    private Text text;

    protected override void Awake()
    {
        base.Awake();
        text = gameObject.AddComponent<Text>();
    }

    public void ShowDialogByKey(string key)
    {
        int i = Array.IndexOf(keys, key);
        if (i >= 0)
        {
            text.text = lines[i];
        }
    }
}
