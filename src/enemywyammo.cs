/*
 * Bomb carried by enemywy. It sits under the carrier's launch point until its isatt flag is set,
 * then detaches to the canvas and falls under gravity. On any collision it shows a wyboom effect
 * and damages a player or room before removing itself. It also removes itself once it falls below
 * y -540.
 */
using UnityEngine;

public class enemywyammo : MonoBehaviour
{
    public int damage;
    /// <summary>
    /// Set by enemywy.Fire and cleared here after the release is done.
    /// </summary>
    public bool isatt;
    private Canvas cas;

    private void Awake()
    {
        // Canvas used both as the new parent on release and as the parent of hit effects.
        cas = FindObjectOfType<Canvas>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "player")
        {
            // The effect is loaded through ResourcesManager and placed at the hit object's
            // position.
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
        // Runs on every collision, tagged or not, including any collision while the bomb is still
        // being carried.
        Destroy(gameObject);
    }
    private void Start()
    {
        
    }
    private void Update()
    {
        if (transform.position.y <= -540) //小于-540时销毁
        {
            Destroy(gameObject);
        }
        if (isatt == true) //如果间歇到时间  发射子弹
        {
            // Reparenting stops the bomb from following the carrier, which keeps flying left.
            transform.SetParent(cas.transform);//脱离父物体
            // Gravity now acts on the Rigidbody2D at five times normal strength, so the bomb falls
            // from where it was released.
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 5;
            // Clearing the flag makes the release happen only once.
            isatt = false;
        }
    }
}
