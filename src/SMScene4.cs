/*
 * Runs the slime-type picking screen. Tapping a type stores it in
 * GameManager.Instance.ItemTypeSelection, plays that type's sound, hides the other items and
 * enlarges the chosen one while the next button slides in. NextClick then loads a scene by type.
 * Escape returns to scene 0 from any frame. ShowResult plays a video ad and, on success, saves a
 * per-slime unlock flag and hides the ad icons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SMScene4 : MonoBehaviour
{
    public GameObject[] Items;

    public AudioClip[] selectionSound;

    /// <summary>
    /// The last picked type; ShowResult uses it to build the SlimeStage PlayerPrefs key.
    /// </summary>
    int selectedSlime;
    public GameObject[] AdsIcon;

    public delegate void Callback<T>(T value);

    // Start is called before the first frame update
    void Start()
    {
        AdsRemoveIcone();
        AdsHandler.Instance.RemoveBanner();
    }
    /// <summary>
    /// Re-enables every item button that UnlockActivity disabled.
    /// </summary>
    public void ActiveAllBtns()
    {
        for (int i = 0; i < Items.Length; i++)
            Items[i].GetComponent<cs2dButton>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
    }
   /// <summary>
   /// item is 1-based; values 1 to 7 match the scenes that NextClick loads.
   /// </summary>
   void GameTypeSelection(int item)
    {
        UnlockActivity(item);
        selectedSlime = item;
        switch (item)
        {
            case 1:
            case 2: UnlockActivity(item); break;
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:UnlockActivity(item);  break;
        }
    }
    /// <summary>
    /// selectionSound is indexed by item - 1. Every button is disabled and every other item
    /// deactivated, so only one pick counts until ActiveAllBtns runs.
    /// </summary>
    void UnlockActivity(int item)
    {
        GameManager.Instance.ItemTypeSelection = item;
        GameObject.Find("Sfx").GetComponent<AudioSource>().clip = selectionSound[item - 1];
        GameObject.Find("Sfx").GetComponent<AudioSource>().Play();
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].GetComponent<cs2dButton>().enabled = false;
            if (i == item - 1)
            {
                Debug.Log("find " + i);
                Items[item-1].transform.DOLocalMove(new Vector3(0, 0, 0), 1f).SetEase(Ease.OutBack);
                Items[item - 1].transform.DOScale(2f, 1);
                GameObject.Find("NextBtn").transform.DOLocalMove(new Vector2(-2, -2f), 1f).SetDelay(1f);
            }
            else
                Items[i].SetActive(false);
        }
        SoundManager.PlaySfx("wow");
        GameObject.Find("StarParticle").GetComponent<ParticleSystem>().Play();
        GameObject.Find("HeartBlastParticle").GetComponent<ParticleSystem>().Play();
    }
    /// <summary>
    /// Type n loads build index n + 3, so 1 loads scene 4 and 7 loads scene 10. Any other value
    /// loads nothing, but the sound still plays and the banner is still removed.
    /// </summary>
    void NextClick()
    {
        if (GameManager.Instance.ItemTypeSelection == 1)
        {
            SceneManager.LoadScene(4);
        
        }
        else if (GameManager.Instance.ItemTypeSelection == 2)
        {

            SceneManager.LoadScene(5);
        }
        else if (GameManager.Instance.ItemTypeSelection == 3)
        {
           
            SceneManager.LoadScene(6);
        }
        else if (GameManager.Instance.ItemTypeSelection == 4)
        {
           
            SceneManager.LoadScene(7);
        }
        else if (GameManager.Instance.ItemTypeSelection == 5)
        {
            
            SceneManager.LoadScene(8);
        }
        else if (GameManager.Instance.ItemTypeSelection == 6)
        {
           
            SceneManager.LoadScene(9);
        }
        else if (GameManager.Instance.ItemTypeSelection == 7)
        {
            
            SceneManager.LoadScene(10);
        }
        SoundManager.PlaySfx("SlimePunch");
        AdsHandler.Instance.RemoveBanner();
    }

    public void ShowResult()
    { 
        AdsHandler.PlayUnityVideoAd(result =>
        {
            if (result)
            {
                Debug.Log("yes it show.");
                // For example, selectedSlime 3 writes SlimeStage3 = 1.
                PlayerPrefs.SetInt("SlimeStage" + selectedSlime, 1);
                AdsRemoveIcone();
            }
            else
            {
                Debug.Log("no i not Ready Load Failed.");
            }
        });
    }
    /// <summary>
    /// Hides the first five ad icons, so AdsIcon must hold at least five entries.
    /// </summary>
    void AdsRemoveIcone()
    {
        AdsIcon[0].SetActive(false);
        AdsIcon[1].SetActive(false);
        AdsIcon[2].SetActive(false);
        AdsIcon[3].SetActive(false);
        AdsIcon[4].SetActive(false);
    }
}
