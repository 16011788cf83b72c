/*
 * Acts as a projectile: any 2D collision destroys it, and an enemy-tagged hit also spawns a
 * "wyboom" effect there and deals damage. Update removes it at world y -540 or below, and when
 * isatt is set it moves under the canvas and turns on gravity.
 */
using UnityEngine;

public class playerwyammo : MonoBehaviour
{
    public int damage;
    public bool isatt;
    private Canvas cas;
    private void Awake()
    {
        cas = FindObjectOfType<Canvas>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "enemy")
        {
            GameObject boomobj = Object.Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "wyboom"), cas.transform, false);
            boomobj.transform.position = collision.transform.position;
            collision.gameObject.GetComponent<Enemy>().BeAtt(damage);
        }
        Destroy(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y<=-540)
        {
            Destroy(gameObject);
        }
        if (isatt)
        {
            transform.SetParent(cas.transform);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 5;
            // Clearing the flag makes the reparent and gravity change run once per request.
            isatt = false;
        }
    }
}
