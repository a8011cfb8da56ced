/*
 * Swaps which move triggers are live: branch objects are activated first, then root objects are
 * deactivated, and a null list is skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MoveTriggerSwitcher : MonoBehaviour {
	public  List<GameObject> eRootMoveTriggers;
	[HideInInspector]
	public  List<GameObject> eBrunchMoveTriggers;
	public  bool  			 eDebugOn;
	
	void Start () {
		TheGame		game	= (TheGame)UnityEngine.Object.FindObjectOfType( typeof(TheGame) );
		
		// The switch runs at start only when the scene has no TheGame object and eDebugOn is set.
		if( game == null && eDebugOn==true){
			SwitchMoveTrigger();
		}
	}
	
	public void SwitchMoveTrigger(){
		if(eBrunchMoveTriggers != null){
			foreach(GameObject go in  eBrunchMoveTriggers){
				go.SetActive(true);
			}
		}
		if( eRootMoveTriggers != null){
			foreach(GameObject go in  eRootMoveTriggers){
				go.SetActive(false);
			}
		}
	}
}
