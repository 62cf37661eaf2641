/*
 * Toggles a sliding panel button. Pressing pushes the inner btn child to the anchor origin.
 * Releasing flips didclick: opening moves the whole object 230 units left, offsets btn by 3 and
 * shows the on sprite, while closing returns both to their start and shows the off sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class openPanelBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public GameObject btn;
    public bool didclick;
    public GameObject inner;
    public Sprite onSprite;
    public Sprite offSprite;
    public Vector2 OriginalPos;
    public Vector2 Where;

    // Start is called before the first frame update
    void Awake() {
        didclick = false;
        btn = transform.Find("btn").gameObject;
        // Where is the btn child's resting position, read in Awake so that Start can use it.
        Where = btn.GetComponent<RectTransform>().anchoredPosition;
    }
    private void Start() {
        // OriginalPos is taken in Start, so the closed position is wherever the object sits on its
        // first frame.
        OriginalPos = transform.localPosition;
        if (didclick) {
            btn.GetComponent<RectTransform>().anchoredPosition = Where - new Vector2(3, 0);
            inner.GetComponent<Image>().sprite = onSprite;
        } else {
            btn.GetComponent<RectTransform>().anchoredPosition = Where;
            inner.GetComponent<Image>().sprite = offSprite;

        }
    }
    public void OnPointerDown(PointerEventData eventdata) {
        btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    public void OnPointerUp(PointerEventData eventdata) {
        if (didclick) {
            btn.GetComponent<RectTransform>().anchoredPosition = Where;
            transform.localPosition = OriginalPos;
            didclick = false;
            inner.GetComponent<Image>().sprite = offSprite;

        } else {
            btn.GetComponent<RectTransform>().anchoredPosition = Where - new Vector2(3, 0);
            transform.localPosition = OriginalPos - new Vector2(230, 0);
            didclick = true;
            inner.GetComponent<Image>().sprite = onSprite;
        }

    }
}
