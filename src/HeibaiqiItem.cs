using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A two-sided piece: each OnClick flips heads and swaps its Image between the sprite it started
/// with and the one passed.
/// </summary>
public class HeibaiqiItem : MonoBehaviour
{
    public bool heads;

    private Sprite startSprite;
    private bool flipped;

    public void OnClick(Sprite sprite)
    {
        heads = !heads;
        flipped = !flipped;
        Image image = GetComponent<Image>();
        if (flipped)
        {
            startSprite = image.sprite;
            image.sprite = sprite;
        }
        else
        {
            image.sprite = startSprite;
        }
    }

    public void OnClickOpen(Transform grid)
    {
        grid.SetParent(transform);
        grid.localPosition = Vector3.zero;
        grid.gameObject.SetActive(true);
    }
}
