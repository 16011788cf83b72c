/*
 * Bullet fired by enemylh. Each frame it moves along the line from its spawn point toward its
 * target, and it destroys itself when the target is gone. On a collision it shows a hit effect and
 * damages a player or room before removing itself.
 */
using UnityEngine;

public class enemylhammo : MonoBehaviour
{
    public GameObject target;
    public int damage;
    private Vector3 startpos;
    private Canvas cas;

    private void Awake()
    {
        // Canvas that the hit effects are parented to.
        cas = FindObjectOfType<Canvas>();
    }

    private void Start()
    {
        startpos = transform.position;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "player")
        {
            // Loads the hxboom effect through ResourcesManager and places it at the hit object.
            GameObject hxboom = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "hxboom"),cas.transform,false);
            hxboom.transform.position = collision.transform.position;
            collision.gameObject.GetComponent<Player>().BeAtt(damage);
        }
        if (collision.transform.tag == "room")
        {
            GameObject hxboom = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "hxboom"), cas.transform, false);
            hxboom.transform.position = collision.transform.position;
            collision.gameObject.GetComponent<room>().BeAtt(damage);
        }
        // Runs on every collision, whatever the tag.
        Destroy(gameObject);
    }
    private void Update()
    {
        if(target != null)
        {
            // The step uses the fixed spawn point, not the current position. At factor 2 it covers
            // the spawn-to-target distance in about half a second of frames, whatever that
            // distance is.
            transform.Translate((target.transform.position - startpos) * Time.deltaTime * 2); //运动
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
