/*
 * When the pointer is released on this object, saves its parent object's name under nowCharacter.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectChar : MonoBehaviour, IPointerUpHandler
{
    public SelectChar()
    {
    }
    public void Char()
    {
        PPSerialization.Save("nowCharacter", transform.parent.gameObject.name);
    }

    public void OnPointerUp(PointerEventData eventdata)
    {
        Char();
        return;
    }
}
