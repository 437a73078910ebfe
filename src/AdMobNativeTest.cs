/*
 * Holds inspector-assigned references to the parts of a native ad layout; the class has no
 * methods, so nothing here fills them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class AdMobNativeTest : MonoBehaviour
{
    public RawImage adChoicesLogo;
    public RawImage iconTexture;
    public GameObject textureList;
    public RawImage pTexture;
    public Text advertiserText;
    public Text bodyText;
    public Text callToActionText;
    public Text headlineText;
    public Text price;
    public Text store;
    public Text starRating;
}
