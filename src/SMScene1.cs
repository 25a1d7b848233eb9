/*
 * Loops an intro animation until the scene changes. Start plays the music and the SlimeMaker
 * sound, shows an ad, and starts three independent coroutine chains: a hand pressing the slime,
 * two hands pulling sticks out of it, and a hand poking random spots. Each chain starts a fresh
 * copy of itself at its end, so they repeat on separate timings. Every step looks up scene objects
 * by name, so objects with those names must exist in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// For intro animation
/// </summary>
public class SMScene1 : MonoBehaviour
{
    /// <summary>
    /// Animation frames for the two hand layers: 0 is rest, 1 is half-pressed and 2 is fully
    /// pressed. HandClick and HandclickUp read indices 0 to 2, so each array needs at least three
    /// sprites.
    /// </summary>
    public Sprite[] Hands;
    public Sprite[] Handsf;

    /// <summary>
    /// Holds only the latest marker spawned by Poking. Each pass overwrites it, and earlier markers
    /// stay under ClickSet.
    /// </summary>
    GameObject containInstance;
    public GameObject clickIns;

    private void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        SoundManager.PlayMusic("Bg");
        StartCoroutine(HandClick());
        StartCoroutine(StickySlime());
        StartCoroutine(Poking());
        GameObject.Find("SlimeMaker").GetComponent<AudioSource>().Play();


        AdsHandler.Instance.ShowChartbost();
    }

    void Update()
    {
    }

    /// <summary>
    /// One full press cycle runs 0.2 + 0.2 + 0.2 + 0.5 s here plus 0.3 + 0.2 + 1 s in HandclickUp,
    /// about 2.6 s, before HandClick starts again.
    /// </summary>
    IEnumerator HandClick()
    {
        yield return new WaitForSeconds(.2f);
        GameObject.Find("Hand").GetComponent<SpriteRenderer>().sprite = Hands[1];
        GameObject.Find("HandF").GetComponent<SpriteRenderer>().sprite = Handsf[1];
        yield return new WaitForSeconds(.2f);
        GameObject.Find("Hand").GetComponent<SpriteRenderer>().sprite = Hands[2];
        GameObject.Find("HandF").GetComponent<SpriteRenderer>().sprite = Handsf[2];
        // X and Y are tweened separately with an OutBack overshoot, so the slime swells past 1.2
        // before settling.
        GameObject.Find("MBMix3").transform.DOScaleY(1.2f, 1).SetEase(Ease.OutBack);
        GameObject.Find("MBMix3").transform.DOScaleX(1.2f, 1).SetEase(Ease.OutBack);
        // The MBMix4 overlay is made visible before it grows, and HandclickUp hides it again at
        // the end of the press.
        GameObject.Find("MBMix4").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("MBMix4").transform.DOScale(0.6f, .5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.2f);
        GameObject.Find("HandF").GetComponent<SpriteRenderer>().sprite = Handsf[2];
        yield return new WaitForSeconds(.5f);
        StartCoroutine(HandclickUp());
    }
    IEnumerator HandclickUp()
    {
        // Killing first keeps the swell to 1.2 from still running while the shrink back to 1
        // starts.
        GameObject.Find("MBMix3").transform.DOKill();
        GameObject.Find("MBMix3").transform.DOScaleY(1f, .5f).SetEase(Ease.Linear);
        GameObject.Find("MBMix3").transform.DOScaleX(1f, .5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.3f);
        GameObject.Find("HandF").GetComponent<SpriteRenderer>().sprite = Handsf[1];
        GameObject.Find("Hand").GetComponent<SpriteRenderer>().sprite = Hands[1];
        // Stops the 0.5 s grow to 0.6 so that it does not fight the 0.1 s shrink to 0.4.
        GameObject.Find("MBMix4").transform.DOKill();
        GameObject.Find("MBMix4").transform.DOScale(0.4f, .1f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.2f);
        GameObject.Find("MBMix4").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("Hand").GetComponent<SpriteRenderer>().sprite = Hands[0];
        GameObject.Find("HandF").GetComponent<SpriteRenderer>().sprite = Handsf[0];
        yield return new WaitForSeconds(1f);
        StartCoroutine(HandClick());
    }
    /// <summary>
    /// Each pass takes 1 + 0.25 + 2 s. Its longest tween, the 1.5 s delay plus 1 s, ends inside
    /// that span, so the passes do not pile up.
    /// </summary>
    IEnumerator StickySlime()
    {
        yield return new WaitForSeconds(1f);

        GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(-2.35f, -.09f, 0), 1f);
        // This second move on Hand1 starts 0.5 s into the 1 s first move, so the two tweens
        // overlap on the same transform for half a second.
        GameObject.Find("Hand1").transform.DOLocalMove(new Vector3(-2.35f, 1.35f, 0), 1f).SetDelay(0.5f);
        GameObject.Find("MBMix1").transform.DOScale(new Vector3(1.3f, 1.1f, 0), 1f).SetDelay(0.5f);
        GameObject.Find("Stick1").transform.DOScale(.4f, 1f).SetDelay(0.5f);
        GameObject.Find("MBMix1").transform.DOScale(new Vector3(1.5f, 1.2f, 0), 1f).SetDelay(1.5f);
        GameObject.Find("Stick1").transform.DOScale(0f, .5f).SetDelay(1.5f);

        yield return new WaitForSeconds(0.25f);

        GameObject.Find("Hand2").transform.DOLocalMove(new Vector3(2.37f, -.28f, 0), .5f);
        GameObject.Find("Hand2").transform.DOLocalMove(new Vector3(2.37f, .78f, 0), 1f).SetDelay(0.5f);
        GameObject.Find("Stick2").transform.DOScaleY(0.5f, 1f).SetDelay(0.5f);
        GameObject.Find("MBMix1").transform.DOScale(new Vector3(1.3f, 1.1f, 0), 1f).SetDelay(0.5f);
        GameObject.Find("Stick2").transform.DOScaleY(0f, 1f).SetDelay(1.5f);
        GameObject.Find("MBMix1").transform.DOScale(new Vector3(1.5f, 1.2f, 0), 1f).SetDelay(1.5f);

        yield return new WaitForSeconds(2f);
        StartCoroutine(StickySlime());
    }
    IEnumerator Poking()
    {
        yield return new WaitForSeconds(1f);

        // Random spot for the poke, with x between -1.8 and 2.7 and y between 0.55 and 2.13.
        Vector3 pos = new Vector3(Random.Range(-1.8f, 2.7f), Random.Range(0.55f, 2.13f), 0f);
        containInstance = Instantiate(clickIns, pos, Quaternion.identity, GameObject.Find("ClickSet").transform);
        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 0.5f);
        // The same vector is then reapplied as a local position, so the marker sits relative to
        // ClickSet. HandPress moves to it in local space as well.
        containInstance.transform.localPosition = pos;

        GameObject.Find("HandPress").transform.DOLocalMove(pos, 0.5f);
        // HandPress leaves after 0.7 s and is back at (2, 2) by 1 s. That matches the wait below,
        // so each 2 s poke begins from the resting spot.
        GameObject.Find("HandPress").transform.DOLocalMove(new Vector3(2, 2, 0), 0.3f).SetDelay(0.7f);
        containInstance.transform.DOScale(0.5f, .5f).SetDelay(0.5f);

        yield return new WaitForSeconds(1f);
        StartCoroutine(Poking());
    }
    /// <summary>
    /// Waits 1.2 s in total, then loads SMScene2.
    /// </summary>
    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(.2f);
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("SMScene2");
    }
}
