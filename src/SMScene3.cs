/*
 * Runs a step-by-step slime-making scene. GameManager.Instance.ItemShapeSelect picks a shape set
 * whose items slide in one at a time with DOTween, and the glue and wash tap handlers move the
 * sequence on through CallingNextItems once their counters finish. The colour panel opens either
 * from CallingNextItems at the set's colour step or from Update when the shaving cream is full.
 * Picking a bottle swaps sprites by the chosen index, ColorDrop pours it and brings in the mixing
 * hand, and mixing taps step through the Mixanim frames until HandHitCount reaches 8. The shared
 * isclick flag serialises glue, wash and colour clicks, while ShaveClick and handHits gate their
 * own steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;

public class SMScene3 : MonoBehaviour
{
    /// <summary>
    /// One shape set's items in the order they appear; MyItemsSequance is indexed by
    /// ItemShapeSelect - 1 and Items by num.
    /// </summary>
    [System.Serializable]
    public struct ShapesItem
    {
        public GameObject[] Items;
    }
    public ShapesItem[] MyItemsSequance;
    /// <summary>
    /// Index of the item currently brought in from the selected set; Start moves Items[0], and
    /// CallingNextItems pre-increments it, so its first call handles Items[1].
    /// </summary>
    int num;

    /// <summary>
    /// Counts calls to CallGlue; only the second one starts the glue hand's tween.
    /// </summary>
    int count;
    int clickGlueCount;
    int clickcountWash;
    int clickcountShave;

    /// <summary>
    /// Shared lock for glue, wash and colour-bottle clicks: while it is set those handlers do
    /// nothing, until their coroutine or PanelOn clears it.
    /// </summary>
    bool isclick;
    /// <summary>
    /// True while cream is being sprayed; Update grows BSHCream only while this is set.
    /// </summary>
    bool ShaveClick;

    public Sprite[] shavingCreamImage; 
    public GameObject ColorPanel;
    public Sprite[] ColorBotle;
    public Sprite[] ColorSplash; 
    public Sprite[] SemiFinalLayer; 
    public Sprite[] FinalLayer;
    public Color[] ColorGradient;
    /// <summary>
    /// Index into Mixanim, raised by HandHit and ChangeImage; at 8 or more HandHit ends mixing
    /// instead of advancing.
    /// </summary>
    int HandHitCount;
    public Sprite[] Mixanim;
    bool handHits;
    // Start is called before the first frame update
    void Start()
    {
        HandHitCount = 0;
        count = 0;
        clickGlueCount = 0;
        isclick = false;
        ShaveClick = false;
        // ItemShapeSelect is 1-based, so a value of 2 slides in MyItemsSequance[1].Items[0].
        MyItemsSequance[GameManager.Instance.ItemShapeSelect - 1].Items[0].transform.DOLocalMove(new Vector2(3.5f, 1.5f), 1f);
    }
  /// <summary>
  /// Advances num, then either slides the next item of the selected set to the right (3.5, 1.5) or
  /// left (-2.5, 1.5), or opens the colour panel instead at the set's colour step: num 3 for sets 2
  /// and 3, num 4 for set 4. Set 1 never opens the panel here.
  /// </summary>
  public void CallingNextItems()
    {
        num++;
        if (GameManager.Instance.ItemShapeSelect == 1)
        {
            // For set 1, items 1, 2 and 4 arrive on the right and items 3 and 5 on the left; any
            // other num moves nothing.
            if (num == 1 || num == 2 || num == 4)
                MyItemsSequance[GameManager.Instance.ItemShapeSelect - 1].Items[num].transform.DOLocalMove(new Vector2(3.5f, 1.5f), 1f);
            else if (num == 3 || num == 5)
                MyItemsSequance[GameManager.Instance.ItemShapeSelect - 1].Items[num].transform.DOLocalMove(new Vector2(-2.5f, 1.5f), 1f);
        }
        else
             if (GameManager.Instance.ItemShapeSelect == 2)
        {
            // For sets 2 and 3 the third call opens the panel in place of moving Items[3]; every
            // other num still indexes Items[num].
            if (num == 3)
            {
                ColorPanel.SetActive(true);
            }
            else
                MyItemsSequance[GameManager.Instance.ItemShapeSelect - 1].Items[num].transform.DOLocalMove(new Vector2(3.5f, 1.5f), 1f);
        }
        else
            if (GameManager.Instance.ItemShapeSelect == 3)
        {
                if (num == 3)
                {
                    ColorPanel.SetActive(true);
                }
                else
                MyItemsSequance[GameManager.Instance.ItemShapeSelect - 1].Items[num].transform.DOLocalMove(new Vector2(3.5f, 1.5f), 1f);
            
        }
        else
            if (GameManager.Instance.ItemShapeSelect == 4)
        {
            // Set 4 brings item 1 in from the left and items 2 and 3 from the right, then opens
            // the panel on the fourth call.
            if (num == 4)
            {
                ColorPanel.SetActive(true);
            }
            else
                if (num == 1)
                MyItemsSequance[GameManager.Instance.ItemShapeSelect - 1].Items[num].transform.DOLocalMove(new Vector2(-2.5f, 1.5f), 1f);
            else
                MyItemsSequance[GameManager.Instance.ItemShapeSelect - 1].Items[num].transform.DOLocalMove(new Vector2(3.5f, 1.5f), 1f);

        }
    }

    // Update is called once per frame
    void Update()
    {
        // While spraying, BSHCream is set each frame to its lossy scale plus 0.006 on both axes
        // until its local x scale reaches 1. Then the can slides off, its button is disabled, the
        // colour panel opens and ShaveClick is cleared.
        if (ShaveClick)
        {
            if(GameObject.Find("BSHCream").transform.localScale.x<1)
                GameObject.Find("BSHCream").transform.localScale = new Vector2 (GameObject.Find("BSHCream").transform.lossyScale.x + 0.006f, GameObject.Find("BSHCream").transform.lossyScale.y + 0.006f);
            else
            {
                GameObject.Find("SHCream").transform.DOLocalMove(new Vector2(-12, 0), 1f).SetDelay(0.5f);
                GameObject.Find("SHCream").GetComponent<cs2dButton>().enabled = false;
                ColorPanel.SetActive(true);
                ShaveClick = false;
            }
        }   
    }
    public void CallGlue()
    {
        // The glue hand's DOTweenAnimation plays only on the second call; later calls only raise
        // count.
        count++;
        if (count == 2)
        {
            GameObject.Find("GlueHand").GetComponent<DOTweenAnimation>().DOPlay();
        }
    }
    /// <summary>
    /// Each accepted click scales BGlue to 0.25 × clickGlueCount (0.25, then 0.5), rocks the hand
    /// and plays the particles. The button stays off for 2 seconds so pours cannot overlap. The
    /// second pour sends the hand away and advances the sequence.
    /// </summary>
    IEnumerator GlueHandClick()
    {

        if (!isclick)
        {
            isclick = true;
            clickGlueCount++;
            GameObject.Find("GlueHand").GetComponent<cs2dButton>().enabled = false;
            // Two pours finish the glue step; later clicks still raise the counter and turn the
            // button off, but skip this block and free the lock again.
            if (clickGlueCount < 3)
            {
                GameObject.Find("BGlue").transform.DOScale(0.25f * clickGlueCount, 0.5f).SetDelay(0.15f);
                GameObject.Find("GlueHand").transform.DORotate(new Vector3(0, 0, 20), 0.2f, RotateMode.FastBeyond360).SetLoops(4, LoopType.Yoyo);
                GameObject.Find("GlueParticle").GetComponent<ParticleSystem>().Play();
                SoundManager.PlaySfx("Glue");
                if (clickGlueCount == 2)
                {
                    GameObject.Find("GlueHand").transform.DOLocalMove(new Vector2(-12, 0), 1f).SetDelay(1.5f);
                    CallingNextItems();
                    Debug.Log("Complete");
                }

                yield return new WaitForSeconds(2f);
                isclick = false;
                GameObject.Find("GlueHand").GetComponent<cs2dButton>().enabled = true;
            }
            else
                isclick = false;
        }
    }
    /// <summary>
    /// Same pattern as the glue step, with three sprays: BHWash scales to 0.33, 0.66 and 0.99. The
    /// third spray sends the hand off to the right and advances the sequence, and the lock is held
    /// for 1 second per spray.
    /// </summary>
    IEnumerator HandWashClick()
    {

        if (!isclick)
        {
            isclick = true;
            clickcountWash++;
            GameObject.Find("HWHand").GetComponent<cs2dButton>().enabled = false;
            if (clickcountWash < 4)
            {
                GameObject.Find("HWHand").transform.DORotate(new Vector3(0, 0, 10), 0.4f, RotateMode.FastBeyond360).SetLoops(6, LoopType.Yoyo).SetEase(Ease.InOutQuart);
                GameObject.Find("BHWash").transform.DOScale(0.33f*clickcountWash, 0.5f).SetDelay(0.5f);
                GameObject.Find("HWHand").GetComponent<Animator>().SetTrigger("Spray1");
                GameObject.Find("HWPart").GetComponent<ParticleSystem>().Play();
                SoundManager.PlaySfx("oil");
                if (clickcountWash == 3)
                {
                    GameObject.Find("HWHand").transform.DOLocalMove(new Vector2(12, 0), 1f).SetDelay(1.5f);
                    CallingNextItems();
                    Debug.Log("Complete");
                }

                yield return new WaitForSeconds(1f);
                isclick = false;
                GameObject.Find("HWHand").GetComponent<cs2dButton>().enabled = true;
            }
            else
                isclick = false;
        }
    }
     /// <summary>
     /// Starts spraying: swaps to the pressed sprite, tilts the can by -15 degrees and starts the
     /// particles. The ShaveClick guard stops repeated presses from tilting it again.
     /// </summary>
     void HandShaveClick()
    {

        if (!ShaveClick)
        {
            ShaveClick = true;
            GameObject.Find("SHCream").GetComponent<SpriteRenderer>().sprite = shavingCreamImage[1];
            GameObject.Find("SHCream").transform.Rotate(new Vector3(0, 0, -15), Space.Self);
            GameObject.Find("ShCreamParticle").GetComponent<ParticleSystem>().Play();
            SoundManager.PlaySfx("shavingCream");
        }
    }
    /// <summary>
    /// Undoes the press by restoring the sprite, tilting the can back by +15 degrees and stopping
    /// the particles and sound. Clearing ShaveClick stops Update from growing the cream until the
    /// next press.
    /// </summary>
    void HandShakeup()
    {
            GameObject.Find("SHCream").GetComponent<SpriteRenderer>().sprite = shavingCreamImage[0];
            GameObject.Find("ShCreamParticle").GetComponent<ParticleSystem>().Stop();
            GameObject.Find("SHCream").transform.Rotate(new Vector3(0, 0, 15), Space.Self);
        ShaveClick = false;
        SoundManager.StopSfx();
    }

    /// <summary>
    /// num is the 1-based colour index and is stored in GameManager before the swap. isclick stays
    /// set until ColorSelect finishes, so taps made during the swap are dropped.
    /// </summary>
    public void colorBottleSelection(int num)
    {
        Debug.Log("Ui click");
        if (!isclick)
        {
            Debug.Log("Ui isclick");
            isclick = true;
            GameManager.Instance.ItemColorSelect = num;
            SoundManager.PlaySfx("SlimePunch");
            StartCoroutine(ColorSelect(num));
        }
    }
    IEnumerator ColorSelect(int num)
    {
        // The bottle moves out, its sprites are swapped after 0.5 seconds while it is away, and
        // then it moves back in.
        GameObject.Find("BotleColor").transform.DOLocalMove(new Vector2(6, 1.5f), 0.5f).SetEase(Ease.InOutBack);
        yield return new WaitForSeconds(0.5f);
        // Colours above 9 hide the bottle's first child sprite; colours 1 to 9 show it.
        if (num >9)
        {
            GameObject.Find("BotleColor").transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
            GameObject.Find("BotleColor").transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        // All five sprite arrays are indexed by num - 1, so colour 1 uses element 0 of each, and
        // each array needs an entry for every colour offered.
        GameObject.Find("BotleColor").GetComponent<SpriteRenderer>().sprite = ColorBotle[num - 1];
        GameObject.Find("BSplash").GetComponent<SpriteRenderer>().sprite = ColorSplash[num - 1];
        GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().sprite = SemiFinalLayer[num - 1];
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sprite = FinalLayer[num - 1];
        GameObject.Find("MBMix11").GetComponent<SpriteMask>().sprite = FinalLayer[num - 1];
        GameObject.Find("BotleColor").transform.DOLocalMove(new Vector2(2.3f, 0.5f), 0.5f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(0.6f);
        isclick = false;
    }
    /// <summary>
    /// Pours the selected colour and chains the bowl setup by delays. The splash grows at 1.5
    /// seconds and MBMix fades in from 1 second over 3 seconds. At 3 seconds the bottle tilts back
    /// and leaves and the bowl grows. The mixing hand arrives at 4 seconds.
    /// </summary>
    public void ColorDrop()
    {
        GameObject.Find("BotleColor").transform.DORotate(new Vector3(0, 0, 65), 0.6f, RotateMode.FastBeyond360);
        GameObject.Find("BotleColor").transform.DOLocalMove(new Vector2(2, 0), 0.5f).SetEase(Ease.InOutBack);
        // Colours 1 to 9 tint the shared ColorDropParticle with ColorGradient[colour - 1]. Colour
        // 10 and up play their own object named by appending the number, for example
        // ColorDropParticle12.
        if (GameManager.Instance.ItemColorSelect < 10)
        {
            var ps = GameObject.Find("ColorDropParticle").GetComponent<ParticleSystem>();
            ps.startColor = ColorGradient[GameManager.Instance.ItemColorSelect - 1];
            ps.Play();
            SoundManager.PlaySfx("oil", 1);
        }
        else
            GameObject.Find("ColorDropParticle" + GameManager.Instance.ItemColorSelect).GetComponent<ParticleSystem>().Play();
        GameObject.Find("BotleColor").transform.DORotate(new Vector3(0, 0, -65), 0.6f, RotateMode.FastBeyond360).SetDelay(3f);
        GameObject.Find("MBMix").GetComponent<SpriteRenderer>().DOFade(1,3f).SetDelay(1f);
        GameObject.Find("BotleColor").transform.DOLocalMove(new Vector2(12, 0), 1f).SetEase(Ease.InOutBack).SetDelay(3f);
        GameObject.Find("BSplash").transform.DOScale(1, 1f).SetDelay(1.5f);
        GameObject.Find("Bowl").transform.DOScale(1.5f, 1f).SetDelay(3f);
        GameObject.Find("HAND").transform.DOLocalMove(new Vector2(0, -2.2f), 1f).SetEase(Ease.OutBack).SetDelay(4f);
        AdsHandler.Instance.RemoveBanner();
        Debug.Log("Banner Remove");
        GameObject.Find("MBMix").transform.DOScale(1, 0.1f).SetDelay(4f);
        PanelOff();
    }
    public void PanelOff()
    {
        ColorPanel.SetActive(false);
    }
    /// <summary>
    /// Also releases isclick so that bottle taps are accepted again.
    /// </summary>
    public void PanelOn()
    {
        ColorPanel.SetActive(true);
        isclick = false;
    }

    /// <summary>
    /// One mixing tap. handHits and the disabled button block further taps until HandsOff runs.
    /// Below 8, it shows the next Mixanim frame and sets Mix only if the animator isn't already
    /// mixing. From 8 on, it reveals MBMix1 and slides in the next button.
    /// </summary>
    void HandHit()
    {
        if(!handHits)
        {
            handHits = true;
            GameObject.Find("MHand1").GetComponent<cs2dButton>().enabled = false;
            if (HandHitCount < 8)
            {
                if (!GameObject.Find("MHand1").GetComponent<Animator>().GetBool("Mix"))
                {
                    GameObject.Find("MBMix").GetComponent<SpriteRenderer>().sprite = Mixanim[HandHitCount];
                    HandHitCount++;
                    GameObject.Find("MHand1").GetComponent<Animator>().SetBool("Mix", true);
                }
            }
            else
            {
                GameObject.Find("MBMix1").GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 1), 1f);
                GameObject.Find("NextBtn").transform.DOLocalMove(new Vector2(2.19f, -2.13f), 1f).SetDelay(1f);
            }
        }
    }
    /// <summary>
    /// Clears the Mix bool and re-enables the hand, releasing the handHits lock that HandHit set.
    /// </summary>
    public void HandsOff()
    {
        Debug.Log("Hands oFf");
        GameObject.Find("MHand1").GetComponent<Animator>().SetBool("Mix", false);
        GameObject.Find("MHand1").GetComponent<cs2dButton>().enabled = true;
        handHits = false;
    }
    /// <summary>
    /// Increments before indexing, so at a count of 3 it shows Mixanim[4].
    /// </summary>
    public void ChangeImage()
    {
        if (HandHitCount<8)
        {
            HandHitCount++;
            GameObject.Find("MBMix").GetComponent<SpriteRenderer>().sprite = Mixanim[HandHitCount];
        }
        
    }
    /// <summary>
    /// The Next button leaves and the loading canvas fades in over 0.1 seconds. After 0.1 seconds
    /// the interstitial is requested, and the fade-out starts at 0.5 seconds. The scene at the next
    /// build index loads about 1.5 seconds after the start.
    /// </summary>
    IEnumerator NextScene()
    {
        SoundManager.PlaySfx("SlimePunch");
        GameObject.Find("NextBtn").transform.DOLocalMove(new Vector2(12.19f, -2.13f), 1f).SetDelay(1f);
        GameObject loading = Instantiate(Resources.Load("LoadingCanvas") as GameObject);
        loading.GetComponent<FadeScreen>().FadeInLoadingScreen(0.1f);
        yield return new WaitForSeconds(0.1f);
        AdsHandler.Instance.ShowIntestitial();
        yield return new WaitForSeconds(0.4f);
        loading.GetComponent<FadeScreen>().FadeOutLoadingScreen(1.4f);
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

}
