/*
 * Turns a mouse drag on one hand into a pull on a stretch meter. A press stores the grab offset
 * and the p1 to p2 span. Each drag frame pins the hand to BoundOn on the chosen axis, mirrors
 * Hand2 when pinned on Y, and calls inDrag. inDrag sets LayerForStretch's x scale from the hand's
 * distance to p1 and turns the Needle to the matching band. A pull that passes the arming band and
 * then reaches the far band adds a point to GameManager.countMaxPower, and the point that takes it
 * above 3 ends the stretch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// For outside boundries.
/// Also you can use it with box collider.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragBounds1 : MonoBehaviour
{
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;
    Vector3 screenPoint;
    /// <summary>
    /// Object position minus the cursor's world point at press time; adding it back on drag keeps
    /// the grab point under the cursor instead of snapping the hand to it.
    /// </summary>
    Vector3 offset;

    public bool BoundonX, BoundonY;
    public Vector3 BoundOn;
    public Vector2 ClampValueOnY;

    public bool isOnDownSoundPlay;
    public AudioClip mouseDownItemSound;


    bool start = false;
    bool end = false;
    public Vector3 initialMousePos, endMousePos;
    Vector3 v3Pos, distMain, newDist;
    float ratios;
    public GameObject p1;
    public GameObject p2;
    /// <summary>
    /// The p1 to p2 span, refreshed on each press and used as the divisor in inDrag, so p1 and p2
    /// must be apart.
    /// </summary>
    float dist;
    bool fullPower;
    public GameObject LayerForStretch;

    void Start()
    {

        if (mouseDownItemSound != null)
        {
            // OnMouseDown and OnMouseUp fetch this AudioSource whenever isOnDownSoundPlay is set,
            // so that flag needs a clip assigned here.
            gameObject.AddComponent<AudioSource>();
        }
    }

    private void OnMouseDown()
    {

       
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
        SoundManager.PlaySfx("Click1");
        if (transform.name=="Mold")
        {
            GameObject.Find("MShadow").GetComponent<SpriteRenderer>().enabled=false;
            gameObject.transform.Rotate(new Vector3(0,0, 45));

        }
        BeldatoCodeblock();
        if (isOnDownSoundPlay)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(mouseDownItemSound);
        }

    }

    private void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        

        // Zero means unset and falls back to 0 to 3.5; otherwise x is the lower and y the upper
        // bound for the hand's y.
        if (ClampValueOnY == Vector2.zero)
        {
            curPosition.y = Mathf.Clamp(curPosition.y, 0.0f, 3.5f);
        }
        else
        {
            curPosition.y = Mathf.Clamp(curPosition.y, ClampValueOnY.x, ClampValueOnY.y);
        }

        // A zero BoundOn leaves the hand where it is while ActionMoveEvent still fires. If both
        // flags are set, both pins apply and inDrag runs twice in the frame.
        if (!BoundOn.Equals(Vector3.zero))
        {
            if (BoundonX)
            {
                curPosition.x = BoundOn.x;
                transform.position = curPosition;
                Debug.Log("move");

                inDrag();

            }
            if (BoundonY)
            {
                curPosition.y = BoundOn.y;
                transform.position = curPosition;

                // Hand2 follows at (-x, y), mirrored across x = 0, with z set to 0.
                GameObject.Find("Hand2").transform.position = new Vector2(-1 * curPosition.x, curPosition.y);
                inDrag();

            }
            
            
            
        }

        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
    }

    private void OnMouseUp()
    {

        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
        Debug.Log("pos y " + transform.position.y);

        if (isOnDownSoundPlay)
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }
    }

    void BeldatoCodeblock()
    {
        dist = Vector3.Distance(p2.transform.position, p1.transform.position);
    }

    void inDrag()
    {
        Vector3 dir = gameObject.transform.position - p1.transform.position;
        // The x offset from p1 as a fraction of the span, minus 0.1, becomes the layer's x scale.
        // The bands below are negative, so this hand pulls left of p1. Example: dist 4 and dir.x
        // -2.4 give -0.1 - 0.6 = -0.7.
        LayerForStretch.transform.localScale = new Vector2(-0.1f + dir.x / dist, 1);


        // Bands are tested in order, and a shared edge goes to the earlier one. -0.7 falls through
        // to the -0.6 to -0.8 band (needle -15, armed). Values strictly between -0.2 and -0.3
        // match nothing and start no new needle tween.
        if (LayerForStretch.transform.localScale.x>= -0.2f)
        {
            GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0f, 90), 1f).SetEase(Ease.Linear);
        }
        else if (LayerForStretch.transform.localScale.x <= -0.3f && LayerForStretch.transform.localScale.x >= -0.4f)
        {
            GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0f, 65), 1f).SetEase(Ease.Linear);
        }
        else if (LayerForStretch.transform.localScale.x <= -0.4f && LayerForStretch.transform.localScale.x >= -0.6f)
        {
            GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0f, 35), 1f).SetEase(Ease.Linear);
        }
        else if (LayerForStretch.transform.localScale.x <= -0.6f && LayerForStretch.transform.localScale.x >= -0.8f)
        {
            GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0f, -15), 1f).SetEase(Ease.Linear);
            fullPower = true;
        }

        else if (LayerForStretch.transform.localScale.x <= -0.8f && LayerForStretch.transform.localScale.x >= -1.1f)
        {
            GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0f, -50), 1f).SetEase(Ease.Linear);
        }
        else if (LayerForStretch.transform.localScale.x <= -1.1f)
        {
            GameObject.Find("Needle").transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0f, -90), 1f).SetEase(Ease.Linear);
            if (fullPower)
            {
                fullPower = false;
                // The count is shared by both hands through the singleton. The bar fills in
                // quarters, so the third point tweens it to 0.75.
                GameManager.Instance.countMaxPower++;
                GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount((float)GameManager.Instance.countMaxPower/4,0.5f);

                if (GameManager.Instance.countMaxPower==2)
                {
                    // ItemColorSelect is read as 1-based here, so its default of 5 picks element
                    // 4.
                    GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = FindObjectOfType<ImageCollection>().StretchImage[GameManager.Instance.ItemColorSelect-1];
                }

                // The point that lifts the count above 3 ends the stretch. The MBMix5 pieces
                // appear and drop, and MBMix1 gets its break sprite. Both hands lose their drag
                // script and collider and are placed at ±2.15, -1, then BtnCall runs on the
                // SMScene10Stretch found in the scene.
                if (GameManager.Instance.countMaxPower > 3)
                {
                    Debug.Log("Slime break");
                    for (int i=0;i< GameObject.Find("MBMix5").transform.childCount;i++)
                    {
                        GameObject.Find("MBMix5").transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;

                        GameObject.Find("MBMix5").transform.GetChild(i).GetComponent<FallingScreen>().Drop();
                    }
                    GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = FindObjectOfType<ImageCollection>().BreakImage[GameManager.Instance.ItemColorSelect-1];
                    GameObject.Find("Hand1").GetComponent<DragBounds1>().enabled = false;
                    GameObject.Find("Hand2").GetComponent<DragBounds2>().enabled = false;
                    GameObject.Find("Hand1").GetComponent<BoxCollider>().enabled = false;
                    GameObject.Find("Hand2").GetComponent<BoxCollider>().enabled = false;
                    GameObject.Find("Hand1").transform.localPosition = new Vector3(-2.15f, -1f);
                    GameObject.Find("Hand2").transform.localPosition = new Vector3(2.15f, -1f);
                    FindObjectOfType<SMScene10Stretch>().BtnCall();
                }
            }
            
        }
    }

/// <summary>
/// Shows the stretch layer's sprite, and NotVisibleLayer hides it; neither touches its scale.
/// </summary>
void VisibleLayer()
    {
        LayerForStretch.GetComponent<SpriteRenderer>().enabled = true;

    }
    void NotVisibleLayer()
    {
        LayerForStretch.GetComponent<SpriteRenderer>().enabled =false;
    }
}
