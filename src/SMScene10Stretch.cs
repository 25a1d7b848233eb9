/*
 * Sets up the stretching activity and its end-of-activity controls. Start uses
 * GameManager.Instance.ItemColorSelect as a 1-based index into the ImageCollection sprite tables
 * for the base slime, the bar and every splash child, then changes the banner ad. BtnCall slides
 * the result buttons in and shows a Unity ad the first time it runs. ResetItems returns the hands,
 * their dragging and the power meter to their starting state. The remaining handlers play a sound
 * and then change scene or open the store page.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// For first Activity stretching
/// </summary>
public class SMScene10Stretch : MonoBehaviour
{
    /// <summary>
    /// Becomes true on the first BtnCall, so the ad is shown only once per scene load.
    /// </summary>
    bool showAds;

    // Use this for initialization
    void Start()
    {
        Debug.Log(GameManager.Instance.ItemColorSelect - 1);
        // ItemColorSelect is 1-based: a value of 1 picks index 0, and 0 would index -1 and throw.
        GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = FindObjectOfType<ImageCollection>().BaseImage[GameManager.Instance.ItemColorSelect - 1];
        GameObject.Find("BarImage").GetComponent<Image>().sprite = FindObjectOfType<ImageCollection>().BreakImage[GameManager.Instance.ItemColorSelect - 1];
        for (int i = 0; i < GameObject.Find("MBMix5").transform.childCount; i++)
        {
            GameObject.Find("MBMix5").transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = FindObjectOfType<ImageCollection>().SplashImage[GameManager.Instance.ItemColorSelect - 1];
        }


        AdsHandler.Instance.RemoveBanner();
        AdsHandler.Instance.ShowBanner(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BtnCall()
    {
        // The buttons arrive in a staggered order: RestBtn at 1.5 s, Home at 2.5 s, Rate at 3 s,
        // then Back and Forward together at 3.5 s.
        GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(-5, -3, 0), 0.1f).SetDelay(1.5f);
        GameObject.Find("Home").transform.DOLocalMove(new Vector3(-3, -0.6f, 0), 1).SetDelay(2.5f);
        GameObject.Find("Rate").transform.DOLocalMove(new Vector3(-2, -0.6f, 0), 1).SetDelay(3f);
        GameObject.Find("Back").transform.DOLocalMove(new Vector3(-4, -0.6f, 0), 1).SetDelay(3.5f);
        GameObject.Find("Forward").transform.DOLocalMove(new Vector3(-1, -0.6f, 0), 1).SetDelay(3.5f);

        if (!showAds)
        {
            showAds = true;
            AdsHandler.Instance.ShowUnityAd();
        }
    }

    /// <summary>
    /// Moves RestBtn away, then restores the base sprite and scale. Both hands get their colliders
    /// and drag scripts back and return to x ±2.15, y -1. The power count and bar go back to zero.
    /// </summary>
    void ResetItems()
    {
        GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(0, -13, 0), 0.1f);
        GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = FindObjectOfType<ImageCollection>().BaseImage[GameManager.Instance.ItemColorSelect - 1];
        GameObject.Find("MBMix1").transform.DOScale(1f, .5f);
        GameObject.Find("Hand1").GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("Hand2").GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("Hand1").GetComponent<DragBounds1>().enabled = true;
        GameObject.Find("Hand2").GetComponent<DragBounds2>().enabled = true;
        GameObject.Find("Hand1").transform.localPosition = new Vector3(-2.15f, -1);
        GameObject.Find("Hand2").transform.localPosition = new Vector3(2.15f, -1);
        GameManager.Instance.countMaxPower = 0;
        GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(0, 0.1f);


    }
    public void Home()
    {
        SoundManager.PlaySfx("SlimePunch");
        // Index 0 is the first scene in the build settings.
        SceneManager.LoadScene(0);
    }

    public void Rate()
    {
        SoundManager.PlaySfx("SlimePunch");
        // Builds the store page address from the app's own identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void Back()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SlimeSelection");
    }
    public void NextActivity()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SMScene11stick");
    }
}
