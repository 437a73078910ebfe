/*
 * Spawns particle effects for coin pickups and structure explosions. Awake publishes the component
 * as the static Instance, and each Play call copies the given object at a position and rotation,
 * scales it uniformly and starts its ParticleSystem.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;
    public GameObject coinGetEffect;
    public GameObject strucExplodeEffect;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayCoinGetEffect(Vector3 position, Quaternion rotation, float scale)
    {
        Play(coinGetEffect, position, rotation, scale);
    }

    public void PlayStrucExplodeEffect(Vector3 position, Quaternion rotation, float scale)
    {
        Play(strucExplodeEffect, position, rotation, scale);
    }

    // The effect's SelfDesrtoy removes the copy.
    void Play(GameObject effect, Vector3 position, Quaternion rotation, float scale)
    {
        GameObject go = Instantiate(effect, position, rotation);
        go.transform.localScale = Vector3.one * scale;
        go.GetComponent<ParticleSystem>().Play();
    }
}
