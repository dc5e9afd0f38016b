/*
 * Plays a timed sequence when pressed. One numPrefab per sprite appears half a second apart, each
 * with the sound named like its sprite, while the wave shows and the handle spins once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusicNumGame : MonoBehaviour
{
    public GameObject numPrefab;
    private Button button;
    public Sprite[] spriteArray;
    public GameObject wave;
    public GameObject handle;
    /// <summary>
    /// Starts below zero so the first click is accepted.
    /// </summary>
    private float timer = -1;

    private void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    private void Update()
    {
        timer -= Time.deltaTime;
    }

    public void OnClick()
    {
        if (timer < 0)
        {
            // The cooldown covers the whole sequence, e.g. four sprites give 3 + 4 × 0.5 = 5 s.
            timer = 3 + spriteArray.Length * 0.5f;
            StopAllCoroutines();
            StartCoroutine(ShowNum());
            handle.transform.DORotate(new Vector3(0, 0, 360), 3, RotateMode.FastBeyond360);
        }
    }

    private IEnumerator ShowNum()
    {
        wave.SetActive(true);
        foreach (var item in spriteArray)
        {
            GameObject go = Instantiate(numPrefab, transform, false);
            // Each spawned number removes itself 4 s after it appears.
            Destroy(go, 4);
            go.GetComponent<Image>().sprite = item;
            AudioManager.Instance.GetPlayByName(item.name);
            yield return new WaitForSeconds(0.5f);
        }
        wave.SetActive(false);
    }
}
