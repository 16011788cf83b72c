/*
 * Base panel component whose type steers UIManager's tracking; Show reactivates the object and
 * raises it above its sibling panels.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    public PanelType type;

    public virtual void Init()
    {

    }
    public virtual void Show()
    {
        gameObject.SetActive(true);
        gameObject.transform.SetAsLastSibling();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void DestroyThis()
    {
        Destroy(gameObject);
    }
}
