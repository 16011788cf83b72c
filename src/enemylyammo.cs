/*
 * Bullet fired by enemyly. It moves toward its target and deals its damage to a player or room on
 * contact, with no hit effect. It destroys itself on any collision or when the target no longer
 * exists.
 */
using UnityEngine;

public class enemylyammo : MonoBehaviour
{
    public GameObject target;
    public int damage;
    private Vector3 startpos;

    private void Start()
    {
        // Spawn point that fixes the direction and speed of every later step.
        startpos = transform.position;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "player")
        {
            collision.gameObject.GetComponent<Player>().BeAtt(damage);
        }
        if (collision.transform.tag == "room")
        {
            collision.gameObject.GetComponent<room>().BeAtt(damage);
        }
        // Any collision removes the bullet, tagged or not.
        Destroy(gameObject);
    }
    private void Update()
    {
        if(target != null)
        {
            // Covers the spawn-to-target distance in about half a second at factor 2.
            transform.Translate((target.transform.position - startpos) * Time.deltaTime * 2); //运动
        }
        else
        {
            Destroy(gameObject);
        }
             
    }
}
