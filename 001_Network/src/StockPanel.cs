/*
 * Adds stock details to a player panel. SetPlayer also fills eInfo, while SetPlayerOnly stores the
 * player hidden and without details. SetDispPlayerParams later shows the panel when a player is
 * set and refreshes eInfo.
 */
using UnityEngine.UI;

public class StockPanel : PlayerPanelBase {
    public StockPanelInfo   eInfo;

    protected override void OnDestroy() {
        eInfo = null;
        base.OnDestroy();
    }

	public override void SetPlayer( Player _player, PlayerPanelBase.Category _category = PlayerPanelBase.Category.Invalid, bool isDisp = true ) {
        base.SetPlayer( _player, _category, isDisp);
        if( eInfo != null && _player != null ) {
            eInfo.SetPlayerParams( _player );
        }
    }
	public void SetPlayerOnly( Player _player, PlayerPanelBase.Category _category = PlayerPanelBase.Category.Invalid ) {
        base.SetPlayer( _player, _category, false );
    }
    public void SetDispPlayerParams()
    {
        Disp(m_player != null && true);
        if (eInfo != null && m_player != null)
        {
            eInfo.SetPlayerParams(m_player);
        }
    }
}
