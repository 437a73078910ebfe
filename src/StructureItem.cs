/*
 * Makes a single structure block shatter when the player touches it. It spawns the Particle_Smash
 * prefab from Resources at the block, gives it the block's own material, disables the parent's
 * collider if one exists, and destroys the block.
 */
using UnityEngine;


[RequireComponent(typeof(Collider))]
public class StructureItem : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            ParticleSystem smash = Instantiate(Resources.Load<GameObject>("Particle_Smash"), transform.position, Quaternion.identity).GetComponent<ParticleSystem>();

            if (transform.parent != null)
            {
                Collider c = transform.parent.GetComponent<Collider>();
                if (c != null)
                {
                    c.enabled = false;
                }
            }


            smash.GetComponent<Renderer>().material = GetComponent<Renderer>().material;
            smash.Play();
            Destroy(gameObject);
        }
    }
}
