using UnityEngine;

/// <summary>
/// Keeps a BoxCollider sized to this RectTransform, adding one if missing.
/// </summary>
public class UIBoxCollider : MonoBehaviour {

    private BoxCollider box;
    private RectTransform t;

    void Awake () {
        box = GetComponent<BoxCollider>();
        if (null == box)
        {
            box = gameObject.AddComponent<BoxCollider>();
        }
        t = GetComponent<RectTransform>();
        Update();
    }
  
    public void Update()
    {
        Vector3 size = new Vector3(t.sizeDelta.x, t.sizeDelta.y, 1);
        // Assigns only on change to avoid resetting the collider every frame.
        if (box.size != size)
        {
            box.size = size;
        }
    }
}
