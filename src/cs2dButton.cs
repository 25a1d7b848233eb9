using UnityEngine;

/// <summary>
/// A button on a sprite with a collider. A press sends MethodName to Receiver and a release sends
/// MethodNameUp, with Value when SendValue is set. While disabled it does nothing, so scripts turn
/// enabled off to lock input.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class cs2dButton : MonoBehaviour {

    public GameObject Receiver;
    public string MethodName;
    public string MethodNameUp;
    public bool SendValue;
    public int Value;

    void OnMouseDown()
    {
        Send(MethodName);
    }

    void OnMouseUp()
    {
        Send(MethodNameUp);
    }

    void Send(string method)
    {
        if (!enabled || string.IsNullOrEmpty(method))
            return;
        if (SendValue)
            Receiver.SendMessage(method, Value);
        else
            Receiver.SendMessage(method);
    }
}
