/*
 * Pages through totalPage pages (currentPage is 1-based) and keeps up to two scroll bars in step
 * with the page. Bar values snap to totalStepPoint evenly spaced steps, where step i stands for
 * page i+1. Mouse wheel, arrow clicks, bar drags and the currentPage setter all change the page;
 * wheel and clicks raise their own events, and drags raise onMoveScrollEvent. currPositions and
 * lastPosition record the last step, so bar callbacks report only real step changes. Wheel input
 * is throttled by a countdown ticked in Update.
 */
using UnityEngine;

public class ChangePageManage : MonoBehaviour
{
    public delegate void OnMouseScrollEvent(GameObject go, int page);
    public delegate void OnMouseScrollCloseTips(GameObject go, int page);
    public delegate void OnMouseClickEvent(GameObject go, int page);
    public delegate void OnMoveScrollEvent(GameObject go, int page);
    public event OnMouseScrollEvent onMouseScrollEvent;
    public event OnMouseScrollCloseTips onMouseScrollCloseTips;
    public event OnMouseClickEvent onMouseClickEvent;
    public event OnMoveScrollEvent onMoveScrollEvent;

    /// <summary>
    /// Each of these wrappers raises its event only when it has subscribers.
    /// </summary>
    void OnMouseScroll(GameObject go, int page)
    {
        if (onMouseScrollEvent != null) onMouseScrollEvent(go, page);
    }

    void OnMouseCloseTips(GameObject go, int page)
    {
        if (onMouseScrollCloseTips != null) onMouseScrollCloseTips(go, page);
    }

    void OnMouseClick(GameObject go, int page)
    {
        if (onMouseClickEvent != null)
            onMouseClickEvent(go, page);
    }

    void OnMoveBarEvent(GameObject go, int page)
    {
        if (onMoveScrollEvent != null)
            onMoveScrollEvent(go, page);
    }

    private UIScrollBar myScrollbars;
    private CustomScrollBar myCustomScrollbars;
    private int currPositions = 0;
    private int lastPosition = 0;
    private float onScrollTime = 0.3f;
    private int totalPages = 15;
    /// <summary>
    /// Starts at 1, so wheel input is ignored for the first second. Afterwards the count runs down
    /// to just below zero and stops there.
    /// </summary>
    private float scrollTimeCount = 1f;
    private int pageTotals = 1;
    private int lineCounts = 5;
    private int currPage = 1;
    private int totalStepPoints = 5;
    private int tempScrollIndex = 1;

    void Update()
    {
        if (scrollTimeCount < 0) return;
        scrollTimeCount -= Time.deltaTime;
    }

    #region Properties
    public int totalPage
    {
        get { return totalPages; }
        set {
            totalPages = value;
            // Steps are the gaps between pages, so 5 pages give 4 steps, at bar values 0, 0.25,
            // 0.5, 0.75 and 1.
            totalStepPoints = totalPages - 1;
        }
    }

    public int lineCount
    {
        get { return lineCounts; }
        set { lineCounts = value; }
    }

    public int pageTotal
    {
        get { return pageTotals; }
        set { pageTotals = value; }
    }

    public float onScrollCDTime
    {
        get { return onScrollTime; }
        set { onScrollTime = value; }
    }

    public int currentPage
    {
        get { return currPage; }
        // The setter moves any attached bar but raises no page event itself.
        set {
            currPage = value;
            if (myScrollbars != null)
            {
                MoveScrollbarToPoint(currPage - 1);
            }

            if (myCustomScrollbars != null)
            {
                MoveScrollbarToPoint(currPage - 1);
            }
        }
    }

    public UIScrollBar myScrollbar
    {
        get { return myScrollbars; }
        // Subscribes the snapping handler to the bar's onChange.
        set { myScrollbars = value; myScrollbars.onChange += OnChangeScrollbarPos; }
    }

    public CustomScrollBar myCustomScrollbar
    {
        get { return myCustomScrollbars; }
        set 
        { 
            myCustomScrollbars = value; 
            myCustomScrollbars.onChange += OnChangeCustomScrollbarPos; 
        }
    }

    public int currScrollBarPosition
    {
        get { return currPositions; }
        set { currPositions = value; }
    }

    public int totalStepPoint
    {
        get { return totalStepPoints; }
        set { totalStepPoints = value; }
    }
    #endregion

    /// <summary>
    /// Snaps the bar to the nearest step and mirrors that value to the other bar. The loop uses
    /// only the segment from i/n to (i+1)/n that contains the value (j is always i+1 inside the
    /// loop), and a value exactly halfway goes to the upper step. Example with 4 steps and value
    /// 0.6: segment 2 spans 0.5 to 0.75, and 0.6 is nearer 0.5, so the result is value 0.5, step 2,
    /// page 3.
    /// </summary>
    private void OnChangeCustomScrollbarPos(CustomScrollBar sb)
    {
        if (totalStepPoints == 0) return;
        float pos = 0;
        // A value outside 0..1 matches no segment, which leaves pos at 0 and the step unchanged.
        float scv = sb.scrollValue;
        for (int i = 0; i < totalStepPoints; i++)
        {
            float stepPos = (float)i / totalStepPoints;
            int j = i + 1 > totalStepPoints ? i : i + 1;
            float nextStepPos = (float)j / totalStepPoints;
            if (scv <= nextStepPos && scv >= stepPos)
            {
                if (Mathf.Abs(scv - nextStepPos) > Mathf.Abs(scv - stepPos))
                {
                    pos = stepPos;
                    currPositions = i;
                }
                else
                {
                    currPositions = i + 1;
                    pos = nextStepPos;
                }
                break;
            }
        }

        if (myScrollbars != null)
        {
            myScrollbars.scrollValue = pos;
        }
        myCustomScrollbars.scrollValue = pos;

        // A drag that snaps back to the same step raises no event.
        if (lastPosition == currPositions) return;
        lastPosition = currPositions;
        if (currPage != currPositions + 1 && totalPages > 0)
        {
            currPage = currPositions + 1;
            OnMoveBarEvent(gameObject, currPage);
        }
    }

    /// <summary>
    /// Same snapping as the custom-bar handler, with the two bars' roles swapped.
    /// </summary>
    private void OnChangeScrollbarPos(UIScrollBar sb)
    {
        if (totalStepPoints == 0) return;
        float pos = 0;
        float scv = sb.scrollValue;
        for (int i = 0; i < totalStepPoints; i++)
        {
            float stepPos = (float)i / totalStepPoints;
            int j = i + 1 > totalStepPoints ? i : i + 1;
            float nextStepPos = (float)j / totalStepPoints;
            if (scv <= nextStepPos && scv >= stepPos)
            {
                if (Mathf.Abs(scv - nextStepPos) > Mathf.Abs(scv - stepPos))
                {
                    pos = stepPos;
                    currPositions = i;
                }
                else
                {
                    currPositions = i + 1;
                    pos = nextStepPos;
                }
                break;
            }
        }
        myScrollbars.scrollValue = pos;

        if (myCustomScrollbars != null)
        {
            myCustomScrollbars.scrollValue = pos;
        }

        if (lastPosition == currPositions) return;
        lastPosition = currPositions;
        if (currPage != currPositions + 1 && totalPages > 0)
        {
            currPage = currPositions + 1;
            OnMoveBarEvent(gameObject, currPage);
        }
    }

    /// <summary>
    /// Sets both bars to index divided by the step count; for example, page 3 of 5 gives index 2
    /// and value 0.5. It also records index as both the current and the last step, so a later snap
    /// to this value is not reported as a move.
    /// </summary>
    private void MoveScrollbarToPoint(int index)
    {
        if (totalStepPoints == 0) return;
        if (myScrollbars != null)
        {
            myScrollbars.scrollValue = (float)index / totalStepPoints;
        }

        if (myCustomScrollbars != null)
        {
            myCustomScrollbars.scrollValue = (float)index / totalStepPoints;
        }

        currPositions = index;
        lastPosition = index;
    }

    /// <summary>
    /// pgae is a signed page offset, and the resulting page is clamped to 1..totalPages.
    /// </summary>
    private void MouseScrollSetCurrentPage(int pgae)
    {
        // The page before this step, which a click or the bar may have changed since the last one.
        tempScrollIndex = currPage;
        if (pgae > 0)
        {
            currPage += pgae;
            if (currPage >= totalPages)
            {
                currPage = totalPages;
            }
        }
        else
        {
            currPage += pgae;
            if (currPage <= 1)
            {
                currPage = 1;
            }
        }

        // Nothing is raised when there is one page or when the page did not change. The scroll
        // event fires before the bars move, and the close-tips event fires after.
        if (tempScrollIndex != currPage && totalPages > 1)
        {
            OnMouseScroll(gameObject, currPage);
            if (myScrollbars != null)
            {
                MoveScrollbarToPoint(currPage - 1);
            }
            if (myCustomScrollbars != null)
            {
                MoveScrollbarToPoint(currPage - 1);
            }
            tempScrollIndex = currPage;
            OnMouseCloseTips(gameObject, currPage);
        }
    }

    public void MouseScrollSetPage(float delta)
    {
        if (scrollTimeCount > 0) return;

        // The cooldown is fixed at 0.3 seconds for fewer than 5 pages; otherwise it is
        // onScrollCDTime.
        scrollTimeCount = totalPages < 5 ? 0.3f : onScrollTime;

        // The wheel delta is scaled by -10 and truncated, so 0.1 moves one page back and -0.1 one
        // page forward. A delta smaller than 0.1 in size moves nothing but still starts the
        // cooldown.
        MouseScrollSetCurrentPage((int)(delta * 10 * -1));
    }

    /// <summary>
    /// -1 goes back one page and 1 goes forward; any other value re-raises the click event for the
    /// current page. At either end the page is clamped and the method returns without raising
    /// anything, so page 1 with -1 silently stays page 1.
    /// </summary>
    public void MouseClickSetPage(int addOrCut)
    {
        if (addOrCut == -1)
        {
            currPage--;
            if (currPage < 1)
            {
                currPage = 1;
                return;
            }
        }
        else if (addOrCut == 1)
        {
            currPage++;
            if (currPage > totalPages)
            {
                currPage = totalPages;
                return;
            }
        }

        if (totalPages < 1) return;

        OnMouseClick(gameObject, currPage);
        if (myScrollbars != null)
        {
            MoveScrollbarToPoint(currPage - 1);
        }

        if (myCustomScrollbars != null)
        {
            MoveScrollbarToPoint(currPage - 1);
        }
    }
}
