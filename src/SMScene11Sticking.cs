/*
 * Runs the sticking activity, driven by taps. While isClickSpawn is true, Update raycasts each
 * click. A hit on Box1 or Box2 drops a marker, sends a hand down and back up, squashes the slime,
 * toggles the jelly effect and adds one to the progress count. The tween callbacks clear the busy
 * flag for each side and toggle the jelly component on and off. Once the count reaches 30, the
 * next click clears the markers and calls BtnCall. ResetItems reopens the activity, and Escape
 * leaves it at any time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// For 2nd Activity sticky
/// </summary>
public class SMScene11Sticking : MonoBehaviour
{
    /// <summary>
    /// Marker prefab cloned on each accepted tap. It needs a SpriteRenderer.
    /// </summary>
    public GameObject clickIns;
    public GameObject ins;
    GameObject genInstance;
    GameObject containInstance;


    /// <summary>
    /// Gates all tap handling. It is cleared once the activity ends and set again by ResetItems.
    /// </summary>
    bool isClickSpawn;
    /// <summary>
    /// Accepted taps, from 0 up to 30. It drives the progress bar.
    /// </summary>
    int count;



    /// <summary>
    /// Indexed by ItemColorSelect - 1, like the ImageCollection tables.
    /// </summary>
    public Sprite[] SingleFinger;
    public Sprite[] MultiFinger;

    /// <summary>
    /// Busy flag for each side. Box1 uses isSingleClick and Box2 uses isDoubleClick, and a side
    /// ignores taps until its slime tween completes.
    /// </summary>
    bool isSingleClick;
    bool isDoubleClick;

    bool showAds;

    // Use this for initialization
    void Start()
    {
        GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = FindObjectOfType<ImageCollection>().BaseImage[GameManager.Instance.ItemColorSelect - 1];
        isClickSpawn = true;

        AdsHandler.Instance.RemoveBanner();
        AdsHandler.Instance.ShowBanner(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (isClickSpawn)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // The z value is zeroed so that markers and hand targets lie on the z = 0 plane.
                mousePos.z = 0;
                // The ray reaches 100 units. Clicks that hit no collider within that distance do
                // nothing.
                if (Physics.Raycast(ray, out hit, 100))
                {
                    // This check runs before the busy flags. With count at 30, any hit, even on a
                    // busy side, ends the activity. For example, tap 30 fills the bar to 1 and tap
                    // 31 clears up and calls BtnCall.
                    if (count < 30)
                    {
                        Debug.Log(" " + hit.collider.name);
                        Debug.Log(mousePos);

                        if (hit.collider.name == "Box1")
                        {
                            if (!isSingleClick)
                            {
                                isSingleClick = true;
                                // Parented to ClickSet so that the end-of-activity loop can remove
                                // all markers together.
                                containInstance = Instantiate(clickIns, mousePos, Quaternion.identity, GameObject.Find("ClickSet").transform);
                                containInstance.GetComponent<SpriteRenderer>().sprite = MultiFinger[GameManager.Instance.ItemColorSelect - 1];
                                containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 0.5f);
                                // Hand2 lands in 0.5 s and turns the jelly effect on, then rises
                                // 1.4 units over 1 s and turns it off.
                                GameObject.Find("Hand2").transform.DOLocalMove(mousePos, 0.5f).OnComplete(JellyMove);
                                GameObject.Find("Hand2").transform.DOLocalMove(new Vector3(mousePos.x, mousePos.y + 1.4f, 0), 1f).SetDelay(0.5f).OnComplete(JellyOff);

                                containInstance.GetComponent<SpriteRenderer>().sortingOrder = 67;
                                containInstance.transform.DOScaleY(0.7f, 1).SetDelay(0.5f);
                                GameObject.Find("MBMix1").transform.DOScale(new Vector3(1.3f, 1.1f, 0), 1f).SetDelay(0.5f);
                                GameObject.Find("sticky").GetComponent<AudioSource>().PlayDelayed(0.5f);

                                containInstance.transform.DOScale(0f, 1f).SetDelay(1.5f);
                                // Completes 2.5 s after the tap, and only then can Box1 accept
                                // another tap.
                                GameObject.Find("MBMix1").transform.DOScale(new Vector3(1.5f, 1.2f, 0), 1f).SetDelay(1.5f).OnComplete(SingleClickActive);
                                count++;
                                // Uses float division, so 15 taps fill the bar to 0.5.
                                GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(count / 30f, .5f);
                            }

                        }
                        else if (hit.collider.name == "Box2")
                        {
                            if (!isDoubleClick)
                            {
                                isDoubleClick = true;

                                containInstance = Instantiate(clickIns, mousePos, Quaternion.identity, GameObject.Find("ClickSet").transform);
                                containInstance.GetComponent<SpriteRenderer>().sprite = SingleFinger[GameManager.Instance.ItemColorSelect - 1];
                                containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 0.5f);
                                // As on the other half, the jelly effect turns on when the hand
                                // lands and off once it has pulled away.
                                GameObject.Find("Hand1").transform.DOLocalMove(mousePos, 0.5f).OnComplete(JellyMove);
                                // On this side the hand rises 2 units instead of 1.4.
                                GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(mousePos.x, mousePos.y + 2, 0), 1f).SetDelay(0.5f).OnComplete(JellyOff);
                                GameObject.Find("MBMix1").transform.DOScale(new Vector3(1.3f, 1.1f, 0), 1f).SetDelay(0.5f);
                                GameObject.Find("sticky").GetComponent<AudioSource>().PlayDelayed(0.5f);

                                containInstance.transform.DOScale(0.5f, 1).SetDelay(0.5f);
                                containInstance.transform.DOScale(0f, 0.5f).SetDelay(1.5f);
                                GameObject.Find("MBMix1").transform.DOScale(new Vector3(1.5f, 1.2f, 0), 1f).SetDelay(1.5f).OnComplete(DoubleClickActive);
                                count++;
                                GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(count / 30f, .5f);

                            }
                        }
                    }
                    else
                    {
                        isClickSpawn = false;
                        // Destroy takes effect at the end of the frame, so childCount stays fixed
                        // while this loop runs and every child is removed.
                        for (int i = 0; i < GameObject.Find("ClickSet").transform.childCount; i++)
                        {
                            Destroy(GameObject.Find("ClickSet").transform.GetChild(i).gameObject);
                        }

                        BtnCall();
                    }

                }
            }
        }
        // Checked every frame, even after the activity ends. GetKey stays true while the key is
        // held.
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("SlimeSelection");
        }
    }

    void SingleClickActive()
    {
        isSingleClick = false;
    }

    void DoubleClickActive()
    {
        isDoubleClick = false;
    }

    /// <summary>
    /// Both hands toggle the same component on MBMix3. When their tweens overlap, whichever
    /// JellyOff runs first turns the effect off for both.
    /// </summary>
    void JellyMove()
    {
        GameObject.Find("MBMix3").GetComponent<_2dxFX_Jelly>().enabled = true;
    }
    void JellyOff()
    {
        GameObject.Find("MBMix3").GetComponent<_2dxFX_Jelly>().enabled = false;
    }

    /// <summary>
    /// Same staggered slide-in as the stretch screen, with RestBtn at 1.5 s, Home at 2.5 s, Rate at
    /// 3 s and Back at 3.5 s.
    /// </summary>
    public void BtnCall()
    {
        GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(-5, -3, 0), 0.1f).SetDelay(1.5f);
        GameObject.Find("Home").transform.DOLocalMove(new Vector3(-2, -0.6f, 0), 1).SetDelay(2.5f);
        GameObject.Find("Rate").transform.DOLocalMove(new Vector3(-1, -0.6f, 0), 1).SetDelay(3f);
        GameObject.Find("Back").transform.DOLocalMove(new Vector3(-3, -0.6f, 0), 1).SetDelay(3.5f);



        if (!showAds)
        {
            showAds = true;
            AdsHandler.Instance.ShowUnityAd();
        }
    }

    /// <summary>
    /// Moves the hands back and empties the bar. It resets count and isClickSpawn so that taps are
    /// handled again. The busy flags and any markers are left as they are.
    /// </summary>
    void ResetItems()
    {
        GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(0, -13, 0), 0.1f);

        GameObject.Find("Hand1").transform.localPosition = new Vector3(-2.15f, -1);
        GameObject.Find("Hand2").transform.localPosition = new Vector3(2.15f, -1);

        GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(0, 0.1f);
        count = 0;
        isClickSpawn = true;


    }

    public void NextActivity()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SMScene11stick");
    }
    public void Home()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene(0);
    }

    public void Rate()
    {
        SoundManager.PlaySfx("SlimePunch");
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void Back()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SlimeSelection");
    }
}
