using UnityEngine;

public class ScrollObject : MonoBehaviour 
{
	//! scriptの出力先を紐付けておく
	public GameObject AddPrefab;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void AddObject()
	{
		//! 親（コンテンツ）の親（スクロール）にならないと狙っているやつが来ない
		ScrollGridViewControl svg = this.transform.parent.gameObject.transform.parent.gameObject.GetComponent<ScrollGridViewControl>();
		svg.AddObjectPrefab(AddPrefab);
	}
	
	public void DeleteObject()
	{
		//! 親（コンテンツ）の親（スクロール）にならないと狙っているやつが来ない
		ScrollGridViewControl svg = this.transform.parent.gameObject.transform.parent.gameObject.GetComponent<ScrollGridViewControl>();
		svg.DeleteObject(gameObject);
	}
}
