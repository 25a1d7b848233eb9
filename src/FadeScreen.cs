using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading screen: fades in over the scene change, then fades out and removes itself.
/// </summary>
public class FadeScreen : MonoBehaviour {

    public void FadeInLoadingScreen(float time)
    {
        Image screen = GetComponent<Image>();
        screen.color = new Color(screen.color.r, screen.color.g, screen.color.b, 0);
        screen.DOFade(1, time);
    }

    public void FadeOutLoadingScreen(float time)
    {
        GetComponent<Image>().DOFade(0, time).OnComplete(() => Destroy(gameObject));
    }
}
