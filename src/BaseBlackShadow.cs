/*
 * Shows a one-time overlay. On first Start it plays a clip, records in PlayerPrefs that it was
 * shown, and fades out after showLengthTime. Later, the saved flag, read back only when
 * GameManager.save is set, makes it deactivate immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 通用黑幕 （广告停止）
/// </summary>
public class BaseBlackShadow : MonoBehaviour
{
    //显示时长
    public float showLengthTime;
    public AudioClip clip;
    public bool hasShow;
    public int blackShadowSaveID;
    private CanvasGroup cg;
    void Awake()
    {
        cg = gameObject.AddComponent<CanvasGroup>();
        // Lets clicks pass through the overlay while it is visible.
        cg.blocksRaycasts =false;
        if (GameManager.save) Load();
    }

    // Start is called before the first frame update
    void Start()
    {
        ShowDarkShadow();
    }
    protected virtual void ShowDarkShadow()
    {
        if (hasShow )
        {
            gameObject.SetActive(false);
            return;
        }     
        AudioManager.Instance.GetPlayByAudioClip(clip);
        hasShow = true;
        Save();
        StartCoroutine(AutoClose());
    
    }

    protected IEnumerator AutoClose()
    {
        yield return new WaitForSeconds(showLengthTime);
        // Alpha drops 0.05 per frame, so a fully opaque group fades out in about 20 frames.
        while (cg.alpha > 0)
        {
            cg.alpha -= 0.05f;
            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }
    protected void Save()
    {
        // The key is the prefix plus the id, so id 3 gives "BlackShadow3"; Load treats only a
        // stored 1 as shown.
        PlayerPrefs.SetInt("BlackShadow" + blackShadowSaveID, 1);
    }
    protected void Load()
    {
        int b = PlayerPrefs.GetInt("BlackShadow" + blackShadowSaveID);
        if (b == 1)
        {
            hasShow = true;
        }
    }
    protected void Show()
    {
        cg.alpha = 1;
    }
    protected void Hide()
    {
        cg.alpha = 0;
    }
}
