/*
 * Inspector-set references for a native ad layout: text fields, media and icon objects, the
 * call-to-action button, the content root and a placement id. It holds data only.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookNativeView : MonoBehaviour
{

    [Header("Text:")]
    public Text advertiserName = null;

    public Text socialContext = null;

    public Text body = null;

    public Text sponsored = null;

    [Header("Images:")]
    public GameObject mediaView = null;

    public GameObject iconImage = null;

    [Header("Buttons:")]
    public Button callToActionButton = null;

    public GameObject goAdContent = null;

    public string placementId;
}
