/*
 * Runs one slime-poking scene in Unity. A bowl tap in BowlClick tips the bowl and hands off to
 * DOExtractFromBowl, which moves the mix to the centre and then calls BarActive to turn on poking.
 * In Update, each click whose raycast hits Box1 to Box4 spawns a coloured blob, animates the hand
 * and fills the progress bar. Once count reaches 20, the next hit bursts the slime into fragments.
 * Rest starts another round. The fields isClickSpawn and count are the state that gates input and
 * tracks progress across these methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;

public class SMScene5Poking : MonoBehaviour
{
    /// <summary>
    /// Each of these arrays is indexed by ItemColorSelect - 1, so the colour selection is 1-based:
    /// a selection of 1 reads element 0.
    /// </summary>
    public Sprite[] BowlColorLayer, ColorSpriteClick,FrontColorSpriteClick;
    public GameObject clickIns;
    public Sprite[] SlimeBigLayer, SlimeBreak;
    public GameObject Bar;
    /// <summary>
    /// Refers to the most recently spawned poke blob and is overwritten by each poke.
    /// </summary>
    GameObject containInstance;
    /// <summary>
    /// Input gate: false until BarActive, false again after the burst, and true once more in Rest.
    /// </summary>
    bool isClickSpawn;
    /// <summary>
    /// Pokes counted in the current round, from 0 up to 20.
    /// </summary>
    int count;
    public GameObject ins;
    GameObject genInstance;
    /// <summary>
    /// Lets BtnCall show the interstitial ad at most once per lifetime of this component.
    /// </summary>
    bool showAds;
    // Start is called before the first frame update
    void Start()
    {
        // A selection of 0 would index -1 and throw, so the selection must already be set before
        // this scene starts.
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sprite = BowlColorLayer[GameManager.Instance.ItemColorSelect - 1];
        GameObject.Find("MBMix3").GetComponent<SpriteRenderer>().sprite = SlimeBigLayer[GameManager.Instance.ItemColorSelect - 1];
        // The bar stays hidden until the mix reaches the centre and BarActive runs.
        Bar.SetActive(false);
        showAds = false;
        AdsHandler.Instance.RemoveBanner();
        AdsHandler.Instance.ShowBanner(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (isClickSpawn && Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;


            // The z value is zeroed so the spawned blob lies on the sprite plane rather than at
            // the camera's depth.
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0;
           
            // This is a 3D physics raycast, so the Box objects need 3D colliders within 100 units
            // of the camera.
            if (Physics.Raycast(ray, out hit,100f))
            {
                // After the 20th poke, count is 20, so the 21st hit takes the burst branch
                // instead. A hit on any other collider skips both box branches but still refreshes
                // the fill and plays the sound without counting.
                if (count<20)
                {
                    Debug.Log(" "+hit.collider.name);
                    Debug.Log(mousePos);
                    if (hit.collider.name == "Box1" || hit.collider.name == "Box2" || hit.collider.name == "Box3")
                    {
                        // Box1 to Box3 use the back-layer sprite. The hand reaches the click point
                        // in 0.5 s and turns the jelly effect on. A second tween starts at 0.7 s,
                        // returns the hand to (2, 2) and turns the effect off. The blob shrinks to
                        // half size after the hand arrives.
                        containInstance = Instantiate(clickIns, mousePos, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                        containInstance.GetComponent<SpriteRenderer>().sprite = ColorSpriteClick[GameManager.Instance.ItemColorSelect - 1];
                        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), .5f);



                        GameObject.Find("HandPress").transform.DOLocalMove(mousePos, .5f).OnComplete(JellyMove);
                        GameObject.Find("HandPress").transform.DOLocalMove(new Vector3(2, 2, 0), .3f).SetDelay(.7f).OnComplete(JellyOff);
                        containInstance.transform.DOScale(.5f, .5f).SetDelay(.5f);
                        count++;
                    }
                    else if (hit.collider.name == "Box4")
                    {
                        // Box4 uses the front-layer sprite. Both hand tweens end in JellyOff, so
                        // the jelly effect is not switched on here, and the blob starts shrinking
                        // at once.
                        containInstance = Instantiate(clickIns, mousePos, Quaternion.identity, GameObject.Find("JelClickSet").transform);
                        containInstance.GetComponent<SpriteRenderer>().sprite = FrontColorSpriteClick[GameManager.Instance.ItemColorSelect - 1];
                        containInstance.GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), .5f);

                        GameObject.Find("HandPress").transform.DOLocalMove(mousePos, .5f).OnComplete(JellyOff);
                        GameObject.Find("HandPress").transform.DOLocalMove(new Vector3(2, 2, 0), .3f).SetDelay(.7f).OnComplete(JellyOff);
                        containInstance.transform.DOScale(.5f, .5f);
                        count++;
                    }
                    // Fill runs from 0 to 1 in steps of 1/20; for example, 7 pokes give 0.35. The
                    // float divisor keeps the division from truncating to 0.
                    GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(count / 20f, .5f);
                    // The 0.5 s delay lines the punch sound up with the hand's arrival.
                    GameObject.Find("SlimePunch").GetComponent<AudioSource>().PlayDelayed(.5f);

                }
                
                else
                {
                   // Clicks are ignored from here until Rest sets the gate again.
                   isClickSpawn = false;
                    GameObject.Find("MBMix3").transform.DOScale(Vector2.zero, .5f).SetEase(Ease.InBack);
                    // Destroy takes effect after the current frame, so childCount stays fixed
                    // during the loop and every blob is removed.
                    for (int i = 0; i < GameObject.Find("JelClickSet").transform.childCount; i++)
                    {
                        Destroy(GameObject.Find("JelClickSet").transform.GetChild(i).gameObject);
                    }
                    // The restart button slides in 1.5 s later, after the slime has shrunk away.
                    GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(-5.5f, -3, 0), .1f).SetDelay(1.5f);
                    GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(-11.5f, -1.8f, 0), 1f).SetDelay(.1f);
                    Blast();
                    SoundManager.PlaySfx("SlimeBreak");
                    Bar.SetActive(false);
                }
             
            }
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("SlimeSelection");
        }
    }
    /// <summary>
    /// Called when a hand tween completes, to stop the jelly wobble.
    /// </summary>
    void JellyOff()
    {
        GameObject.Find("MBMix3").GetComponent<_2dxFX_Jelly>().enabled = false;
    }
    void JellyMove()
    {
        GameObject.Find("MBMix3").GetComponent<_2dxFX_Jelly>().enabled = true;
        
    }
    /// <summary>
    /// Disabling the bowl's button stops a second tap from restarting the sequence. The 1 s scale
    /// tween chains into DOExtractFromBowl.
    /// </summary>
    void BowlClick()
    {
        GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-2, 2, 0), 1);
        GameObject.Find("Bowl").transform.DORotate(new Vector3(0, 0, -65), .6f, RotateMode.LocalAxisAdd);
        GameObject.Find("Bowl").transform.DOScale(.7f, 1f).OnComplete(DOExtractFromBowl);
        GameObject.Find("Bowl").GetComponent<cs2dButton>().enabled = false;
        GameObject.Find("HandHint").transform.DOLocalMove(new Vector3(-2, -12, 0), 1);
        
    }
    void DOExtractFromBowl() 
    {
        // Reparenting under Center makes the local jump to (0, 0, 0) land on the centre point.
        // Sorting order 23 draws the mix above the bowl.
        GameObject.Find("MBMix2").transform.SetParent(GameObject.Find("Center").transform);
        GameObject.Find("MBMix2").transform.DOLocalJump(new Vector3(0, 0, 0), 3, 1, 1);
        GameObject.Find("MBMix2").GetComponent<SpriteRenderer>().sortingOrder = 23;
        GameObject.Find("MBMix2").transform.DORotate(new Vector3(0, 0, 65), .8f, RotateMode.LocalAxisAdd);
        GameObject.Find("MBMix2").transform.DOScale(1, 1);
        // The bowl slides off screen after a 1 s delay, and only then is poking enabled.
        GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-12, 2, 0), 1).SetDelay(1).OnComplete(BarActive);
    }
    /// <summary>
    /// Starts the poking round by showing the bar, opening the input gate, enlarging the big slime
    /// to 1.2, hiding the mixing sprite and stopping the mixing sound.
    /// </summary>
    public void BarActive()
    {
        Bar.SetActive(true);
        isClickSpawn = true;
        GameObject.Find("MBMix3").transform.localScale = new Vector3(1.2f, 1.2f,1f);
        GameObject.Find("MBMix2").SetActive(false);
        GameObject.Find("SlimeMixing").GetComponent<AudioSource>().Stop();
    }
    /// <summary>
    /// Moves JelSet onto the slime, then spawns five break fragments that each make one 1 s jump.
    /// Their x ranges run left to right, from (-3, -1.5) to (2, 3), so the pieces spread across the
    /// slime. genInstance keeps only the last fragment.
    /// </summary>
    void Blast()
    {
        GameObject.Find("JelSet").transform.position= GameObject.Find("MBMix3").transform.position;
        genInstance = Instantiate(ins, GameObject.Find("JelSet").transform.position, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBreak[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-3f, -1.5f), Random.Range(-1f, 1f)), 2, 1, 1);
        genInstance = Instantiate(ins, GameObject.Find("JelSet").transform.position, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBreak[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-2f, -1f), Random.Range(-1f, 2f)), 2, 1, 1);
        genInstance = Instantiate(ins, GameObject.Find("JelSet").transform.position, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBreak[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(-.5f, .5f), Random.Range(-1f, 2f)), 2, 1, 1);
        genInstance = Instantiate(ins, GameObject.Find("JelSet").transform.position, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBreak[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(1f, 2f), Random.Range(-1f, 2f)), 2, 1, 1);
        genInstance = Instantiate(ins, GameObject.Find("JelSet").transform.position, Quaternion.identity, GameObject.Find("JelSet").transform);
        genInstance.GetComponent<SpriteRenderer>().sprite = SlimeBreak[GameManager.Instance.ItemColorSelect - 1];
        genInstance.transform.DOLocalJump(new Vector3(Random.Range(2f, 3f), Random.Range(-1f, 2f)), 2, 1, 1);
        
    }
    /// <summary>
    /// Resets the round by zeroing count and the bar fill and clearing the burst fragments. It
    /// regrows the slime to scale 1, not the 1.2 that BarActive sets, and brings in the navigation
    /// buttons through BtnCall.
    /// </summary>
    void Rest()
    {
        isClickSpawn = true;
        count = 0;
        Bar.SetActive(true);
        GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(0, .1f);
        GameObject.Find("MBMix3").transform.DOScale(Vector2.one, .5f).SetEase(Ease.OutBack);
        GameObject.Find("RestBtn").transform.DOLocalMove(new Vector3(-12, -2, 0), .1f);
        BtnCall();
        SoundManager.PlaySfx("SlimePunch");
        GameObject.Find("GlowBtn").transform.DOLocalMove(new Vector3(1.75f, 1, 0), 1f).SetDelay(.1f);
        for (int i = 0; i < GameObject.Find("JelSet").transform.childCount; i++)
        {
            Destroy(GameObject.Find("JelSet").transform.GetChild(i).gameObject);
        }
    }
   /// <summary>
   /// A coroutine that must be started with StartCoroutine. It dims both backgrounds and turns on
   /// camera bloom for 4 s, then restores a white tint and turns bloom off.
   /// </summary>
   public  IEnumerator GlowBtn()
    {
        Camera.main.GetComponent<Bloom>().enabled = true;
        GameObject.Find("BgT").GetComponent<SpriteRenderer>().color = new Color(.4f, .3f, .4f, 1f);
        GameObject.Find("BgB").GetComponent<SpriteRenderer>().color = new Color(.4f, .3f, .4f, 1f);
        yield return new WaitForSeconds(4f);
        GameObject.Find("BgT").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        GameObject.Find("BgB").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Camera.main.GetComponent<Bloom>().enabled = false;
    }
    void BtnCall()
    {
        // The buttons arrive in stages after delays of 2.5 s, 3 s and 3.5 s, with Back and Forward
        // together.
        GameObject.Find("Home").transform.DOLocalMove(new Vector3(-3, -.6f, 0), 1).SetDelay(2.5f);
        GameObject.Find("Rate").transform.DOLocalMove(new Vector3(-2, -.6f, 0), 1).SetDelay(3f);
        GameObject.Find("Back").transform.DOLocalMove(new Vector3(-4, -.6f, 0), 1).SetDelay(3.5f);
        GameObject.Find("Forward").transform.DOLocalMove(new Vector3(-1, -.6f, 0), 1).SetDelay(3.5f);

        // The flag is set before the call, so later rounds skip the ad.
        if (!showAds)
        {
            showAds = true;
            AdsHandler.Instance.ShowUnityAd();
        }
    }
    public void Home()
    {
        SoundManager.PlaySfx("SlimePunch");
        // Loads build index 0, not a scene by name.
        SceneManager.LoadScene(0);
    }
    public void Rate()
    {
        SoundManager.PlaySfx("SlimePunch");
        // Builds the store page link from this app's own identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void NextActivity()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SMScene6Jeggling");

    }
    public void Back()
    {
        SoundManager.PlaySfx("SlimePunch");
        SceneManager.LoadScene("SlimeSelection");
    }
}
