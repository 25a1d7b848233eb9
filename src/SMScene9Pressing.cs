/*
 * Runs a pressing activity. Start moves the hand and slime in and picks the first sprites for the
 * selected colour. Pressing squashes the hands and both slime halves while the needle turns for 3
 * seconds; PressingUp pauses those tweens and eases everything back. Each completed needle turn
 * calls ChangeImage, which counts presses: the first shows the Second sprites, and any later one
 * shows Third, hides MBMix2, moves the hand away and calls BtnCall. numPress is the state carried
 * between presses, and ResetItems sets it back to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class SMScene9Pressing : MonoBehaviour {

	/// <summary>
	/// Each array is indexed by GameManager.Instance.ItemColorSelect - 1, so a selection of 1 picks
	/// element 0 and each array needs an entry for every colour that can be selected.
	/// </summary>
	public Sprite[] Frist;
	public Sprite[] Second;
	public Sprite[] Third;






	int numPress;

	/// <summary>
	/// Lets BtnCall request an ad only once for the lifetime of this component.
	/// </summary>
	bool showAds;

	void Start () {
		GameObject.Find ("Hand").transform.DOLocalMove (new Vector3 (0f, 0f, 0), 1f).OnComplete(ChangeLayer);
		GameObject.Find ("MBMix1").transform.DOLocalMove (new Vector3 (0f, 0f, 0), 1f);
		GameObject.Find ("MBMix1").GetComponent<SpriteRenderer> ().sprite = Frist [GameManager.Instance.ItemColorSelect -1];
		GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().sprite = Frist [GameManager.Instance.ItemColorSelect -1];
		AdsHandler.Instance.RemoveBanner ();
	}

	/// <summary>
	/// Runs when Hand finishes a move. It raises MBMix2 to sorting order 22, above the 19 and 20
	/// set in ResetItems and ChangeImage.
	/// </summary>
	void ChangeLayer(){
		GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().sortingOrder = 22;
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void Pressing(){
		GameObject.Find ("Hand1").transform.DOScale (0.9f, 1).SetEase(Ease.Linear);
        GameObject.Find ("Hand2").transform.DOScale (0.9f, 1).SetEase(Ease.Linear);
        GameObject.Find ("MBMix2").transform.DOScaleY (1.1f, 3).SetEase(Ease.Linear);
        GameObject.Find ("MBMix1").transform.DOScaleX (1.2f, 3).SetEase(Ease.Linear);
        // Only a needle turn that runs its full 3 seconds reaches ChangeImage; on an early
        // release, PressingUp pauses it first.
        GameObject.Find ("Needle").transform.DOLocalRotateQuaternion (Quaternion.Euler (0f, 0f, -90f), 3f).SetEase(Ease.Linear).OnComplete(ChangeImage);
    }
    
	public void PressingUp(){
		GameObject.Find ("Hand1").transform.DOScale (1f, 0.5f).SetEase(Ease.Linear);
        GameObject.Find ("Hand2").transform.DOScale (1f, 0.5f).SetEase(Ease.Linear);
        // Each press tween is paused before its return tween starts, so the half-finished squash
        // stops driving the scale.
        GameObject.Find ("MBMix2").transform.DOPause ();
        GameObject.Find ("MBMix2").transform.DOScaleY (1f, 0.5f).SetEase(Ease.Linear);
        GameObject.Find ("MBMix1").transform.DOPause ();
        GameObject.Find ("MBMix1").transform.DOScaleX (1f, 0.5f).SetEase(Ease.Linear);
        GameObject.Find ("Needle").transform.DOPause ();
        GameObject.Find ("Needle").transform.DOLocalRotateQuaternion (Quaternion.Euler (0f, 0f, 90f), 1).SetEase(Ease.Linear);
    }
    public void ChangeImage(){
		numPress++;
		// For example, numPress 1 shows the Second sprites, and 2 or more shows Third and ends the
		// activity.
		if (numPress == 1) {
			GameObject.Find ("MBMix1").GetComponent<SpriteRenderer> ().sprite = Second [GameManager.Instance.ItemColorSelect -1];
			GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().sprite = Second [GameManager.Instance.ItemColorSelect -1];
		} else {
			GameObject.Find ("MBMix1").GetComponent<SpriteRenderer> ().sprite = Third [GameManager.Instance.ItemColorSelect -1];
			GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().sprite = Third [GameManager.Instance.ItemColorSelect -1];


			// Hand moves down to y -7. Its OnComplete runs ChangeLayer, which sets MBMix2 back to
			// order 22 about a second after the 20 set on the next line.
			GameObject.Find ("Hand").transform.DOLocalMove (new Vector3 (0f, -7f, 0), 1f).OnComplete(ChangeLayer);
			GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().sortingOrder = 20;
			GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().enabled = false;
			BtnCall ();
			GameObject.Find ("Needle").transform.DOLocalRotateQuaternion (Quaternion.Euler (0f, 0f, 90f), 1).SetEase(Ease.Linear);
        }
    }
    /// <summary>
    /// Shows every child of MBMix5 and makes each one drop. It then raises each child's
    /// TurnToLiquid from 0 toward 1 by 0.01 every 0.05 seconds, about 100 steps or roughly 5
    /// seconds, before calling BtnCall.
    /// </summary>
    IEnumerator ShowSplash(){
        yield return new WaitForSeconds (1F);

		for (int i = 0; i < GameObject.Find ("MBMix5").transform.childCount; i++) {
			GameObject.Find ("MBMix5").transform.GetChild(i).GetComponent<SpriteRenderer> ().enabled = true;
			GameObject.Find ("MBMix5").transform.GetChild(i).GetComponent<FallingScreen> ().Drop();
			GameObject.Find ("MBMix5").transform.GetChild(i).gameObject.GetComponent<_2dxFX_Slim>().enabled = true;
		}
		yield return new WaitForSeconds (0.5F);
		for(float i=0F;i<1F;i+=0.01F){
			for (int j = 0; j < GameObject.Find ("MBMix5").transform.childCount; j++) {
				GameObject.Find ("MBMix5").transform.GetChild(j).gameObject.GetComponent<_2dxFX_Slim>().TurnToLiquid=i;
			}
			yield return new WaitForSeconds (0.05F);
		}
		yield return new WaitForSeconds (0.3F);
        BtnCall ();
    }
        
    /// <summary>
    /// Pauses the squash tweens and returns both slime halves to scale 1. Then RestBtn, Home, Rate,
    /// Back and Forward slide in between 1.5 and 3.5 seconds later.
    /// </summary>
    void BtnCall(){
		GameObject.Find ("MBMix2").transform.DOPause ();
		GameObject.Find ("MBMix2").transform.DOScaleY (1F,0.5f).SetEase(Ease.Linear);
		GameObject.Find ("MBMix1").transform.DOPause ();
		GameObject.Find ("MBMix1").transform.DOScaleX (1F,0.5f).SetEase(Ease.Linear);

		GameObject.Find ("RestBtn").transform.DOLocalMove (new Vector3 (-5,-3, 0), 0.1F).SetDelay (1.5F);
		GameObject.Find ("Home").transform.DOLocalMove (new Vector3 (-3,-0.6f, 0), 1F).SetDelay (2.5F);
		GameObject.Find ("Rate").transform.DOLocalMove (new Vector3 (-2f,-0.6f, 0), 1F).SetDelay (3F);
		GameObject.Find ("Back").transform.DOLocalMove (new Vector3 (-4,-0.6f, 0), 1F).SetDelay (3.5F);
        GameObject.Find ("Forward").transform.DOLocalMove (new Vector3 (-1,-0.6f, 0), 1F).SetDelay (3.5F);
		
		if (!showAds) {
			showAds = true;
			AdsHandler.Instance.ShowUnityAd ();
		}
	}
    /// <summary>
    /// Restores the first sprites and brings the hand back in, after which ChangeLayer raises
    /// MBMix2 to order 22. It also shows MBMix2 and zeroes numPress, so the next completed press
    /// shows Second again.
    /// </summary>
    void ResetItems(){

		GameObject.Find ("RestBtn").transform.DOLocalMove (new Vector3 (0,-13, 0), 0.1F);

        GameObject.Find ("MBMix1").GetComponent<SpriteRenderer> ().sprite = Frist [GameManager.Instance.ItemColorSelect -1];
        GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().sprite = Frist [GameManager.Instance.ItemColorSelect -1];

		GameObject.Find ("Hand").transform.DOLocalMove (new Vector3 (0f, 0f, 0), 1f).OnComplete(ChangeLayer);

		GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().sortingOrder = 19;

		numPress = 0;
		GameObject.Find ("MBMix2").GetComponent<SpriteRenderer> ().enabled = true;

    }
    /// <summary>
    /// Each navigation handler plays SlimePunch first. Home loads build index 0, Rate opens the
    /// app's Google Play page, and Back and NextActivity load scenes by name.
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
		SceneManager.LoadScene("SMScene10Stratch");
	}
}
