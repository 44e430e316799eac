/*
 * While pressed, shrinks the assigned content_sprite by scaleTo, or this object if none is set. On
 * release it restores the scale saved at press time. A release must follow a press, because
 * start_scale starts at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    Vector3 start_scale = Vector3.zero;
    public float scaleTo = 0.9f;

    public GameObject content_sprite;

    // Use this for initialization
    void Start()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The content sprite's scale is kept, and given back to it on release.
        start_scale = getContentSprite().transform.localScale;

        // Shrinks only while the Button is enabled. Release still writes back the saved scale,
        // which in that case is unchanged.
        if (this.GetComponent<Button>().enabled){
            getContentSprite().transform.localScale = new Vector3(start_scale.x * scaleTo, start_scale.y * scaleTo, start_scale.z * scaleTo);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        getContentSprite().transform.localScale = start_scale;
    }

    GameObject getContentSprite(){

        GameObject m_content = this.gameObject;
            
        if (content_sprite != null){
            m_content = content_sprite;
        }

        return m_content;
    }
}
