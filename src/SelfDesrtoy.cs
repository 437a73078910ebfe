using UnityEngine;

public class SelfDesrtoy : MonoBehaviour
{
    public float exisTime = 5;
    // Start is called before the first frame update
    void Start()
    {
        // Removed after exisTime seconds or on leaving every camera's view, whichever comes first.
        Destroy(gameObject, exisTime);
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
