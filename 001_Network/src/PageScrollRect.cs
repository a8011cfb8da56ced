/*
 * Turns a Unity ScrollRect into a paged scroller. A drag or a GoToLeft/GoToRight call changes the
 * current page index, iTween slides the content to that page, and the matching page indicator is
 * switched on. If the page count and the indicator count differ in the inspector, Start leaves
 * every indicator in its existing state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PageScrollRect : ScrollRect {

    public float	ePageWith;
    public int		ePageNum;
    public float    eMoveTime;
    public float    eFlickTime = 0.2f;

    private Vector3 mDragBeginPos;
    /// <summary>
    /// Current page index, starting at the second page (1); the guards keep it between 0 and
    /// ePageNum - 1.
    /// </summary>
    private int     mLookWindow = 1;
    private float   mStartTime;

    public GameObject[] ePageIconOn;

    void Start () {

        if (ePageNum != ePageIconOn.Length) {  //ページ数とアイコンの数が違うと表示が狂うのできりあげる
            return;
        }

        SetLookPageIcon();
    }

    public void InitLockWindow() {
        mLookWindow = 1;
        movePage(0);
    }

    public override void OnBeginDrag(PointerEventData eventData) {
        mDragBeginPos = content.localPosition;
        base.OnBeginDrag(eventData);

        mStartTime = Time.realtimeSinceStartup;
    }

    public override void OnEndDrag(PointerEventData eventData) {
        Vector3 pos   = content.localPosition;
        float dragLen = pos.x - mDragBeginPos.x;
        float endTime = Time.realtimeSinceStartup;

        // A page turns after a long drag or a short fast flick. With ePageWith 600 and ePageNum 3,
        // a drag over 200 always turns the page, and one over 100 also turns it if it ends within
        // eFlickTime (0.2 s).
        if (System.Math.Abs(dragLen) > (ePageWith / ePageNum) || (System.Math.Abs(dragLen) > (ePageWith / 6) && (endTime - mStartTime) < eFlickTime)) {
            // A positive drag means the content moved right, so the index steps back one page.
            if (dragLen > 0) {
                if (mLookWindow > 0) {
                    mLookWindow--;
                }
            }
            else if (mLookWindow < (ePageNum - 1)) {
                mLookWindow++;
            }
        }

        // Runs even when the page did not change, so a short drag slides back to the current page.
        movePage(eMoveTime);

        base.OnEndDrag(eventData);
    }

    private void movePage(float moveTime) {
        Vector3 pos = content.gameObject.transform.localPosition;
        // The page offset is -ePageWith times the index, so page 2 at width 600 sits at x -1200.
        Vector3 movePos = new Vector3(-ePageWith * mLookWindow, pos.y, pos.z);

        // A time of 0, as InitLockWindow passes, makes the jump immediate.
        iTween.MoveTo(content.gameObject, iTween.Hash("position", movePos, "time", moveTime, "easeType", iTween.EaseType.easeOutQuad, "islocal", true));

        SetLookPageIcon();
    }

    private void SetLookPageIcon() {
        // Only the indicator at the current index is switched on; if the index is outside the
        // array, every indicator is off.
        for(int i=0; i < ePageIconOn.Length; i++){
            if (i == mLookWindow) {
                ePageIconOn[i].SetActive(true);
            }
            else {
                ePageIconOn[i].SetActive(false);
            }
        }
    }

	//<summary>現在のページを取得する</summary>
	public int GetCurrentPage()
	{
		return mLookWindow;
	}

	public void GoToRight()
	{
		if( mLookWindow < (ePageNum - 1) )
		{
			mLookWindow++;
			movePage( eMoveTime );
	        // The sound plays only when the page actually moved.
	        if (Sound.mIsSoundLoad) { // サウンド読み込み完了してない時は再生しない
		        Sound.PlayDecideSE();
			}
		}
	}

	public void GoToLeft()
	{
		if( mLookWindow > 0 )
		{
			mLookWindow--;
			movePage( eMoveTime );
			
	        if (Sound.mIsSoundLoad) { // サウンド読み込み完了してない時は再生しない
		        Sound.PlayDecideSE();
			}
		}
	}
}
