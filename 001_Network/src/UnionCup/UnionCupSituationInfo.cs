/*
 * Shows a guild's header: a localized title, the emblem texture from guild item data, the
 * nationality image and the guild name.
 */
using A;
using UnityEngine;
using UnityEngine.UI;

namespace UnionCup
{
	public class UnionCupSituationInfo : MonoBehaviour
	{
		/// <summary>
		/// ギルド情報文言
		/// </summary>
		public Text eTitleText;

		// 編成中
		// ギルドのエンブレム画像
		public RawImage eEmblemImage;

		// 編成中
		// ギルドの国籍画像
		public RawImage eNationalityImage;

		// 編成中
		// ギルド名
		public Text eGuildNameText;

		public UnionCupSituation eUnionCupSituation;

		/// <summary>
		/// Init
		/// </summary>
		/// <param name="guild"></param>
		public void Init(Guild guild)
		{
			// Localize
			localize();

			// The title is set before this check, so a null guild still gets it, while emblem,
			// nationality and name keep their earlier contents.
			if (guild != null)
			{
				GuildItemsData emblem_item = GuildItemsDataManager.Get(guild.guild_emblem_guild_item_id);
				// An emblem id with no matching item leaves the texture unchanged.
				if (emblem_item != null)
				{
					eEmblemImage.texture = emblem_item.LoadImage();
				}
				GameCommonManager.SetNationalityImage(eNationalityImage.gameObject, guild.nationality_id);
				eGuildNameText.text = guild.guild_name;
			}
		}

		/// <summary>
		/// Localize
		/// </summary>
		void localize()
		{
			if (eTitleText != null)
			{
				eTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_UNIONSTATUS01");
			}
		}
	}
}
