/*
 * A serializable parameterless UnityEvent whose three extra methods only log a fixed message to
 * the console.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Serializable lets Unity save and show this event in Inspector fields.
/// </summary>
[System.Serializable]
public class CustomEvent : UnityEvent
{
    public void OnMouseDown()
    {
        Debug.Log("Mouse Down");
    }

    public void OnMouseUp()
    {
        Debug.Log("Mouse Up");
    }

    public void OnCompleteActivity()
    {
        Debug.Log("Complete");
    }
}
