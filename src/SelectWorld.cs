using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectWorld : MonoBehaviour, IPointerUpHandler
{
    public SelectWorld()
    {
    }
    /// <summary>
    /// On release, saves the parent object's name, parsed as the world number, as the chosen world.
    /// </summary>
    public void World()
    {
        PPSerialization.Save("nowWorld", int.Parse(transform.parent.gameObject.name));
    }

    public void OnPointerUp(PointerEventData eventdata)
    {
        World();
        return;
    }
}
