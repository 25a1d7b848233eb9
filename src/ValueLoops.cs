using UnityEngine;

public class ValueLoops : MonoBehaviour {

    /// <summary>
    /// Holds the current bloom threshold, read from the Bloom component once at start.
    /// </summary>
    float trash;
    bool  maxValue;

    void Start () {
        trash = gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomThreshold;
    }
	/// <summary>
	/// Moves the threshold 0.02 per frame between about 0.4 and 0.7. At 60 fps one direction takes
	/// roughly 15 frames, so the speed follows the frame rate.
	/// </summary>
	void Update () {
        if (gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled)
        {
            if (maxValue)
            {
                trash -= 0.02f;
                gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomThreshold = trash;
                if (trash < 0.4f)
                {
                    maxValue = false;
                }
                Debug.Log("yes it is down");
            }

            else
            {
                trash += 0.02f;
                gameObject.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().bloomThreshold = trash;
                if (trash > 0.7f)
                {
                    maxValue = true;
                    Debug.Log("yes it is up");
                }
            }

        }
        
	}
}
