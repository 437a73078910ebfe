/*
 * Keeps a BoxCollider, added if missing, sized to the RectTransform's sizeDelta with a depth of 1.
 * The size is checked on Awake and every frame and is only written when it differs.
 */
using UnityEngine;

public class UIBoxCollider : MonoBehaviour {

    private BoxCollider box;
    private RectTransform rectTrans;

    void Awake () {
        box = GetComponent<BoxCollider>();
        if (null == box)
        {
            box = gameObject.AddComponent<BoxCollider>();
        }
        rectTrans = GetComponent<RectTransform>();
        Update();
    }
  
    public void Update()
    {
        Vector3 size = new Vector3(rectTrans.sizeDelta.x, rectTrans.sizeDelta.y, 1);
        if (box.size != size)
        {
            box.size = size;
        }
    }
}
