/*
 * Provides a debug screen for picking a nationality number. ClickNationalityOpenButton shows
 * NationalityCanvas and hides SettingWindow, both under DebugMenu/DebugWindow. While the object is
 * active, OnGUI draws a translucent full-screen background, a Close button and a two-column toggle
 * grid of names. Close stores the grid index through DebugMenu.SetDebugNationNo and swaps the
 * canvases back. It then writes the name for the number read back from DebugMenu into the setting
 * window's label.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugNationalityButton : MonoBehaviour
{
    private enum NationalityName
    {
        Jpn,
        Usa,
        Chn,
        Max
    }
    /// <summary>
    /// Sized by Max, in enum order; the grid's selected index is used directly as the nationality
    /// number.
    /// </summary>
    private static readonly string[] NATIONALITY_NAME_TBL = new string[(int)NationalityName.Max]
    {
        "日本", "アメリカ", "中国"
    };

    private static float buttonSizeBaseW;
    private static float buttonSizeBaseH;
    private static float textSizeBaseW;
    private static float textSizeBaseH;
    private float scale = 1f;

    private int selectGrid;
    private Texture2D bgTexture;
    private GUIStyle labelStyle = new GUIStyle();

    void Start( )
    {
        // A small texture filled with one translucent green, used as the background of a group
        // that spans the whole screen.
        bgTexture = new Texture2D( 16 , 16 );
        Color color = new Color( 0.0f , 0.5f , 0.0f , 0.8f ) ;
        for ( int y = 0; y < bgTexture.height; y++ )
        {
            for ( int x = 0; x < bgTexture.width; x++ )
            {
                bgTexture.SetPixel( x , y , color );
            }
        }
        bgTexture.Apply();

        GUIStyleState labelState = new GUIStyleState();
        labelState.textColor = new Color( 1 , 1 , 1 , 1 );
        labelStyle.normal = labelState;        
    }

    public static string GetNationalityName(int no)
    {
        NationalityName dn = (NationalityName)no;
        // Numbers outside 0 to 2, such as -1 or 3 (Max), return an empty string.
        if (dn >= NationalityName.Jpn && dn < NationalityName.Max)
        {
            return NATIONALITY_NAME_TBL[(int)dn];
        }

        return string.Empty;
    }

    void OnGUI( )
    {
        // Scale is measured against a 640-pixel-wide reference and never drops below 1; at 1280
        // pixels wide it is 2, giving a 140x60 Close button and a font size of 24.
        scale = Screen.width / 640f;
        if ( scale < 1f )
        {
            scale = 1f;
        }
        float buttonWidth = 70f * scale;
        float buttonHeight = 30f * scale;

        labelStyle.fontSize = (int)(12 * scale);

        if ( !gameObject.activeSelf )
        {
            return;
        }

        Rect areaRect = new Rect( 0 , 0 , Screen.width , Screen.height );
        GUIStyle areaStyle = new GUIStyle();
        areaStyle.normal.background = bgTexture;
        // The empty group only paints the background texture.
        GUI.BeginGroup( areaRect, areaStyle );
            
        GUI.EndGroup( );

        // The Close button and label use raw screen coordinates; only the grid below is drawn
        // under the scale matrix.
        if ( GUI.Button( new Rect( Screen.width - buttonWidth , 0 , buttonWidth , buttonHeight ) , "Close" ) )
        {
            ClickNationalityCloseButton( );
        }

		GUI.Label( new Rect( 10 , 10 , 150f, 20f ), "国籍一覧", labelStyle );

        Matrix4x4 backupMat = GUI.matrix;
        GUI.matrix = Matrix4x4.Scale( new Vector3( scale , scale , 1f ) );
        // Grid coordinates are scaled, so at scale 2 the 200x60 grid covers 400x120 pixels from
        // (80, 60).
        selectGrid = GUI.SelectionGrid( new Rect( 40 , 30 , 200 , 60 ) , selectGrid , NATIONALITY_NAME_TBL , 2 , "Toggle" );
        // Restoring the matrix keeps later GUI drawing unscaled.
        GUI.matrix = backupMat;

        // Marks the current event as used, so GUI code handling the same event afterwards does not
        // react to it.
        Event.current.Use( );

    }

    public void ClickNationalityOpenButton( )
    {
        GameObject debugCanvas      = GameObject.Find( "DebugMenu/DebugWindow" );
        GameObject nationalityCanvas = debugCanvas.transform.Find( "NationalityCanvas" ).gameObject ;
        nationalityCanvas.SetActive( true ) ;

        GameObject safetyCanvas     = debugCanvas.transform.Find( "SettingWindow" ).gameObject ;
        safetyCanvas.SetActive( false ) ;
    }

    public void ClickNationalityCloseButton( )
    {
        GameObject DebugCanvas      = GameObject.Find( "DebugMenu/DebugWindow" ) ;
        GameObject NationalityCanvas = DebugCanvas.transform.Find( "NationalityCanvas" ).gameObject ;
        // The selection is stored before the label reads it back through GetDebugNationNo.
        DebugMenu.SetDebugNationNo(selectGrid);
        NationalityCanvas.SetActive( false ) ;

        GameObject SafetyCanvas     = DebugCanvas.transform.Find( "SettingWindow" ).gameObject ;
        SafetyCanvas.SetActive( true ) ;
        
        Text nowNationality = SafetyCanvas.transform.Find( "Nationality/SelectNationality/Text" ).gameObject.GetComponent<Text>( ) ;
        nowNationality.text = GetNationalityName(DebugMenu.GetDebugNationNo());
    }
}
