/*
 * Drags an egg into a target area, cracks it there, then triggers the next step. A release inside
 * the XArea/YArea rectangle tweens the egg to ItemPositionInArea, locks dragging and runs
 * CrackTheEgg; a release outside tweens it back to ItemOldPosToGoBack. The crack coroutine plays
 * the break sequence, grows materialInBowl, moves the egg away and calls CompleteCheck.
 * CompleteCheck runs its follow-up at most once: move nextItem, send MethodName to reciverObject,
 * or nothing, plus optional particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// For outside boundries.
/// Also you can use it with box collider.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DragForEggs : MonoBehaviour
{
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;
    Vector3 screenPoint;
    Vector3 offset;
    int waterComplete;
    int oilComplete;
    public bool isIAmFirst;
    [Header("First x for minimum Value and second one for max value. and same as for YArea")]
    public Vector2 XArea;
    public Vector2 YArea;

    [Space(5)]
    [Header("Bowl Positions")]
    public Sprite EggBreak;
    public GameObject EggLayerScale;
    int totalTurns = 0;

    [Space(5)]
    public GameObject materialInBowl;
    /// <summary>
    /// ItemPositionInArea and ItemOldPosToGoBack are local positions, while the drop test uses
    /// world position.
    /// </summary>
    public Vector3 ItemPositionInArea;
    public Vector3 ItemOldPosToGoBack;
    /// <summary>
    /// Cleared once the egg is accepted. After that, drags no longer move it and releases no longer
    /// test the area.
    /// </summary>
    bool isDragWork = true;
    [Space(5)]
    public bool isPlayMusicAndParticles;
    public AudioClip eggCrackSound;
    public enum ObjectCall
    {
        ItemCall,
        MethodCall,
        none,
    }
    public ObjectCall call = ObjectCall.ItemCall;
    [Header("Function Calling")]
    public GameObject reciverObject;

    public string MethodName;
    [Header("itemCalling Calling")]
    public GameObject nextItem;
    public Vector2 itemPos;

    [Header("If Play Particle on The End of Activity")]
    public ParticleSystem partic;
    public bool isPlay;
    public bool ItemScaleToHint;
    bool oneTimeonly = false;
    private void Awake()
    {

    }
    void Start()
    {
        if (isIAmFirst)
        {
            // The first egg slides from where it was placed to its resting spot after half a
            // second.
            transform.DOLocalMove(ItemOldPosToGoBack, 1f).SetDelay(0.5f);
        }
        if (ItemScaleToHint)
        {
            Vector3 scale = transform.localScale;
            scale = new Vector3(scale.x + 0.1f, scale.y + 0.1f, 0);
            // Hint pulse: the egg grows by 0.1 on x and y, with a target z scale of 0, and yoyos
            // forever until a press pauses it.
            transform.DOScale(scale, 1f).SetEase(Ease.InCirc, 1f, 1f).SetLoops(-1, LoopType.Yoyo);
        }
    }
    private void OnMouseDown()
    {
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        Cursor.visible = true;
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
        if (ItemScaleToHint)
        {
            // DOPause pauses the tweens targeting this transform, which stops the hint pulse at
            // its current size.
            gameObject.transform.DOPause();
        }
    }
    private void OnMouseDrag()
    {
        
        
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // The dragged position is forced to z 4 whatever depth the cursor conversion gives.
        Vector3 pos = new Vector3(curPosition.x, curPosition.y, 4);
        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
        if (isDragWork)
        {
            transform.position = pos;
        }

    }

    private void OnMouseUp()
    {
        Cursor.visible = true;
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
        if (isDragWork)
        {
        // Example: with XArea (-1, 1) and YArea (0, 2), a drop at (0.5, 1) is accepted. A drop at
        // (0.5, 2) fails the strict upper y test and goes back.
        if (gameObject.transform.position.x > XArea.x)
        {
            if (gameObject.transform.position.y > YArea.x)
            {
                if (gameObject.transform.position.x < XArea.y)
                {
                    if (gameObject.transform.position.y < YArea.y)
                    {
                        // isDragWork is cleared at once, not when the 1 s tween ends, so the egg
                        // cannot be dragged during the move.
                        transform.DOLocalMove(ItemPositionInArea, 1f).OnComplete(CrackTheEgg);
                        isDragWork = false;
                    }
                    else
                    {
                        transform.DOLocalMove(ItemOldPosToGoBack, 0.5f);
                    }
                }
                else
                {
                    transform.DOLocalMove(ItemOldPosToGoBack, 0.5f);
                }
            }
            else
            {
                transform.DOLocalMove(ItemOldPosToGoBack, 0.5f);
            }
        }
        else
        {
            transform.DOLocalMove(ItemOldPosToGoBack, 0.5f);
            }
        }

    }

    void CrackTheEgg()
    {
        StartCoroutine(Co_CrackEgg());
        if (isPlayMusicAndParticles)
        {
            
            SoundManager.PlaySfxClip(eggCrackSound);
        }

    }
    /// <summary>
    /// The sequence lasts about 0.6 s: break sprite, then the layer and bowl growth, then the egg
    /// hidden, then the layer hidden, before the egg leaves and completion runs.
    /// </summary>
    IEnumerator Co_CrackEgg()
    {
        Debug.Log("Calling well");
        gameObject.GetComponent<SpriteRenderer>().sprite = EggBreak;
        yield return new WaitForSeconds(0.2f);
        EggLayerScale.SetActive(true);
        SoundManager.PlaySfx(eggCrackSound);
        materialInBowl.transform.DOScale(Vector3.one, 0.5f);
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        EggLayerScale.SetActive(false);

        OutOfTheScene();
        CompleteCheck();
    }
    void OutOfTheScene()
    {
        // Moves the egg to local (50, 50, 50) over 0.5 s; CallNext does the same.
        transform.DOLocalMove(new Vector3(50, 50, 50), 0.5f);
    }

    void CallNext()
    {
        transform.DOLocalMove(new Vector3(50, 50, 50), 0.5f);
    }
    public void CompleteCheck()
    {
        // Guards the follow-up so a second call, from the coroutine or from outside, does nothing.
        if (!oneTimeonly)
        {
            oneTimeonly = true;
            Debug.Log("all Done ");
            if (call == ObjectCall.ItemCall)
            {
                // itemPos is a Vector2, so nextItem's local z becomes 0. The 1 s delay starts the
                // move after the egg begins to leave.
                nextItem.transform.DOLocalMove(itemPos, 1f).SetDelay(1f);

            }
            else if (call == ObjectCall.MethodCall)
            {
                // SendMessage calls MethodName on each script of reciverObject that defines it.
                reciverObject.SendMessage(MethodName);
            }

            if (isPlay)
            {
                partic.Play();
            }
        }
    }
}
