/*
 * Homing projectile that moves toward its target enemy. On touching an object tagged "enemy", it
 * spawns the "hxboom" effect there, deals its damage and destroys itself.
 */
using UnityEngine;

public class playerlhammo : MonoBehaviour
{
    public GameObject target;
    public int damage;
    private Vector3 startpos;
    public bool isatt;
    private Canvas cas;
    private void Awake()
    {
        cas = FindObjectOfType<Canvas>();
    }
    void Start()
    {
        startpos = this.transform.position;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "enemy")
        {
            // Parented to the canvas without keeping world position, then placed on the enemy that
            // was hit.
            GameObject ammoi = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "hxboom"), cas.transform, false);
            ammoi.transform.position = collision.transform.position;
            collision.gameObject.GetComponent<Enemy>().BeAtt(damage);
            Destroy(this.gameObject);
        }
    }
    void Update()
    {
        if (target != null)
        {
            // Each step is the vector from the fixed spawn point to the target's current position,
            // times 2 per second. A still target is reached in about half a second. Once the
            // target is destroyed, the projectile removes itself.
            transform.Translate((target.transform.position - startpos) * Time.deltaTime * 2);
        }
        else
        {
            Destroy(this.gameObject);
        }

    }
}
