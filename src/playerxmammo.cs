/*
 * Acts as a shot that, each frame, moves along the vector from its spawn point to the target's
 * current position and disappears once the target is gone. Any collision destroys it; an
 * enemy-tagged hit also spawns a wyboom effect and deals damage.
 */
using UnityEngine;

public class playerxmammo : MonoBehaviour
{
    private Canvas cas;
    public GameObject target;
    public int damage;
    private Vector3 startpos;
    // Start is called before the first frame update
    void Start()
    {
        cas = FindObjectOfType<Canvas>();
        startpos = transform.position;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag=="enemy")
        {
            GameObject boomobj = Object.Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "wyboom"), cas.transform, false);
            boomobj.transform.position = collision.transform.position ;
            collision.gameObject.GetComponent<Enemy>().BeAtt(damage);
        }
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        if (target!=null)
        {
            // The step scales with the start-to-target distance, so a target 300 units away is
            // approached at 300 units per second.
            transform.Translate((target.transform.position - startpos) * Time.deltaTime*1);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
