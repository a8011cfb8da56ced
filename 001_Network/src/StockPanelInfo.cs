/*
 * Extends the base player info with a level line, built from a label text plus the formatted level
 * number, then updates total, badge and front text. Owned data is read from the stockyard store by
 * the player's mNumberInTheClub.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockPanelInfo : PanelInfo {
    public override void SetPlayerParams( Player _player ) {
        base.SetPlayerParams( _player );

        if (eLv != null) {
            string format = TextDataManager.Change("MSG_CLUBHOUSE_T_PLAYER_INFO_02_NUM");
            eLv.text = TextDataManager.Change("MSG_CLUBHOUSE_T_PLAYER_INFO_02") + StringUtility.Format(format, _player.mCurrentLevel.ToString());
        }

        setTotal( _player );
        setAllocateBadge( _player );
        updateFrontText( );
    }

    protected override OwnedFootballerData getOwnedFootballerData( Player _player ) {
        return StockyardDataManager.mInstance.Get( _player.mNumberInTheClub );
    }
}
