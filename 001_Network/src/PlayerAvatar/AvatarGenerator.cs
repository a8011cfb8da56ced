using Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Rendering;

namespace PlayerAvatar
{

	public class AvatarGenerator : MonoBehaviour
	{
		//-------------------------------------------------------------------
		// public static interface
		// singleton
		private static AvatarGenerator s_instance;
		public static AvatarGenerator Instance
		{
			get
			{
				if ( s_instance == null )
				{
					GameObject go = new GameObject( "AvatarGenerator" );
					s_instance = go.AddComponent<AvatarGenerator>();

					CommonObject.Instance.Attach( go );
				}
				return s_instance;
			}
		}

		//-------------------------------------------------------------------
		// mono implements
		private void OnEnable()
		{
			if ( m_buildAsyncObject != null )
				m_buildAsyncObject.RequestStartAsyncCoroutine( this );
		}

		private void OnDisable()
		{
			StopAllCoroutines();
		}

		private void OnDestroy()
		{
			s_instance = null;
		}

		//-------------------------------------------------------------------
		// public interface

		/// <summary>
		/// プレイヤーの生成
		/// </summary>
		public AvatarObject Generate( AvatarInfomation avatarInfo, bool isAsync )
		{
			// プレハブからオブジェクト生成
			if ( m_playerPrefab == null ) {
				var bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( LEGACY_COMMON_ASSETBUNDLE );
				m_playerPrefab = bundle.LoadAsset<GameObject>( PLAYER_PREFAB );
			}
			GameObject go = UnityEngine.Object.Instantiate( m_playerPrefab ) as GameObject;

			// アバターコンポーネント生成
			var avaObj = go.AddComponent<AvatarObject>();
			avaObj.Setup( avatarInfo );

			if ( isAsync )
				m_buildAsyncOrder.Enqueue( avaObj );
			else avaObj.BuildModel( );

			return avaObj;
		}

		private void LateUpdate()
		{
			if ( m_buildAsyncObject != null && m_buildAsyncObject.IsBuilt )
				m_buildAsyncObject = null;

			while ( m_buildAsyncObject == null && m_buildAsyncOrder.Count > 0 )
			{
				var avaObj = m_buildAsyncOrder.Dequeue();
				if ( avaObj != null && avaObj.IsBuilt == false )
				{
					avaObj.BuildModelAsync();
					m_buildAsyncObject = avaObj;
					break;
				}
			}
		}


		internal void StartAsyncCoroutine( IEnumerator routine )
		{
			StartCoroutine( routine );
		}

		internal void StopAsyncCoroutine( IEnumerator routine )
		{
			StopCoroutine( routine );
		}

		public void ForceGenerateAll()
		{
			if ( m_buildAsyncObject != null )
			{
				m_buildAsyncObject.BuildModel();
				m_buildAsyncObject = null;
			}

			while ( m_buildAsyncOrder.Count > 0 )
			{
				var obj = m_buildAsyncOrder.Dequeue();
				if ( obj != null ) obj.BuildModel();
			}
		}

		public bool GenerateEnable
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		/// <summary>
		/// 生成完了したか
		/// </summary>
		public bool IsCompleted
		{
			get { return m_buildAsyncOrder.Count == 0 && m_buildAsyncObject == null; }
		}

		//-------------------------------------------------------------------
		// private interface

		internal struct ModelId : IEquatable<ModelId>
		{
			public int				hair;
			public int				head;
			public int				body;
			public PlayerType		playerType;

			public ModelId( AvatarInfomation info )
			{
				hair		= info.hairMesh;
				head		= info.headMesh;
				body		= info.bodyMesh;
				playerType	= info.playerType;
			}

			public override int GetHashCode()
			{
				return ( hair << 18 ) | ( head << 5 ) | ( body << 2 ) | ( int )playerType;
			}

			public override bool Equals( object obj )
			{
				if ( obj != null && obj.GetType() == this.GetType() )
					return Equals( ( ModelId )obj );
				return false;
			}
			public bool Equals( ModelId id )
			{
				return hair == id.hair && head == id.head && body == id.body && playerType == id.playerType;
			}

			public static bool operator ==( ModelId l, ModelId r )
			{
				return l.Equals( r );
			}

			public static bool operator !=( ModelId l, ModelId r )
			{
				return !l.Equals( r );
			}
		}

		private Queue<AvatarObject>		m_buildAsyncOrder = new Queue<AvatarObject>( 40 );
		private AvatarObject			m_buildAsyncObject;

		// 低頻度ロード（あまり変更されない）リソースの参照保持
		private UnityEngine.Object						m_playerPrefab;
		private Shader									m_headShader;
		private GameObject								m_headDummyModel;
		private Material								m_hairMaterial;
		private GameObject								m_hairDummyModel;
		private Shader									m_bodyShader;

		private ObjectHolder							m_bodyAssetHolder = new ObjectHolder( 2 );

		internal static int NORMAL_BODY_MODEL_ID;

		public static readonly string NAME_PACK = "pack";
		public static readonly string HAIR_TEXTURE_NAME = "hair_{0:d3}_{1:d3}";
		private static readonly string BUNDLE_HAIR_FBX_NAME = "hair_{0:d4}";
		private static readonly string BUNDLE_HEAD_FBX_NAME = "head_{0:d4}";
		private static readonly string BUNDLE_BODY_TYPED_NAME = "body_{0:d4}_{1}";
		private static readonly string BUNDLE_BODY_OLD_NAME = "body_{0:d4}";

		private static readonly int[] TEX_POS_X = new int[] { 192, 45 };
		private static readonly int[] TEX_POS_Y = new int[] { 0, 142 };
		private static readonly int KEEPER_NUMBER_COLLECT_X = -18;

		private static readonly string LEGACY_COMMON_ASSETBUNDLE	= "motion_legacy_common";
		private static readonly string PLAYER_PREFAB				= "Player.prefab";
		private static readonly string HAIR_DUMMY_MODEL_PATH		= "Common/Player/NothingDummy/hair_99999";
		private static readonly string HEAD_DUMMY_MODEL_PATH		= "Common/Player/NothingDummy/head_99999";

		private Color m_defaultMaterialColor = new Color( 128f / 255f, 128f / 255f, 128f / 255f, 1.0f );
		private Color DefaultMaterialColor
		{
			get { return m_defaultMaterialColor; }
		}

		private Color32[] m_bodyTextureBuffer = new Color32[ 256 * 256 ];

		private Shader HeadShader
		{
			get
			{
				if ( m_headShader == null )
					m_headShader = Shader.Find( AvatarDefine.HEAD_SHADER_NAME );
				return m_headShader;
			}
		}

		private Shader BodyShader
		{
			get
			{
				if ( m_bodyShader == null )
					m_bodyShader = Shader.Find( AvatarDefine.BODY_SHADER_NAME );
				return m_bodyShader;
			}
		}

		private Material HairMaterial
		{
			get
			{
				if ( m_hairMaterial == null )
					m_hairMaterial = Resources.Load<Material>( AvatarDefine.HAIR_MATERIAL_PATH );
				return m_hairMaterial;
			}
		}

		public GameObject HairDummyModel
		{
			get
			{
				if ( m_hairDummyModel == null )
					m_hairDummyModel = Resources.Load<GameObject>( HAIR_DUMMY_MODEL_PATH );
				return m_hairDummyModel;
			}
		}

		public GameObject HeadDummyModel
		{
			get
			{
				if ( m_headDummyModel == null )
					m_headDummyModel = Resources.Load<GameObject>( HEAD_DUMMY_MODEL_PATH );
				return m_headDummyModel;
			}
		}

		public Texture HairDummyTexture
		{
			get { return Texture2D.blackTexture; }
		}

		public Texture FaceDummyTexture
		{
			get { return Texture2D.blackTexture; }
		}

		public GameObject LoadHairModel( int hairId, bool tutorial )
		{
			UnityEngine.Object assetObject = null;
			try
			{
				var bundleLoader = AssetBundleLoader.mInstance;
				if ( tutorial )
				{
					var tutorialAssetBundle = bundleLoader.LoadAssetBundleFromLocal( AssetBundleLoader.TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_2 );
					if ( tutorialAssetBundle != null )
						assetObject = tutorialAssetBundle.LoadAsset( StringUtility.Format(BUNDLE_HAIR_FBX_NAME, hairId) );
				}
				else
				{
					string ownedName = AssetBundleDataManager.GetAssetModelName( AssetBundleData.MODEL_TYPE.HAIR_MODEL, hairId );
					if ( ownedName != null )
					{
						var modelBundle = bundleLoader.LoadAssetBundleFromLocal( ownedName );
						if ( modelBundle != null )
							assetObject = modelBundle.LoadAsset( StringUtility.Format(BUNDLE_HAIR_FBX_NAME, hairId) );
					}
				}
			}
			catch( Exception err )
			{
				#if AVATAR_GENERATOR_LOG_ENABLE
				UnityEngine.Debug.LogError( "AvatarGenerator.LoadHairModel error: " + err );
				#endif
			}

			return assetObject as GameObject;
		}

		public GameObject LoadHeadModel( int headId, bool tutorial )
		{
			UnityEngine.Object assetObject = null;
			try
			{
				var bundleLoader = AssetBundleLoader.mInstance;
				if ( tutorial )
				{
					var tutorialAssetBundle = bundleLoader.LoadAssetBundleFromLocal( AssetBundleLoader.TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_2 );
					assetObject = tutorialAssetBundle.LoadAsset( StringUtility.Format(BUNDLE_HEAD_FBX_NAME, headId) );
				}
				else
				{
					string ownedName = AssetBundleDataManager.GetAssetModelName( AssetBundleData.MODEL_TYPE.HEAD_MODEL, headId );
					if ( ownedName != null )
					{
						var modelBundle = bundleLoader.LoadAssetBundleFromLocal( ownedName );
						if ( modelBundle != null )
							assetObject = modelBundle.LoadAsset( StringUtility.Format(BUNDLE_HEAD_FBX_NAME, headId) );
					}
				}
			}
			catch( Exception err )
			{
				#if AVATAR_GENERATOR_LOG_ENABLE
				UnityEngine.Debug.LogError( "AvatarGenerator.LoadHeadModel error: " + err );
				#endif
			}

			return assetObject as GameObject;
		}

		public GameObject LoadBodyModel( int bodyId, PlayerType playerType )
		{
			UnityEngine.Object assetObject = null;
			try
			{
				assetObject = m_bodyAssetHolder.GetObject( bodyId, ( int )playerType, 0 );
				if ( assetObject == null )
				{
					var bundleLoader	= AssetBundleLoader.mInstance;
					string ownedName	= AssetBundleDataManager.GetAssetModelName( AssetBundleData.MODEL_TYPE.BODY_MODEL, bodyId );
					var modelBundle		= bundleLoader.LoadAssetBundleFromLocal( ownedName );
					if ( modelBundle != null )
					{
						assetObject = modelBundle.LoadAsset( StringUtility.Format(BUNDLE_BODY_TYPED_NAME, bodyId, ( int )playerType) );
						if ( assetObject == null )
							assetObject = modelBundle.LoadAsset( StringUtility.Format(BUNDLE_BODY_OLD_NAME, ( int )playerType) );
					}

					// Normal Bodyのみ
					if ( assetObject != null && bodyId == 0 )
						m_bodyAssetHolder.AddObject( assetObject, bodyId, ( int )playerType, 0 );

				}
			}
			catch ( Exception err )
			{
				#if AVATAR_GENERATOR_LOG_ENABLE
				UnityEngine.Debug.LogError( "AvatarGenerator.LoadBodyModel error: " + err );
				#endif
			}

			return assetObject as GameObject;
		}

		public Texture2D LoadSkinTexture( AvatarInfomation avatarInfo )
		{
			Texture2D tex = null;

			string								baseName	= BodyPart.Skin.GetNameFormat( avatarInfo.playerType );
			int									design		= avatarInfo.bodyPartTextureDesign[ ( int )BodyPart.Skin ];
			int									color		= avatarInfo.bodyPartTextureColor[ ( int )BodyPart.Skin ];
			string				skinName	= StringUtility.Format(baseName, design, color, avatarInfo.uniformNumber);
			int									id			= avatarInfo.bodyPartTextureDesign[ ( int )BodyPart.Skin ];

			string								ownedName	= AssetBundleDataManager.GetAssetModelName( AssetBundleData.MODEL_TYPE.SKIN_TEXTURE, id );
			if ( ownedName != null )
			{
				var bundle	= AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( ownedName );
				tex			= bundle.LoadAsset<Texture2D>( skinName );
			}
			return tex;
		}

		internal Texture LoadFaceTexture( AvatarInfomation avatarInfo, bool tutorial )
		{
			Texture	tex	= null;
			if ( avatarInfo.face_all_id == 0 )
			{
				// face_all_idが0の場合は従来の形式でロード
				Texture[]		textures	= new Texture[ avatarInfo.facePartTexture.Length ];
				for ( int i = 0; i < avatarInfo.facePartTexture.Length; ++i )
				{
					string NameFormat = ( (FacePart)i ).GetNameFormat();
					string	assetName	= StringUtility.Format(NameFormat, avatarInfo.facePartTexture[i] );
					textures[ i ]		= LoadTexture( assetName );
				}
				tex = mergeTexture( textures );
			}
			else
			{
				// face_all_idで指定されたアセットをロード
				var bundleLoader	= AssetBundleLoader.mInstance;
				string assetName	= StringUtility.Format("face_all_{0:d4}", avatarInfo.face_all_id);
				string ownedName	= AssetBundleDataManager.GetAssetModelName( AssetBundleData.MODEL_TYPE.FACEALL_TEXTURE, avatarInfo.face_all_id );
				if ( ownedName != null )
				{
					if ( tutorial )
					{
						var transferAssetBundle	= bundleLoader.LoadAssetBundleFromLocal( AssetBundleLoader.TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_2 );
						tex						= transferAssetBundle.LoadAsset<Texture2D>( assetName );
					}
					else
					{
						var modelBundle	= bundleLoader.LoadAssetBundleFromLocal( ownedName );
						tex				= modelBundle.LoadAsset<Texture2D>( assetName );
					}
					if ( tex == null )
					{
						#if AVATAR_GENERATOR_LOG_ENABLE
						UnityEngine.Debug.LogError( "LoadFaceAllTexture shape is null " + assetName );
						#endif
					}
				}
			}
			return tex;
		}
		 
		internal Texture LoadHairTexture( AvatarInfomation avatarInfo, bool tutorial )
		{
			string name		= StringUtility.Format(HAIR_TEXTURE_NAME, avatarInfo.hairTexture, avatarInfo.hairColor );
			Texture hairTex	= null;

			string	ownedName	= AssetBundleDataManager.GetAssetModelName(AssetBundleData.MODEL_TYPE.HAIR_TEXTURE, avatarInfo.hairTexture );
			if ( ownedName != null )
			{
				var bundleLoader = AssetBundleLoader.mInstance;

				if (tutorial)
				{
					// チュートリアルでは特殊なロード形式のためここに書く
					var transferAssetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( AssetBundleLoader.TUTORIAL_ASSET_BUNDLE_OPENING_DEMO_2 );
					hairTex = transferAssetBundle.LoadAsset<Texture2D>( name );
				}
				else
				{
					var bundle = bundleLoader.LoadAssetBundleFromLocal( ownedName );
					hairTex = bundle.LoadAsset<Texture2D>( name );
				}
			}
			return hairTex;
		}


		internal Texture2D LoadNumberTexture( AvatarInfomation avatarInfo )
		{
			Texture2D tex = null;

			string baseName		= BodyPart.Number.GetNameFormat( avatarInfo.playerType );
			int design			= avatarInfo.bodyPartTextureDesign[ ( int )BodyPart.Number ];
			int color			= avatarInfo.bodyPartTextureColor[ ( int )BodyPart.Number ];
			string name			= StringUtility.Format(baseName, design, color, avatarInfo.uniformNumber );
			if ( name != null )
			{
				// テクスチャ描画 ←→ ナンバー描画 ←→ ユニフォーム描画 が直接依存しているため統一の事
				tex = LoadTexture( name ) as Texture2D;
			}

			return tex;
		}

		internal Texture2D CreateAtlasBodyTexture( Texture2D baseTex, Texture2D skin, Texture2D uniformNumber, AvatarInfomation avatarInfo )
		{
			Color32[]				source	= avatarInfo.bodyTextureArray;
			if ( baseTex == null )
				baseTex = new Texture2D( 256, 256, TextureFormat.ARGB32, false );
			var					colors	= m_bodyTextureBuffer;

			if ( source != null )
				source.CopyTo( colors as Array, 0 );
			else System.Array.Clear( colors, 0, colors.Length );

			Texture2D[] textures = new Texture2D[] { skin, uniformNumber };
			for ( int i = 0; i < textures.Length; ++i )
			{
				Texture2D texture = textures[ i ];
				if ( texture == null ) continue;

				int offy	= TEX_POS_Y[ i ];
				int offx	= TEX_POS_X[ i ];
				if ( i == 1 && avatarInfo.playerType == PlayerType.GoalKeeper )
				{
					offx		= offx + KEEPER_NUMBER_COLLECT_X;
				}

				offy = 256 - texture.height - offy;


				var spixels		= texture.GetPixels32();
				int srcIndex	= 0;
				int dstIndex	= 256 * offy + offx;
				for ( int x = 0; x < texture.height; ++x )
				{
					for ( int y = 0; y < texture.width; ++y )
					{
						if ( spixels[ srcIndex ].a != 0 ) colors[ dstIndex ] = spixels[ srcIndex ];
						++srcIndex;
						++dstIndex;
					}
					dstIndex += 256 - texture.width;
				}
			}
			baseTex.SetPixels32( colors );
			baseTex.Apply();
			return baseTex;
		}

		internal static Texture LoadTexture( string name )
		{
			string assetPath	= AvatarDefine.RESOURCE_TEXTURE_PATH + name;
			var tex				= Resources.Load<Texture>( assetPath );
			return tex;
		}

		private static Texture mergeTexture( Texture[] table )
		{
			if ( table[ 0 ] == null )
				return null;
			var	colors = ( table[ 0 ] as Texture2D ).GetPixels();
			for ( int i = 1; i < table.Length; ++i )
			{
				var texture2D = table[ i ] as Texture2D;
				if ( texture2D == null )
					return null;
				var othColor = texture2D.GetPixels();
				for ( int j = 0; j < colors.Length; j++ )
				{
					var color = Color.Lerp( colors[ j ], othColor[ j ], othColor[ j ].a );
					color.a		= colors[j].a;
					colors[ j ]	= color;
				}
			}

			int w			= table[0].width;
			int h			= table[0].height;

			var result		= new Texture2D( w, h );
			result.SetPixels( colors );
			result.Apply();
			return result;
		}

		internal struct MergeResult
		{
			public int bodyMaterialTop;
			public int headMaterialTop;
			public int hairMaterialTop;
		}

		internal MergeResult MergeMesh(
			SkinnedMeshRenderer packRenderer,
			SkinnedMeshRenderer bodyRenderer,
			SkinnedMeshRenderer headRenderer,
			SkinnedMeshRenderer hairRenderer,
			bool useOriginalBody
		)
		{
			var rendererset			= new[] { bodyRenderer, headRenderer, hairRenderer };
			var ret					= new MergeResult();
			ret.bodyMaterialTop		= 0;
			ret.headMaterialTop		= ret.bodyMaterialTop + bodyRenderer.sharedMaterials.Length;
			ret.hairMaterialTop		= ret.headMaterialTop + headRenderer.sharedMaterials.Length;
			var root                = packRenderer.rootBone;
			var bonesArray			= new Transform[ rendererset.Length ][];

			for ( int rendererIndex = 0; rendererIndex < rendererset.Length; ++rendererIndex )
			{
				var renderer		= rendererset[ rendererIndex ];
				var bones			= renderer.bones;
				var newBones		= new Transform[bones.Length];
				bonesArray			[ rendererIndex ] = newBones;
				for ( int i = 0; i < bones.Length; ++i )
				{
					var p		= root.FindDeep( bones[i].name );
					newBones	[ i ] = p;
				}
			}

			var materials		= new List<Material>();
			var newBones2		= new List<Transform>();
			var mesh			= new Mesh();
			var instances		= new List<CombineInstance>();

			for ( int rendererIndex = 0; rendererIndex < rendererset.Length; ++rendererIndex )
			{
				var renderer	= rendererset[ rendererIndex ];
				var bones		= bonesArray[ rendererIndex ];

				materials.AddRange( renderer.sharedMaterials );

				for ( int smIndex = 0; smIndex < renderer.sharedMesh.subMeshCount; ++smIndex )
				{
					var instance			= new CombineInstance();
					instance.mesh			= renderer.sharedMesh;
					instance.subMeshIndex	= smIndex;
					instances				.Add( instance );
					newBones2				.AddRange( bones );
				}
			}
			mesh.name = "MergeMesh";
			mesh.CombineMeshes( instances.ToArray(), false, false );
			materials[ret.hairMaterialTop] = HairMaterial;

			packRenderer.name			= NAME_PACK;
			packRenderer.sharedMesh		= mesh;
			packRenderer.bones			= newBones2.ToArray();
			packRenderer.sharedMaterials= materials.ToArray();

			if ( SystemInfo.supportsShadows )
			{
				packRenderer.shadowCastingMode	= ShadowCastingMode.On;
				packRenderer.receiveShadows		= false;
			}

			if ( useOriginalBody == false )
			{
				var bodyMaterial					= packRenderer.materials[ret.bodyMaterialTop];
				bodyMaterial.shader					= BodyShader;
				bodyMaterial.color					= DefaultMaterialColor;
			}

			var headMaterial					= packRenderer.materials[ret.headMaterialTop];
			headMaterial.shader					= HeadShader;
			headMaterial.color					= DefaultMaterialColor;

			return ret;
		}

		[Conditional("AVATAR_GENERATOR_LOG_ENABLE")]
		internal static void Log( string msg ,UnityEngine.Object context = null,string color = "cyan")
		{
			UnityEngine.Debug.Log( "AVG:" + msg );
		}
	}
}
