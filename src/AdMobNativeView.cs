using System;
using UnityEngine;
using UnityEngine.UI;

public class AdMobNativeView : MonoBehaviour {
    public GameObject goContent;
    public Image adChoicesLogo;
    public Image imageTexture;
    public Text headlineText;
    public Text bodyText;
    public Text callToActionText;

    /// <summary>
    /// Raised with whether the native ad loaded.
    /// </summary>
    public event Action<bool> EventLoadEnd;
}
