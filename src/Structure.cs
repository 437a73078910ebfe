/*
 * Obstacle built from child blocks. Start gives every child a StructureItem so each block reacts
 * to the player on its own. The first trigger entry latches; if that was the player in the special
 * state, every block gets a rigidbody, an explosion force and a 3-second lifetime. The first
 * trigger exit latches in the same way; a player outside the special state gains energy, and each
 * child gets a fading copy drawn with a rim-outline shader.
 */
using DG.Tweening;
using UnityEngine;

public class Structure : MonoBehaviour
{
    private bool hasCollideEnter = false;
    private bool hasColliderExit = false;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.GetComponent<StructureItem>() == null)
            {
                transform.GetChild(i).gameObject.AddComponent<StructureItem>();       
            }
        }
    }

    public void Explode()
    {
        EffectManager.Instance.PlayStrucExplodeEffect(this.transform.parent.position, this.transform.parent.rotation, 1);//射事爆炸特效
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject sub = transform.GetChild(i).gameObject;
            // Each block gets its own Rigidbody and loses its tag so tag checks stop matching it,
            // then takes a force of 300 from the parent's position within radius 5.
            Rigidbody rigid = sub.AddComponent<Rigidbody>();
            sub.tag = "Untagged";
            rigid.AddExplosionForce(300, transform.parent.position, 5);
            // Vibration fires once for every child, not once per explosion.
            VibrateManager.VibrateMedium();
            Destroy(sub, 3);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the very first collider to enter is examined; the latch is set whatever its tag.
        if (!hasCollideEnter)
        {
            hasCollideEnter = true;
            if (other.CompareTag("Player"))
            {
                if (PlayerData.GetInstance().IsSpecialState)
                {
                    //射击砖块
                    Explode();
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (!hasColliderExit)
        {
            hasColliderExit = true;
            if (other.CompareTag("Player"))
            {
                if (!PlayerData.GetInstance().IsSpecialState)
                {
                    GameController.Instance.AddEnergy();


                    for (int i = 0; i < transform.childCount; i++)
                    {
                        Transform child = transform.GetChild(i);
                        // Only the copies fade and are destroyed; the original children are left
                        // as they are.
                        GameObject fade = Instantiate(child.gameObject, child.position, child.rotation);
                        fade.GetComponent<Renderer>().material.shader = Shader.Find("Toony Colors Free/Rim Outline");

                        fade.DoFadeEffect(1.5f).OnComplete(() =>
                        {
                        Destroy(fade);
                        });
                    }

                    VibrateManager.VibrateMedium();
                }
            }
        }
    }
}
