/*
 * Holds one coach panel's data and display: the list position and item id it reports on click, a
 * numbered checkmark for its pick order, and a grayed, disabled state when locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoachingItemPanelInfo : MonoBehaviour
{

  public delegate void buttonEvent ( int _listno, int _itemid );

  private static string RESOURCE_DIR = string.Empty;
  public RawImage eRawImage;
  public GameObject eCheckmark;
  public RawImage eSelectNumImage;
  public Button eButton;

  public int eListNo;
  public int eSelectedNum = 0;

  public int eCoachId;
  public int eItemId = 0;

  private RectTransform m_RectTransform;

  // ボタンイベント
  private buttonEvent m_button_event;

  /// <summary>
  /// Indexed by pick order 1 to 10; the empty entry at 0 lets the order number be used directly.
  /// </summary>
  private static readonly string[] m_numberTexture = new string[]{
    string.Empty,
    "CoachCheckNum_01",
    "CoachCheckNum_02",
    "CoachCheckNum_03",
    "CoachCheckNum_04",
    "CoachCheckNum_05",
    "CoachCheckNum_06",
    "CoachCheckNum_07",
    "CoachCheckNum_08",
    "CoachCheckNum_09",
    "CoachCheckNum_10"
  };

  public void SetPos( float x, float y )
  {
    if( m_RectTransform == null ){
      m_RectTransform = this.gameObject.GetComponent<RectTransform>();
    }
    m_RectTransform.localPosition = new Vector2( x, y );
  }

  // 選択中のパネル表示
  public void SetButtonStatus( bool flag, int no = 0)
  {
    // eSelectedNum is recorded even when no image is shown, and 0 marks the panel as unpicked.
    // Numbers outside 1 to 10 leave the checkmark unchanged.
    eSelectedNum = no;
    if( flag )
    {
      if( no >= 1 && no <= 10 )
      {
        string path = "Scene/Coaching/sprite/" + m_numberTexture[no];
		eSelectNumImage.texture = Resources.Load(path) as Texture;
        eCheckmark.SetActive(true);
      }
    }
    else
    {
      eCheckmark.SetActive(false);
    }
  }

  public void LockButtonStatus( bool lock_flag )
  {
    if( lock_flag )
    {
      eRawImage.color = Color.gray;
    }
    else
    {
      eRawImage.color = Color.white;
    }

    // Disabling the Button component blocks clicks while the panel stays visible.
    eButton.enabled = !lock_flag;
  }

  public void OnClickButton()
  {
    if( m_button_event != null )
    {
      m_button_event( eListNo, eItemId );
    }
  }

  public void SetButtonEvent( buttonEvent eventMethod )
  {
    m_button_event = eventMethod;
  }
}
