using UnityEngine;

/// <summary>
/// The sprites of each slime colour, indexed by ItemColorSelect - 1.
/// </summary>
public class ImageCollection : MonoBehaviour {

    public Sprite[] BaseImage;
    public Sprite[] BreakImage;
    public Sprite[] StretchImage;
    public Sprite[] SplashImage;
}
