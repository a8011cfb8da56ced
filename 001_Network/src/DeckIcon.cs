/*
 * Shows a row of lock icons for one owned player. Players found in the owned data get every icon
 * shown unlocked, and then the positions TeamManager reports for them are locked. Unknown IDs hide
 * the icons and return false.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DeckIcon : MonoBehaviour {
	public LockRawImage[]		eIconList;

	public void Disp(bool _disp)
	{
		if( eIconList!=null ) {
			foreach( LockBase l in eIconList ) {
				l.gameObject.SetActive( _disp );
			}
		}
	}

	public void Disp(bool _disp, bool _lock)
	{
		if( eIconList!=null ) {
			foreach( LockBase l in eIconList ) {
				l.gameObject.SetActive( _disp );
				l.mLocked=_lock;
			}
		}
	}

	public void SetLock(bool _lock, int _id)
	{
		if( eIconList!=null ) {
			if( (_id<0)||(_id>=eIconList.Length) ) {
				return;
			}

			eIconList[_id].mLocked=_lock;
		}
	}

	public bool SetupIcon(long _owned_id)
	{
		if( eIconList==null ) {
			return( false );
		}

		if( GameStateManager.mOwnedFootballerData.mValue.ContainsKey( _owned_id )==true ) {
			Disp(true,false);

			List<int> array=TeamManager.CheckStartingMemberPlayer(_owned_id);
			if(array!=null) {
				int num=eIconList.Length;
				foreach(int n in array) {
					// Positions are 1-based, so only 1..Length are used, and n=1 locks
					// eIconList[0]. Anything else is skipped.
					if( (n<=0) || (n>num) ) {
						continue;
					}
					eIconList[n-1].mLocked=true;
				}
			}
		}
		else {
			Disp( false );
			return( false );
		}
		return( true );
	}
}
