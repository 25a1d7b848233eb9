/*
 * Complete calls the method named MethodName on Receiver's scripts through SendMessage.
 */
using UnityEngine;

public class AnimationComplete : MonoBehaviour {

    public GameObject Receiver;
    public string MethodName;

    public void Complete()
    {
        Receiver.SendMessage(MethodName);
    }
}
