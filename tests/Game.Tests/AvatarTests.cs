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
	// An open raid's formation screen, reached from the career's raid screen by its get-ready button.
	static void RaidFormation(GameHost host)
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
	}

	// A raid match from its formation screen's start button: the match waits for the players'
	// models, then plays its first chance's cut scene, which first puts every player's model in
	// its rest pose (the animator under each player).
	[Fact]
	public void TheMatchWaitsForThePlayersModelsAndPlaysItsFirstChance()
	{
		using (GameHost host = new GameHost())
		{
			RaidFormation(host);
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

	// The lifting shows a copy of the footballer chosen on the individual training's screen: once a
	// match has built the starters' models, the copy of a starter's is a built model, and hidden as the
	// game hides a player, it is no more drawn.
	[Fact]
	public void TheLiftingsCopyOfTheChosenFootballerCanBeHidden()
	{
		using (GameHost host = new GameHost())
		{
			RaidFormation(host);
			MatchTests.PlayTheMatch(host);
			Assert.True(Program.Command("send e_ResultWindowManager PushNextButton"));
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() != SceneChanger.SceneName.MATCH && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade()));
			host.Settle();

			MenuCommon.Instance.OnButtonClickTraining((int)MenuCommon.SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING);
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.INDIVIDUAL_TRAINING && !Fader.Instance.IsFade()));
			IndividualTrainingScene training = UnityEngine.Object.FindObjectOfType<IndividualTrainingScene>();
			Assert.True(host.RunUntil(() => training.e_PlayerList.eScrollView.transform.childCount > 0));
			// The first row that shows a starter, whose model the match built.
			List<string> starters = new List<string>();
			foreach (GameObject starter in TeamManager.mInstance.mPlayerTeam.mFieldPlayers)
			{
				starters.Add(starter.name);
			}
			int row = 1;
			while (!Array.Exists(Program.Find("ePlayerObjectPrefab(Clone)@" + row).GetComponentsInChildren<UnityEngine.UI.Text>(), text => starters.Contains(text.text)))
			{
				row++;
			}
			Assert.True(Program.Command("click ePlayerObjectPrefab(Clone)@" + row));
			Assert.True(IndividualTrainingScene.GetAvater().IsBuiltModel);
			training.OnButtonClickStart();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.LIFTING && !Fader.Instance.IsFade()));

			PlayerAvatar.AvatarController copy = UnityEngine.Object.FindObjectOfType<LiftingScene>().eSetting.m_Player.GetComponent<PlayerAvatar.AvatarController>();
			Assert.True(copy.IsBuiltModel);
			SkinnedMeshRenderer model = copy.GetComponentInChildren<PlayerAvatar.AvatarObject>().GetComponentInChildren<SkinnedMeshRenderer>();
			Assert.True(model.enabled);
			copy.GetComponent<Player>().ShowOrHide(false);
			Assert.False(model.enabled);
		}
	}
}
