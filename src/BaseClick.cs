using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A click on this object reaches OnClick. Subclasses keep their own Awake and Start.
/// </summary>
public abstract class BaseClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

    protected abstract void OnClick();
}
