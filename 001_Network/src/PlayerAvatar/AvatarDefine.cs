/*
 * Holds shared constants for player avatars: resource and material paths, shader names, scale
 * factors, uniform number ranges, part counts, material texture tables and model enums. The static
 * int fields with no initializer hold 0 until assigned elsewhere. AvatarController.Generate reads
 * ModelSize and the two size factors to scale the model.
 */
using UnityEngine;


/// <summary>
/// << アバター関連定義クラス >>
/// </summary>
namespace PlayerAvatar{
	public static class AvatarDefine
	{
		public static int NUMBER_TEX_LENGTH;
		public static int NUMBER_TEX_POS_X;
		public static int NUMBER_TEX_POS_Y;
		public static int MODEL_SIZE_NUM;
		public static int ATLAS_PIX_LENGTH;

		// プレファブ保存場所(※場所の変更始めはここから)
		public static readonly string RESOURCE_PREFAB_PATH =
			"Common/Player/";

		public static readonly string RESOURCE_TEXTURE_PATH =
			"Common/Player/Texture/";

		// 各タイプに対するテクスチャ番号.
		// TypeDefineと同じになるように新規作成する.
		public static readonly int[,] BODY_MATERIAL_TEXTURE_DESIGN_KIND = {
			 {  9999, 10099, 10101, 10074,  9999,  9999, 4 },
			 {  9999, 10060, 10057, 10029,  9999,  9999, 4 },	
		};
		public static readonly int[,] BODY_MATERIAL_TEXTURE_COLOR_KIND  = {
			 {  0,    40,    40,    40,    40,    0,    0},
			 {  0,    40,    40,    40,    40,    40,   0},
		};		
		
		// BodyModelType 男女別の異なる値(総合体型Red, Blue)
		// (※シーンごとに作成する場合の開始地点)
		public enum BodyModelType
		{
			NORMAL = 0,
			UNIQUE,			
		    
		}

		/// <summary>
		/// The declaration order gives Small 0, Medium 1 and Large 2, which matches the int body
		/// size cast in AvatarController.Generate.
		/// </summary>
		public enum ModelSize
		{
			Small,
			Medium,
			Large,
		}
		
		// 髪型の最大数
		private static readonly int DUMMY_MAX = 99999;
		/// <summary>
		/// DUMMY_MAX is used as the cap for hair, head and most face part kinds.
		/// </summary>
		public static readonly int HAIR_MESH_KIND = DUMMY_MAX;  // 全体の現在の最大数
		public static readonly int HAIR_TEXTURE_KIND = 3;   // 試合中選手
	
		// 表情の最大数
		public static readonly int HEAD_MESH_KIND = DUMMY_MAX;
		public static readonly int NOSE_MESH_KIND = 	1;
		
		/// <summary>
		/// Six entries, one per face part. The first is capped at 100 and the others at DUMMY_MAX.
		/// </summary>
		public static readonly int[] FACE_PART_TEXTURE_KIND =
			new int[] {100,DUMMY_MAX,DUMMY_MAX,DUMMY_MAX,DUMMY_MAX,DUMMY_MAX};

		// ユニフォームの最大数
		public static readonly int UNIFORM_NUMBER_KIND = 11;	// 1〜11
		
		// 背番号・選手名作成用.
		public static readonly int UNIFORM_NUMBER_MIN = 1;
		/// <summary>
		/// 1 + 11 - 1 = 11, so uniform numbers run from 1 to 11.
		/// </summary>
		public static readonly int UNIFORM_NUMBER_MAX = UNIFORM_NUMBER_MIN + UNIFORM_NUMBER_KIND - 1;
		public static readonly int BARCODE_HAIR_MESH_KIND = 10;
		public static readonly int BARCODE_HEAD_MESH_KIND = 2;
		
		/// <summary>
		/// Six entries, matching the length of FACE_PART_TEXTURE_KIND.
		/// </summary>
		public static readonly int[] BARCODE_FACE_PART_TEXTURE_KIND =
			new int[] {9,7,10,11,10,7};

		// IDの定義
		public static readonly int AWAY_UNIFORM_FIELD_SHIRT_BLACK = 22002;
		public static readonly int AWAY_UNIFORM_FIELD_SHIRT_WHITE = 22012;
		public static readonly int AWAY_UNIFORM_PANTS_BLACK = 23002;
		public static readonly int AWAY_UNIFORM_PANTS_WHITE = 23012;
		
		
		public static readonly int AWAY_UNIFORM_FIELD_SHIRT = 15;
		public static readonly int AWAY_UNIFORM_KEEPER_SHIRT = 0;
		public static readonly int AWAY_UNIFORM_PANTS = 0;


		/// <summary>
		/// Used by AvatarController.Generate as the uniform scale for Large models.
		/// SMALL_PLAYER_SIZE is used for Small, and all other sizes stay at 1.
		/// </summary>
		public static readonly float LARGE_PLAYER_SIZE = 1.05f;
		public static readonly float SMALL_PLAYER_SIZE = 0.95f;
		
		// マテリアル等(AvatarMatChangerと同一にする必要あり);
		public static readonly string HAIR_SHADER_NAME = "Standard";
		public static readonly string HEAD_SHADER_NAME = "Legacy Shaders/Self-Illumin/Diffuse";
		public static readonly string BODY_SHADER_NAME = "Legacy Shaders/Self-Illumin/Diffuse";
		public static readonly string HAIR_MATERIAL_PATH =
			"Materials/Player/" + "hair";

	}
}
