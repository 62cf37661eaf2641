/*
 * Pages a horizontal stage scroll view in 720-unit steps. On enable it opens on the page holding
 * StageMaker's lastStage for the current world. Each frame it eases the view toward the selected
 * page, and the arrows change that page.
 */
using UnityEngine;
using UnityEngine.UI;
public class pageScript : MonoBehaviour
{
    public int world;
    public int pageNumber;
    public GameObject[] pages;
    public GameObject rightArrow;
    public GameObject leftArrow;
    public GameObject scorllview;
    public StageMaker mySm;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void Move()
    {
        // Moves 30% of the remaining distance each frame, so the scroll speed depends on frame
        // rate.
        scorllview.transform.localPosition = Vector2.Lerp(scorllview.transform.localPosition, new Vector2(-720 * pageNumber, 0), 0.3f);
    }

    private void OnEnable()
    {
        Debug.Log("ENABLE");
        mySm = GameObject.Find("StageManager").gameObject.GetComponent<StageMaker>();
        // With nine stages per page, a lastStage of 20 opens page 2.
        pageNumber = mySm.lastStage[UserInformation.nowWorld] / 9;

        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].transform.localPosition = new Vector2(i * 720, 0);
        }
        // Jumps straight to the page, so enabling shows no scroll animation.
        scorllview.transform.localPosition = new Vector2(-720*pageNumber, 0);
        rightArrow.SetActive(pageNumber != pages.Length - 1);
        leftArrow.SetActive(pageNumber != 0);
        ShowPage();
    }

    void ShowPage()
    {
        Debug.Log("SHOW");
        for (int i = 0; i < pages.Length; i++)
        {
            // Only the current page and its direct neighbours stay active.
            if (Mathf.Abs(i - pageNumber) < 2) pages[i].SetActive(true);
            else pages[i].SetActive(false);
        }
    }

    public void ClickRightArrow()
    {
        // There is no clamp here; hiding the arrow on the last page is what stops further presses.
        pageNumber++;
        if (pageNumber == pages.Length - 1) rightArrow.SetActive(false);
        leftArrow.SetActive(true);
        ShowPage();
    }
    public void ClickLeftArrow()
    {
        pageNumber--;
        if (pageNumber == 0) leftArrow.SetActive(false);
        rightArrow.SetActive(true);
        ShowPage();
    }

}
