/*
 * Lets the player browse shapes on a sliding panel and pick one. LeftClick and RightClick move
 * Container one page at a time, 15 units along x, and isMove blocks input until the 1 s slide
 * finishes. Selection stores the chosen shape, plays its effect and sound, and then runs
 * LoadNextScene. That coroutine hides the arrows, fades a loading canvas in, shows an
 * interstitial, fades the canvas out and loads SMScene3.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shape selection scope
/// </summary>
public class SMScene2 : MonoBehaviour
{
    /// <summary>
    /// Indexed by num - 1, so Selection(1) plays element 0.
    /// </summary>
    public AudioClip[] selectionSound;
    /// <summary>
    /// Page index from 0 to 3. The target x is -15 times this value.
    /// </summary>
    int moveCount;
    bool isMove;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Moves back one page. For example, page 2 becomes 1 and slides to -15. At page 0 nothing
    /// moves.
    /// </summary>
    void LeftClick()
    {
        if (!isMove)
        {
            if (moveCount > 0)
            {
                moveCount--;
                isMove = true;
                if (moveCount == 0)
                {
                    GameObject.Find("Container").transform.DOLocalMoveX(0f, 1f).OnComplete(() => isMove = false);
                }
                else if (moveCount == 1)
                {
                    GameObject.Find("Container").transform.DOLocalMoveX(-15f, 1f).OnComplete(() => isMove = false);
                }
                else if (moveCount == 2)
                {
                    GameObject.Find("Container").transform.DOLocalMoveX(-30f, 1f).OnComplete(() => isMove = false);
                }
                else  // never happend
                {
                    isMove = false;
                }
            }
            else
            {
                isMove = false;
            }
            Debug.Log("Right " + moveCount);
        }





    }

    /// <summary>
    /// Moves forward one page. For example, page 0 becomes 1 and slides to -15. At page 3 nothing
    /// moves.
    /// </summary>
    void RightClick()
    {
        if (!isMove)
        {
            if (moveCount < 3)
            {
                moveCount++;
                isMove = true;
                if (moveCount == 1)
                {
                    GameObject.Find("Container").transform.DOLocalMoveX(-15f, 1f).OnComplete(() => isMove = false);
                }
                else if (moveCount == 2)
                {
                    GameObject.Find("Container").transform.DOLocalMoveX(-30f, 1f).OnComplete(() => isMove = false);
                }
                else if (moveCount == 3)
                {
                    GameObject.Find("Container").transform.DOLocalMoveX(-45f, 1f).OnComplete(() => isMove = false);
                }
            }
            else
            {
                isMove = false;
            }
            Debug.Log("Left " + moveCount + " " + isMove);
        }




    }





    /// <summary>
    /// num is 1-based and is stored as the shape choice before the sound is picked from the table.
    /// </summary>
    void Selection(int num)
    {
        GameManager.Instance.ItemShapeSelect = num;
        GameObject.Find("Charge_01").GetComponent<ParticleSystem>().Play();
        GameObject.Find("Sfx").GetComponent<AudioSource>().clip = selectionSound[num - 1];
        GameObject.Find("Sfx").GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextScene());

    }
    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(.2f);
        GameObject.Find("Left").SetActive(false);
        GameObject.Find("Right").SetActive(false);
        yield return new WaitForSeconds(1f);

        // The LoadingCanvas prefab is loaded from Resources and must have a FadeScreen component.
        GameObject loading = Instantiate(Resources.Load("LoadingCanvas") as GameObject);
        loading.GetComponent<FadeScreen>().FadeInLoadingScreen(.1f);
        yield return new WaitForSeconds(.1f);

        // From selection to load, the waits add up to 0.2 + 1 + 0.1 + 0.4 + 1 = 2.7 s.
        AdsHandler.Instance.ShowIntestitial();
        yield return new WaitForSeconds(.4f);
        loading.GetComponent<FadeScreen>().FadeOutLoadingScreen(1.4f);


        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("SMScene3");
    }
}
