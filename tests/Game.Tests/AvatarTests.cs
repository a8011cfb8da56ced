// The players' models: built from the asset bundles' models (blank placeholders here) by the
// avatar generator, which a match waits for before its first chance.
using System;
using System.Collections.Generic;
using System.IO;
using Network;
using UnityEngine;
using Xunit;

public class AvatarTests
{
	// A raid match from its formation screen's start button: the match waits for the players'
	// models, then plays its first chance's cut scene, which first puts every player's model in
	// its rest pose (the animator under each player).
	[Fact]
	public void TheMatchWaitsForThePlayersModelsAndPlaysItsFirstChance()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			host.Server.State["challenge_raid"] = new Dictionary<string, object> {
				{ "career_raid_id", 1L }, { "raid_level", 1L }, { "match_point_cost", 1L },
				{ "raid_stay_time", DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") }, { "raid_drops", "000" }, { "win", 0L },
			};
			MessageGetCareerStats stats = host.Send(callback => new MessageGetCareerStats(callback, null));
			host.Enter(MenuCommon.SetCareerDataFromApi(stats));
			Assert.True(Program.Command("send CAREER_RAID OnButtonClickGetReady"));
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION && !SceneChanger.Instance.IsSceneChanging && !DialogManager.mInstance.IsNetworkAccess));
			TitleSteps.Frames(host, 60);

			// (The chances' patterns are drawn at random: with this seed the first one's scene,
			// CTOC_COUNTER, has its root here.)
			UnityEngine.Random.InitState(1);
			Assert.True(Program.Command("send eStartBtn OnClickGameStartBtn"));

			Assert.True(host.RunUntil(() => MatchData.FirstHalfChances[0] != null
				&& SceneChanger.Instance.IsLoaded(CutScene.GetSceneName(MatchData.FirstHalfChances[0].FinishPatternID))));
			Assert.True(PlayerAvatar.AvatarGenerator.Instance.IsCompleted);
			foreach (GameObject player in TeamManager.mInstance.mPlayerTeam.mFieldPlayers)
			{
				Assert.NotNull(player.GetComponentInChildren<Animator>());
			}
		}
	}

	// A footballer's skin texture comes from the pack that holds his skin's design: with the skin
	// textures 0-199 in one pack and 200-399 in another, of which the device holds the second, a skin
	// of design 250 gets its texture, whatever the design of his shirt's number (3).
	[Fact]
	public void TheSkinTextureComesFromThePackOfItsDesign()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Assert.True(AssetBundleDataManager.GetInstance().Setup(
				"id,file_name,appli_version,language_type,model_type,model_id_min,model_id_max\n" +
				"1,skin_low,0,0,4,0,199\n" +
				"2,skin_high,0,0,4,200,399\n", 1));
			File.WriteAllBytes(PathUtil.GetSaveDirectoryPath() + "skin_high" + AssetBundleLoader.EXTENSION_SAVE, new byte[0]);
			PlayerAvatar.AvatarInfomation info = new PlayerAvatar.AvatarInfomation();
			info.bodyPartTextureDesign[(int)PlayerAvatar.BodyPart.Skin] = 250;
			info.bodyPartTextureDesign[(int)PlayerAvatar.BodyPart.Number] = 3;
			Assert.NotNull(PlayerAvatar.AvatarGenerator.Instance.LoadSkinTexture(info));
		}
	}
}
