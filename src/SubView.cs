using UnityEngine;

/// <summary>
/// A part of a view, shown and hidden by it.
/// </summary>
public class SubView : MonoBehaviour
{
    protected virtual void Awake() { }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
