/*
 * Loads terms-of-use text rows and returns the ones that match the current OS and region group.
 * Each row's AfterSetup turns escaped \n sequences into real line breaks before GetStrList hands
 * the text out.
 */
using System;
using System.Collections.Generic;

using DataBase;

[Serializable]
public class UseAgreementData : DataBasisOsTypeRegionGroup
{
	// メンバ
	public readonly int id;
	public string text;

	// newを使わないように封印
	private UseAgreementData(){}
	
	/// <summary>
	/// SerializeHelper対応：デシリアライズ用のコンストラクタ
	/// </summary>
	protected UseAgreementData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	public override void AfterSetup()
	{
		base.AfterSetup();

		// \nが文字のまま残っていたらサーバ側で変換された名残なので改行にしてやる
		if (this.text != null)
		{
			// Replaces the two characters backslash and n with a newline, so the four characters
			// a\nb become a, a line break, then b.
			this.text = this.text.Replace("\\n", "\n"); // サーバ側での「\」が「\\」に変換される対応
		}		
	}	
}

public class UseAgreementDataManager : ManagerBase<UseAgreementDataManager, UseAgreementData>
{	
	// Dataが複数の場合は管理クラスがIDで検索できるもの。ユーザ情報とかinstanceみたいなやつのid数は増やしてちゃんとIDでアクセス。
	public UseAgreementDataManager():base("use_agreements", 1, true, true, true)
	{		
	}
	/// <summary>
	/// テキスト取得.
	/// </summary>
	public static List<string> GetStrList() {
		List<string> retStr = new List<string>();
		// Keeps AllData order; the list is empty when no row passes the OS and region check.
		foreach (UseAgreementData data in UseAgreementDataManager.AllData) {
			if (data.IsOkOsRegionGroup()) {
				retStr.Add(data.text);
			}
		}
		return retStr;
	}	

}
