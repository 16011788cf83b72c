using UnityEngine;

public class click : MonoBehaviour
{
    private float time;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time >= 0.35f)
        {
            Destroy(gameObject);
        }
    }
}
