using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's objects, frames and PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in a new scene with nothing saved, as the game does.
/// </summary>
public abstract class RoomTest
{
    protected RoomTest()
    {
        SceneManager.LoadScene("Test");
        PlayerPrefs.DeleteAll();
        GameManager.save = true;
        Time.timeScale = 1;
        ShowAdPlacementContent.result = ShowResult.Finished;
    }

    protected static GameObject Go(string name, bool active = true, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Sets the component up while its object is inactive, as the inspector does, then wakes it.
    /// </summary>
    protected static T Make<T>(string name, Action<T> setup, Transform parent = null) where T : Component
    {
        GameObject go = Go(name, false, parent);
        T component = go.AddComponent<T>();
        setup(component);
        go.SetActive(true);
        return component;
    }

    protected static void Click(BaseClick target)
    {
        target.OnPointerClick(new PointerEventData());
    }

    protected static void Hold(int id)
    {
        Knapsack.Instance.GetItemByID(id);
    }
}
