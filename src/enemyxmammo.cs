/*
 * Bullet fired by enemyxm. It moves toward its target and, on contact, shows a wyboom effect and
 * damages a player or room. It destroys itself on any collision or when its target is gone.
 */
using UnityEngine;

public class enemyxmammo : MonoBehaviour
{
    private Canvas cas;
    public GameObject target;
    public int damage;
    private Vector3 startpos;

    private void Start()
    {
        // Canvas and spawn point are both captured in Start, before any Update moves the bullet.
        cas = FindObjectOfType<Canvas>();
        startpos = transform.position;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "player")
        {
            // The effect is loaded through ResourcesManager and placed at the hit object.
            GameObject wyboom = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "wyboom"),cas.transform,false);
            wyboom.transform.position = collision.transform.position;
            collision.gameObject.GetComponent<Player>().BeAtt(damage);
        }
        if (collision.transform.tag == "room")
        {
            GameObject wyboom = Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "wyboom"), cas.transform, false);
            wyboom.transform.position = collision.transform.position;
            collision.gameObject.GetComponent<room>().BeAtt(damage);
        }
        // Any collision removes the bullet, tagged or not.
        Destroy(gameObject);
    }
    private void Update()
    {
        if(target != null)
        {
            // Factor 1 makes it cover the spawn-to-target distance in about one second, half the
            // speed of the other enemies' bullets.
            transform.Translate((target.transform.position - startpos) * Time.deltaTime * 1); //运动
        }
        else
        {
            Destroy(gameObject);
        }
             
    }
}
