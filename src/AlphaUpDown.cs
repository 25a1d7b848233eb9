/*
 * Pulses this object's sprite alpha forever between max and min. FadeAlphaDown and FadeAlphaUp
 * each step the alpha by 0.01 every 0.01 seconds, and each starts the other when it ends.
 */
using UnityEngine;
using System.Collections;

public class AlphaUpDown : MonoBehaviour {
    public float min;
    public float max;
    // Use this for initialization
    void Start () {
        StartCoroutine(FadeAlphaDown());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator FadeAlphaUp(){
        for(float i=min;i<max;i+=0.01f)
        {
            // The colour is always white with alpha i, so each step replaces any tint set
            // elsewhere.
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, i);
            yield return new WaitForSeconds(0.01f);
        }
        StartCoroutine(FadeAlphaDown());
    }
    IEnumerator FadeAlphaDown(){
        for(float i=max;i>min;i-=0.01f)
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, i);
            yield return new WaitForSeconds(0.01f);
        }
        StartCoroutine(FadeAlphaUp());
    }
}
