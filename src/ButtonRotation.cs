using UnityEngine;

public class ButtonRotation : MonoBehaviour {
    public float rotationValue = -20f;
    public float time = 0.5f;
	// Use this for initialization
	void Start () {
        // Tilts the button by the opposite angle first, so the ping-pong swings across zero. With
        // -20 it starts at +20 and rocks to -20 and back, each leg taking time seconds.
        gameObject.transform.Rotate(new Vector3(0, 0, -rotationValue));
        iTween.RotateTo(gameObject, iTween.Hash("z", rotationValue, "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
