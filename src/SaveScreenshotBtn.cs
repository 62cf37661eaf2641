/*
 * On pointer release, calls btn on the SaveScreenshot component of the assigned manager object.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class SaveScreenshotBtn : MonoBehaviour, IPointerUpHandler
{
    public GameObject ScreenShotManager;
    public void OnPointerUp(PointerEventData eventdata)
    {
        ScreenShotManager.GetComponent<SaveScreenshot>().btn();
    }
}
