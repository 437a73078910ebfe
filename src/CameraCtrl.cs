using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0, 6, -8);
    public float shakeTime = 0.3f;
    float shake;

    // Follows behind the figure and turns with it; a shake bobs it up and down.
    void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, target.position + target.rotation * offset, 0.1f);
        transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, 0.1f);
        if (shake > 0)
        {
            shake -= Time.deltaTime;
            transform.position += Vector3.up * (Mathf.Sin(shake * 80) * 0.2f);
        }
    }

    public void OnCollideStructure()
    {
        shake = shakeTime;
    }
}
