/*
 * Projectile launched by enemyhx that moves toward its target each frame. On its first 2D
 * collision it spawns an hxboom effect when it hits a player or room, applies damage, and destroys
 * itself.
 */
using UnityEngine;

public class enemyhxammo : MonoBehaviour
{
    //人的位置 目标
    public GameObject target;
    //伤害
    public int damage;
    //起始点
    private Vector3 startpos;

    //爆炸预设体的父物体
    private Canvas cas;
    private void Awake()
    {
        cas = GameObject.FindObjectOfType<Canvas>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Fixed at spawn, so each step points from this start point to the target's current
        // position.
        startpos = transform.position;
    }

    //碰撞逻辑
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "player")
        {

            GameObject gameO = GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "hxboom"), cas.transform, false);
            gameO.transform.position = collision.transform.position;
            collision.gameObject.GetComponent<Player>().BeAtt(damage);
        }

        if (collision.transform.tag == "room")
        {

            GameObject gameO = GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourcesLoad<GameObject>(ResourcesType.Item, "hxboom"), cas.transform, false);
            gameO.transform.position = collision.transform.position;
            collision.gameObject.GetComponent<room>().BeAtt(damage);
        }
        // Any collision ends the projectile, including collisions with objects of other tags.
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            // Speed scales with the start-to-target distance. A 300-unit gap gives 600 units per
            // second, so a still target is reached in about half a second. Movement is in local
            // axes.
            transform.Translate((target.transform.position - startpos) * Time.deltaTime * 2);
        }
        else
        {
            Destroy(gameObject);
        }
       

    }

    
}
