using UnityEngine;

/// <summary>
/// A splash piece that falls down out of view once Drop is called.
/// </summary>
public class FallingScreen : MonoBehaviour {

    public float gravity = 9.8f;
    float speed;
    bool falling;

    public void Drop()
    {
        speed = 0;
        falling = true;
    }

    void Update () {
        if (falling)
        {
            speed += gravity * Time.deltaTime;
            transform.position = transform.position - new Vector3(0, speed * Time.deltaTime, 0);
            // Stops once the piece is below the bottom of the camera's view.
            if (transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize - 2)
                falling = false;
        }
    }
}
