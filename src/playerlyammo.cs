/*
 * Homing projectile that steps toward its target with a speed scaled to its starting distance. On
 * touching an object tagged "enemy", it deals its damage and destroys itself without spawning an
 * effect.
 */
using UnityEngine;

public class playerlyammo : MonoBehaviour
{
    public GameObject target;
    public int damage;
    private Vector3 startpos;
    void Start()
    {
        startpos = this.transform.position;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "enemy")
        {
            collision.gameObject.GetComponent<Enemy>().BeAtt(damage);
            Destroy(this.gameObject);
        }
    }
    void Update()
    {
        if(target!=null)
        {
            // Twice per second the step covers the vector from the spawn point to the target's
            // current position. Once the target is destroyed, the projectile removes itself.
            transform.Translate((target.transform.position - startpos) * Time.deltaTime * 2);
        }
        else
        {
            Destroy(this.gameObject);
        }
        
        
    }
}
