using UnityEngine;
using System.Collections.Generic;

namespace UnionClient
{
	/// <summary>
	/// ユニオンのメンバー候補検索の条件．
	/// The condition dialog has the search type at 0 and the hometown list at 3; the invitation id
	/// and the club level are typed in the input field.
	/// </summary>
	public static class UnionSearchUser
	{
		/// <summary>
		/// 選択肢から選ぶ検索種別か（入力でなく）：地元
		/// </summary>
		public static bool IsSelectableUnionSearchType(int search_type)
		{
			return search_type == GameConstantDataManager.Get("GUILD_SCOUT_SEARCH_TYPE_HOMETOWN").intValue;
		}

		/// <summary>
		/// 検索条件ダイアログを開く．The callback gets SearchDialog.Result.Decide (0) when a search
		/// is to be made.
		/// </summary>
		public static void OpenUserSearchSettingDialog(Dialog.Callback callback)
		{
			SearchDialog.SearchTopClass param = new SearchDialog.SearchTopClass();

			SearchDialog.SearchParam type_param = new SearchDialog.SearchParam();
			type_param.mTitle = TextDataManager.Change("MSG_COMMON_T_SEARCH_TITLE_CATEGORY");
			type_param.Add(GameConstantDataManager.Get("GUILD_SCOUT_SEARCH_TYPE_INVITATION_ID").intValue, TextDataManager.Change("MSG_COMMON_D_USERID"));
			type_param.Add(GameConstantDataManager.Get("GUILD_SCOUT_SEARCH_TYPE_CLUB_LEVEL").intValue, TextDataManager.Change("MSG_CLUBINFO_T_ITEM_CLUBLEVEL"));
			type_param.Add(GameConstantDataManager.Get("GUILD_SCOUT_SEARCH_TYPE_HOMETOWN").intValue, TextDataManager.Change("MSG_CLUBINFO_T_ITEM_HOMETOWN"));

			SearchDialog.SearchParam hometown_param = new SearchDialog.SearchParam();
			hometown_param.mTitle = TextDataManager.Change("MSG_COMMON_T_SEARCH_TITLE_HOMETOWN");
			foreach (HometownData hometown in DataBase.ManagerBase<HometownDataManager, HometownData>.AllData)
			{
				hometown_param.Add(hometown.id, hometown.name);
			}

			param.mParams.Add(type_param);
			param.mParams.Add(null);
			param.mParams.Add(null);
			param.mParams.Add(hometown_param);
			param.mIsInput = true;

			// Decide with no text still searches: the hometown type needs no input.
			DialogManager.mInstance.CallSearchDialog(
				TextDataManager.Change("MSG_GUILD_B_GUILDSEARCHTITLE"),
				TextDataManager.Change("MSG_GUILD_T_GUILDSEARCHINFO"),
				TextDataManager.Change("MSG_COMMON_B_OK"),
				param,
				callback,
				false,
				false);
		}
	}
}
