/*
 * Base MonoBehaviour for player units, with empty virtual hooks for moving, firing, taking damage
 * and dying for subclasses to override.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    protected virtual void Start()
    {
        
    }
    void Update()
    {
        
    }
    
    public virtual void Move()
    {
        
    }
    public virtual void Fire(int att)
    {
        
    }

    public virtual void BeAtt(int att)
    {
        
    }
    public virtual void Die()
    {
        
    }
}
