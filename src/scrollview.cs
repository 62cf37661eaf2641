/*
 * Makes a ScrollRect snap to items. On enable the items in contents are laid out DISTANCE apart
 * along x and the view jumps to the selected index. Each frame Update checks the scroll speed,
 * picks the item nearest the view's position, and once the pointer is up and the speed is low,
 * eases the view onto it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class scrollview : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public GameObject scrollView;
    public string NAME;
    public float DISTANCE;
    public float LIMIT;
    public bool biggerSelected;
    
    
    

    public List<GameObject> contents;
    public List<string> savedContent;
    public float contentNum;

    public float selected;
    

    public bool Dragging;
    public bool slow;
    public bool stop;

    void Start ()
    {	
	}

    private void OnEnable()
    {
        contentNum = contents.Count;

        PlaceContents();
        MoveScrollVeiw();
    }

    
    public void OnPointerDown(PointerEventData data)
    {
        Dragging = true;
        stop = false;
    }
    public void OnPointerUp(PointerEventData data)
    {
        Dragging = false;
    }
    
   void PlaceContents()
    {

        for (int i = 0; i < contentNum; i++)
        {
            contents[i].transform.localPosition = new Vector3(DISTANCE*i,0,0);
        }
    }
    void MoveScrollVeiw()
    {
        // Places the view on the selected item, at the offset LerpToSelected targets.
        scrollView.transform.localPosition = new Vector3(-1 * selected * DISTANCE, 0, 0);
    }
    void FindSelected()
    {
        // Nearest item from the view offset, clamped to the list: with DISTANCE 200, x = -350
        // gives 1.75, rounded to 2.
        selected = Mathf.Round(scrollView.transform.localPosition.x/DISTANCE * -1);
        if (selected < 0) selected = 0;
        if (selected >= contentNum) selected = contentNum - 1;
    }

    void LerpToSelected()
    {
        if (Dragging == false && slow)
        {
            if (!stop)
            {
                // Velocity is zeroed once per release so the ScrollRect's inertia doesn't fight
                // the easing; OnPointerDown clears stop for the next release.
                GetComponent<ScrollRect>().velocity = Vector2.zero;
                stop = true;
            }
            Vector3 target = new Vector3(-1 * selected * DISTANCE, 0, 0);
            // Moves 10% of the remaining gap each frame, so the approach slows near the target.
            scrollView.transform.localPosition = Vector3.Lerp(scrollView.transform.localPosition, target, 0.1f);
        }   
    }
    void highlightSelected()
    {
        for (int i = 0; i<contentNum; i++)
        {
            // selected is a whole number after rounding, so comparing it with the int index is
            // exact.
            if (i == selected) contents[i].transform.localScale = Vector3.one * 1.1f;
            else contents[i].transform.localScale = Vector3.one * 1.0f;

        }
    }

    void CheckSlow()
    {
        // LIMIT is compared with the squared speed: LIMIT 100 counts speeds up to 10 as slow.
        if (Vector2.SqrMagnitude(GetComponent<ScrollRect>().velocity) <= LIMIT)
        {
            slow = true;
        }
        else
        {
            slow = false;
        }
    }
    // Update is called once per frame
    void Update () {
        CheckSlow();
        FindSelected();
        LerpToSelected();
        if(biggerSelected) highlightSelected();
    }
}
