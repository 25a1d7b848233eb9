/*
 * Runs a squish activity. HandClick swaps the hand and slime sprites, plays the press sound and
 * starts a 3-second needle turn; when that turn completes, one hit is added and the InnerBar fill
 * grows by a quarter. On release, HandclickUp undoes the press while there are fewer than 4 hits.
 * At 4 hits it hides the hand and slimes, shows MBMix1, clears the bar and calls BtnCall to slide
 * the menu buttons in. countHits is the only state kept between presses, and every object is
 * looked up by name each time, so the scene must contain objects with exactly these names.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class SMScene8Squishing : MonoBehaviour {

	/// <summary>
	/// Element 0 of Hands and Handsf is shown after a release, and elements 1 and 2 in turn during
	/// a press, so each array needs at least three sprites.
	/// </summary>
	public Sprite[] Hands;
	public Sprite[] Handsf;
	public  Sprite[] FirstShape;
	public Sprite[] SecondShape;
    public Sprite[] SecondSubShape;

    /// <summary>
    /// IncreaseinBar adds to this count; at 4, HandclickUp ends the round and sets it back to 0.
    /// </summary>
    int countHits;

	/// <summary>
	/// Makes BtnCall request an ad at most once for the lifetime of this component.
	/// </summary>
	private bool showAds;

	void Start () {
        AdsHandler.Instance.RemoveBanner();
    }
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Plays the press as three 0.2-second steps: first MBMix3 is moved and given its FirstShape
	/// sprite, then the hands switch to their pressed sprites and the sound starts, then MBMix3
	/// gets its SecondShape sprite and the needle begins to turn.
	/// </summary>
	IEnumerator HandClick(){
        GameObject.Find ("MBMix3").transform.position=new Vector3(-1.33F,0.5f,0F);
       GameObject.Find ("MBMix3").GetComponent<SpriteRenderer> ().sprite = FirstShape [0];
        yield return new WaitForSeconds (0.2f);
        GameObject.Find ("Hand").GetComponent<SpriteRenderer> ().sprite = Hands [1];
		GameObject.Find ("HandF").GetComponent<SpriteRenderer> ().sprite = Handsf [1];
        GameObject.Find ("SquishPress").GetComponent<AudioSource> ().PlayDelayed (0.1f);
		yield return new WaitForSeconds (0.2f);
		GameObject.Find ("Hand").GetComponent<SpriteRenderer> ().sprite = Hands [2];
        GameObject.Find ("HandF").GetComponent<SpriteRenderer> ().sprite = Handsf [2];
        // MBMix3 grows to scale 1.2 over one second with OutBack, and MBMix4 appears and scales to
        // 0.6. The three shakes wait one second and then run for two.
        GameObject.Find ("MBMix3").transform.DOScaleY (1.2f,1).SetEase(Ease.OutBack);
        GameObject.Find ("MBMix3").transform.DOScaleX (1.2f,1).SetEase(Ease.OutBack);
        
        GameObject.Find ("MBMix4").GetComponent<SpriteRenderer> ().enabled = true;
		GameObject.Find ("MBMix4").transform.DOScale (0.6f,0.5f).SetEase(Ease.Linear);
		GameObject.Find ("Hand").transform.DOShakeRotation (2,30,5,3).SetDelay (1);
		GameObject.Find ("MBMix3").transform.DOShakeRotation (2,30,5,3).SetDelay (1);
		GameObject.Find ("MBMix4").transform.DOShakeRotation (2,30,5,3).SetDelay (1);

        yield return new WaitForSeconds (0.2f);
        GameObject.Find("MBMix3").transform.position=new Vector3(-2.14F,-0.18f,0F);
        GameObject.Find ("MBMix3").GetComponent<SpriteRenderer> ().sprite = SecondShape [0];
		GameObject.Find ("HandF").GetComponent<SpriteRenderer> ().sprite = Handsf [2];

        // The needle reaches -90 degrees only if no release pauses it within 3 seconds. Only a
        // finished turn calls IncreaseinBar, so a short press adds no hit.
        GameObject.Find ("Needle").transform.DOLocalRotateQuaternion (Quaternion.Euler (0f, 0f, -90f), 3f).SetEase (Ease.Linear).OnComplete (IncreaseinBar);
    }

    /// <summary>
    /// Runs from the needle tween's OnComplete, once for each full 3-second hold.
    /// </summary>
    void IncreaseinBar(){
        countHits++;
        // The float divisor keeps the division from truncating. For example, 2 hits give 2/4 = 0.5,
        // where integer division would give 0 until the fourth hit.
        GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(countHits / 4f, 0.5f);
    }

    IEnumerator HandclickUp(){

        // Below four hits, a release brings everything back to the unpressed look; at four, the
        // else branch ends the round.
        if (countHits < 4) {
            // Pausing before the return turn stops the -90 degree tween, so its OnComplete, and
            // with it the hit count, does not fire for this press.
            GameObject.Find ("Needle").transform.DOPause ();
            GameObject.Find ("Needle").transform.DOLocalRotateQuaternion (Quaternion.Euler (0f, 0f, 90f), 1).SetEase (Ease.Linear);
            yield return new WaitForSeconds (0.4f);
            GameObject.Find ("Needle").transform.DOPause ();
            GameObject.Find ("Needle").transform.DOLocalRotateQuaternion (Quaternion.Euler (0f, 0f, 90f), 1f).SetEase (Ease.Linear);
            GameObject.Find ("MBMix3").transform.DOPause ();
            GameObject.Find ("MBMix3").transform.DOScaleY (1, 0.2f).SetEase (Ease.Linear);
            GameObject.Find ("MBMix3").transform.DOScaleX (1, 0.2f).SetEase (Ease.Linear);
            GameObject.Find ("SquishPress").GetComponent<AudioSource> ().Stop ();
            GameObject.Find ("SquishRelese").GetComponent<AudioSource> ().PlayDelayed (0.1f);
            yield return new WaitForSeconds (0.3f);
            GameObject.Find ("HandF").GetComponent<SpriteRenderer> ().sprite = Handsf [1];
            GameObject.Find ("Hand").GetComponent<SpriteRenderer> ().sprite = Hands [1];
            GameObject.Find ("MBMix3").transform.DOPause ();
            GameObject.Find ("MBMix4").transform.DOScale (0.4f, 0.1f).SetEase (Ease.Linear);
            yield return new WaitForSeconds (0.2f);
            GameObject.Find ("MBMix4").GetComponent<SpriteRenderer> ().enabled = false;
            GameObject.Find ("Hand").GetComponent<SpriteRenderer> ().sprite = Hands [0];
            GameObject.Find ("HandF").GetComponent<SpriteRenderer> ().sprite = Handsf [0];
            GameObject.Find ("MBMix3").GetComponent<SpriteRenderer> ().sprite = FirstShape [0];
            GameObject.Find ("MBMix3").transform.position = new Vector3 (-1.13f, 0.39f, 0F);
            yield return new WaitForSeconds (0.5f);
            GameObject.Find ("SquishRelese").GetComponent<AudioSource> ().Stop ();
        } else {
            // At four hits, both hands and both mixes are hidden, MBMix1 is shown and the hand's
            // cs2dButton is disabled. countHits goes back to 0 and the bar empties over 0.1
            // seconds before BtnCall moves the buttons.
            yield return new WaitForSeconds (0.3f);
            GameObject.Find ("Hand").GetComponent<SpriteRenderer> ().sprite = Hands [0];
            GameObject.Find ("HandF").GetComponent<SpriteRenderer> ().sprite = Handsf [0];
            GameObject.Find ("MBMix3").GetComponent<SpriteRenderer> ().enabled = false;
            GameObject.Find ("MBMix4").GetComponent<SpriteRenderer> ().enabled = false;
            GameObject.Find ("MBMix1").GetComponent<SpriteRenderer> ().enabled = true;
            GameObject.Find ("Hand").GetComponent<SpriteRenderer> ().enabled = false;
            GameObject.Find ("HandF").GetComponent<SpriteRenderer> ().enabled = false;
            GameObject.Find ("Hand").GetComponent<cs2dButton> ().enabled = false;
            countHits=0;
            GameObject.Find("InnerBar").GetComponent<Image>().DOFillAmount(0f, 0.1f);
			BtnCall ();
        }

    }
    
	/// <summary>
	/// Slides the end-of-round buttons in one after another: RestBtn after 1.5 seconds, Home at
	/// 2.5, Rate at 3, and Back and Forward together at 3.5. Each move lasts one second, except
	/// RestBtn's, which takes 0.1.
	/// </summary>
	void BtnCall(){
		GameObject.Find ("RestBtn").transform.DOLocalMove (new Vector3 (-5,-3, 0), 0.1F).SetDelay (1.5F);
		GameObject.Find ("Home").transform.DOLocalMove (new Vector3 (-3,-0.6f, 0), 1F).SetDelay (2.5F);
		GameObject.Find ("Rate").transform.DOLocalMove (new Vector3 (-2f,-0.6f, 0), 1F).SetDelay (3F);
		GameObject.Find ("Back").transform.DOLocalMove (new Vector3 (-4,-0.6f, 0), 1F).SetDelay (3.5F);
        GameObject.Find ("Forward").transform.DOLocalMove (new Vector3 (-1,-0.6f, 0), 1F).SetDelay (3.5F);

		
		// showAds stays true after the first call, so later rounds still move the buttons but
		// request no further ad.
		if (!showAds) {
			showAds = true;
			AdsHandler.Instance.ShowUnityAd ();
		}
	}

	/// <summary>
	/// Undoes the four-hit state. RestBtn moves back to y -13, MBMix3 and both hands are shown and
	/// the hand's cs2dButton is enabled again, while MBMix4 and MBMix1 are hidden; countHits was
	/// already reset to 0 by HandclickUp.
	/// </summary>
	void ResetItems(){
		GameObject.Find ("RestBtn").transform.DOLocalMove (new Vector3 (0, -13, 0), 0.1F);
		GameObject.Find ("MBMix3").GetComponent<SpriteRenderer> ().enabled = true;
        GameObject.Find ("MBMix4").GetComponent<SpriteRenderer> ().enabled = false;
        GameObject.Find ("MBMix1").GetComponent<SpriteRenderer> ().enabled = false;
        GameObject.Find ("HandF").GetComponent<SpriteRenderer> ().enabled = true;
        GameObject.Find ("Hand").GetComponent<SpriteRenderer> ().enabled = true;
        GameObject.Find ("Hand").GetComponent<cs2dButton> ().enabled = true;
	}
	/// <summary>
	/// Each navigation handler plays the SlimePunch sound first. Home loads build index 0, Rate
	/// opens the Google Play page for Application.identifier, and Back and NextActivity load scenes
	/// by name.
	/// </summary>
	public void Home(){
		SoundManager.PlaySfx("SlimePunch");
		SceneManager.LoadScene(0);
	}
	public void Rate(){
		SoundManager.PlaySfx("SlimePunch");
		Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
	}
	public void Back(){
		SoundManager.PlaySfx("SlimePunch");
		SceneManager.LoadScene("SlimeSelection");
	}
	public void NextActivity(){
		SoundManager.PlaySfx("SlimePunch");
		SceneManager.LoadScene("SMScene9pressing");
	}
}
