/*
 * Moves a child named btn to a pressed height while the pointer is held. On release it returns the
 * child to rest, or in toggle mode alternates it between rest and a half-pressed height. Awake
 * records the rest position, so both handlers depend on it having run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NewButtonMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    GameObject btn;

    Vector3 start;
    public float end;
    float middle;
    public bool TickTock;
    public bool On;

    public Image image;
    public Sprite OnImage;
    public Sprite OffImage;

    void Awake()
    {
        // transform.Find returns null without a child named btn, and reading gameObject then
        // throws.
        btn = transform.Find("btn").gameObject;
        if (OffImage != null)
        {
            image.GetComponent<Image>().sprite = OffImage;
        }
        start = btn.GetComponent<RectTransform>().anchoredPosition;
        // Halfway between rest and pressed height: rest y 0 and end -10 give -5.
        middle = (start.y + end) / 2;
    }
    public void OnPointerDown(PointerEventData eventdata)
    {
        btn.GetComponent<RectTransform>().anchoredPosition = new Vector3(start.x, end, start.z);
    }

    public void OnPointerUp(PointerEventData eventdata)
    {
        if (TickTock == true)
        {
            // The half-pressed height marks On; the next release returns the child to rest and
            // clears it.
            if (On == true)
            {

                btn.GetComponent<RectTransform>().anchoredPosition = start;
                On = false;
            }
            else
            {
                btn.GetComponent<RectTransform>().anchoredPosition = new Vector3(start.x, middle, start.z);
                On = true;
            }
        }
        else
        {
            btn.GetComponent<RectTransform>().anchoredPosition = start;
        }
    }
}
