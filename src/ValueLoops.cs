/*
 * Moves the Bloom threshold on this object up and down while Bloom is enabled, by 0.02 per frame
 * between about 0.4 and 0.7.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ValueLoops : MonoBehaviour {

    float threshold;
    /// <summary>
    /// Starts false, so the threshold first rises from its starting value.
    /// </summary>
    bool  maxValue;

    void Start () {
        threshold = gameObject.GetComponent<Bloom>().bloomThreshold;
    }
	void Update () {
        if (gameObject.GetComponent<Bloom>().enabled)
        {
            if (maxValue)
            {
                threshold -= 0.02f;
                gameObject.GetComponent<Bloom>().bloomThreshold = threshold;
                // For example, from 0.5 the value climbs in 0.02 steps until it passes 0.7, then
                // falls until it is below 0.4. The step is applied per frame, so the speed of the
                // cycle follows the frame rate.
                if (threshold < 0.4f)
                {
                    maxValue = false;
                }
                Debug.Log("yes it is down");
            }

            else
            {
                threshold += 0.02f;
                gameObject.GetComponent<Bloom>().bloomThreshold = threshold;
                if (threshold > 0.7f)
                {
                    maxValue = true;
                    Debug.Log("yes it is up");
                }
            }

        }
        
	}
}
