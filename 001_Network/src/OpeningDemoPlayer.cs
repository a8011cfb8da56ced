/*
 * Holds one opening-demo player's model prefab name, animation name and spawned model.
 */
using UnityEngine;

public class OpeningDemoPlayer : MonoBehaviour {

	public string	e_ModelPrefabName;		// モデルの名前
	public string	e_AnimationName;		// アニメーションの名前

	public GameObject e_Object;
}
