/*
 * Toggles the debug flag named after the parent object: Start reads its state from DebugMenu, and
 * Click flips it, writes it back and sets the child "Text" label to ON or OFF.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugSettingButton : MonoBehaviour
{
    bool enable = true ;

    void Start( )
    {
        string paramName = this.transform.parent.gameObject.name ;
        this.enable = DebugMenu.IsDebugEnable( paramName ) ;
    }

    public void Click( )
    {
        this.enable = !this.enable ;

        string paramName = this.transform.parent.gameObject.name ;
        DebugMenu.SetDebugEnable( paramName , this.enable ) ;

        Text text   = this.transform.Find( "Text" ).gameObject.GetComponent<Text>( ) ;
        if (this.enable)
        {
            text.text   = "ON" ;
        }
        else
        {
            text.text   = "OFF" ;
        }
    }
}
