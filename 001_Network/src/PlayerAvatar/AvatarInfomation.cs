/*
 * Holds one avatar's appearance: player type, mesh ids, per-part texture design and color ids,
 * face textures, uniform number and body texture pixels. The SetInfomation overloads fill it from
 * person and uniform records, the Get methods rebuild those records, and CopyFrom duplicates
 * another instance. Every write path first calls IsValidStruct, because values are written into
 * the existing arrays at fixed slots rather than into new arrays. IsValid adds range checks
 * against the AvatarDefine limits. AvatarGenerator reads the fields: hairMesh, headMesh, bodyMesh
 * and playerType to pick models, and bodyTextureArray as the base pixels of the body atlas.
 */
using System;

namespace PlayerAvatar
{

	/// <summary>
	/// The initializers fix the arrays at 7 body-part slots and 6 face-part slots, which is exactly
	/// the shape IsValidStruct requires.
	/// </summary>
	[Serializable]
	public class AvatarInfomation
	{
		// メッシュがユニーク（特殊）か
		public bool IsUniqueBodyModel { get { return ( this.bodyMesh % 10 ) == 1; } }

		public AvatarInfomation()
		{
		}

		public AvatarInfomation( AvatarInfomation src )
		{
			// CopyFrom returns without copying when src is null or either side has the wrong array
			// shape, so a copy can keep its default values.
			CopyFrom( src );
		}

		public bool IsValid()
		{
			if ( IsValidStruct() == false ) return false;

			// A value defined in PlayerType still fails if it is Kind.
			if ( ( Enum.IsDefined( typeof( PlayerType ), playerType ) == false ) || ( playerType == PlayerType.Kind ) )
				return false;

			if ( headMesh < 0 || AvatarDefine.HEAD_MESH_KIND <= headMesh )
				return false;

			if ( noseMesh < 0 || AvatarDefine.NOSE_MESH_KIND <= noseMesh )
				return false;

			// Each face slot has its own limit at the same index. For example, facePartTexture[2]
			// = 5 passes only if FACE_PART_TEXTURE_KIND[2] is 6 or more.
			for ( int i = 0; i < facePartTexture.Length; ++i )
			{
				int value = facePartTexture[ i ];
				int limit = AvatarDefine.FACE_PART_TEXTURE_KIND[ i ];
				if ( value < 0 || limit <= value )
					return false;
			}

			if ( hairMesh < 0 || AvatarDefine.HAIR_MESH_KIND <= hairMesh )
				return false;

			// Both ends of the range are inclusive, unlike the mesh checks above, which exclude
			// the upper limit.
			if ( uniformNumber < AvatarDefine.UNIFORM_NUMBER_MIN || AvatarDefine.UNIFORM_NUMBER_MAX < uniformNumber )
				return false;

			// SetInfomation(PersonAvatarInfomation) writes skin_id into both the Skin body slot
			// and the Base face slot. This check requires element 0 of the two arrays to agree.
			if ( facePartTexture[ 0 ] != bodyPartTextureDesign[ 0 ] )
				return false;

			return true;
		}

		public bool IsValidStruct()
		{
			if ( bodyPartTextureDesign == null )								return false;
			if ( bodyPartTextureDesign.Length != 7 )							return false;
			if ( bodyPartTextureColor == null )									return false;
			if ( bodyPartTextureColor.Length != 7 )								return false;
			if ( facePartTexture == null )										return false;
			if ( facePartTexture.Length != 6 )									return false;
			return true;
		}

		public void CopyFrom( AvatarInfomation src )
		{
			if ( src == null ) return;
			if ( src.IsValidStruct() == false ) return;

			// The destination is checked too, because the copy goes into the destination's own
			// arrays. Array.CopyTo throws if the target array is shorter than the source.
			if ( this.IsValidStruct() == false ) return;

			this.playerType						= src.playerType;

			src.bodyPartTextureDesign.CopyTo( this.bodyPartTextureDesign	, 0 );
			src.bodyPartTextureColor.CopyTo( this.bodyPartTextureColor		, 0 );
			this.bodyMesh						= src.bodyMesh;
			this.headMesh						= src.headMesh;
			this.noseMesh						= src.noseMesh;
			src.facePartTexture.CopyTo( this.facePartTexture				, 0 );
			this.hairMesh						= src.hairMesh;
			this.hairTexture					= src.hairTexture;
			this.hairColor						= src.hairColor;
			this.uniformNumber					= src.uniformNumber;
			this.footballer_id					= src.footballer_id;
			this.face_all_id					= src.face_all_id;

			// Only the array reference is assigned, so both instances share the same pixel buffer
			// afterwards.
			this.bodyTextureArray				= src.bodyTextureArray;
			this.mBodySize						= src.mBodySize;

			this.m_dummyPlayer					= src.m_dummyPlayer;
		}

		public void SetInfomation( PlayerAvatarInfomation src, UnityEngine.Color32[] _uniform_texture )
		{
			if ( src == null )	return;
			if ( this.IsValidStruct() == false ) return;
			// The person data is applied before the uniform data. The uniform overload then sets
			// playerType and bodyTextureArray.
			this.SetInfomation( src.person );
			this.SetInfomation( src.uniform, _uniform_texture );
			this.uniformNumber							= src.number;
			this.footballer_id							= src.footballer_id;
		}

		public void SetInfomation( UniformAvatarInfomation src, UnityEngine.Color32[] _uniformImage )
		{
			if ( src == null )	return;
			if ( this.IsValidStruct() == false ) return;
			this.playerType								= (PlayerType)src.player_type;
			this.bodyPartTextureDesign[(int)BodyPart.Shirt]		= src.shirt_id;
			this.bodyPartTextureColor[(int)BodyPart.Shirt]		= src.shirt_color_id;
			this.bodyPartTextureDesign[(int)BodyPart.Pants]		= src.pants_id;
			this.bodyPartTextureColor[(int)BodyPart.Pants]		= src.pants_color_id;
			this.bodyPartTextureDesign[(int)BodyPart.Socks]		= src.socks_id;
			this.bodyPartTextureColor[(int)BodyPart.Socks]		= src.socks_color_id;
			this.bodyPartTextureDesign[(int)BodyPart.Shoes]		= src.shoes_id;
			this.bodyPartTextureColor[(int)BodyPart.Shoes]		= src.shoes_color_id;
			this.bodyPartTextureDesign[(int)BodyPart.Gloves]	= src.gloves_id;
			this.bodyPartTextureColor[(int)BodyPart.Gloves]		= src.gloves_color_id;
			this.bodyPartTextureDesign[(int)BodyPart.Number]	= src.number_id;
			// The number slot always gets color 0, and GetUniformAvatarInfomation sends no number
			// color back out.
			this.bodyPartTextureColor[(int)BodyPart.Number]		= 0;	// ナンバは色指定を行わない
			this.bodyTextureArray								= _uniformImage;
		}

		public void SetInfomation( UniformAvatarInfomation src, Player.category fbType )
		{
			UnityEngine.Color32[] colorTex;
			PlayerType playerType;
			if ( fbType == Player.category.GK )
			{
				// The player type is set after the call below on purpose. SetInfomation(src,
				// colorTex) first sets playerType from src.player_type, and this line then
				// replaces it with the type chosen from fbType.
				colorTex					= GameStateManager.Instance.GetGoalKeeperBodyTexture( false );
				playerType					= PlayerType.GoalKeeper;
			}
			else
			{
				colorTex					= GameStateManager.Instance.GetFeildPlayerBodyTexture( false );
				playerType					= PlayerType.FieldPlayer;
			}
			this.SetInfomation( src, colorTex );
			this.playerType					= playerType;
		}

		public void SetInfomation( PersonAvatarInfomation src )
		{
			if ( src == null )	return;
			if ( this.IsValidStruct() == false ) return;

			this.bodyPartTextureDesign[ ( int )BodyPart.Skin ]	= src.skin_id;
			// Skin takes no color, so its color slot is reset to 0 on every update.
			this.bodyPartTextureColor[ ( int )BodyPart.Skin ]	= 0;
			this.bodyMesh								= src.body_id;

			this.headMesh								= src.face_shape_id;
			this.noseMesh								= src.nose_shape_id;
			// skin_id is written here as well as into the Skin body slot. This keeps the element-0
			// match that IsValid checks.
			this.facePartTexture[ ( int )FacePart.Base ]						= src.skin_id;
			this.facePartTexture[ ( int )FacePart.Wrinkle ]						= src.wrinkle_id;
			this.facePartTexture[ ( int )FacePart.Eye ]							= src.eye_id;
			this.facePartTexture[ ( int )FacePart.Eyebrow ]						= src.eyebrow_id;
			this.facePartTexture[ ( int )FacePart.Mouth ]						= src.mouth_id;
			this.facePartTexture[ ( int )FacePart.Beard ]					= src.beard_id;
			this.hairMesh								= src.hair_shape_id;
			this.hairTexture							= src.hair_texture_id;
			this.hairColor								= src.hair_color_id;
			this.face_all_id							= src.face_all_id;
			this.mBodySize								= src.body_size;
		}

		public void SetInfomationDummy()
		{
			this.m_dummyPlayer = true;
		}

		public PlayerAvatarInfomation GetPlayerAvatarInfomation()
		{
			// The method returns null instead of a partial record when the array shapes are wrong.
			// The two nested records are built with the same guard.
			if ( this.IsValidStruct() == false ) return null;

			var dst = new PlayerAvatarInfomation()
			{
				uniform									= GetUniformAvatarInfomation(),
				person									= GetPersonAvatarInfomation(),
				number									= this.uniformNumber,
				footballer_id							= this.footballer_id
			};
			return dst;
		}

		public UniformAvatarInfomation GetUniformAvatarInfomation()
		{
			if ( this.IsValidStruct() == false ) return null;

			var dst = new UniformAvatarInfomation
			{
				player_type								= ( PlayerAvatarType )this.playerType,
				shirt_id								= this.bodyPartTextureDesign[(int)BodyPart.Shirt],
				shirt_color_id							= this.bodyPartTextureColor[(int)BodyPart.Shirt],
				pants_id								= this.bodyPartTextureDesign[(int)BodyPart.Pants],
				pants_color_id							= this.bodyPartTextureColor[(int)BodyPart.Pants],
				socks_id								= this.bodyPartTextureDesign[(int)BodyPart.Socks],
				socks_color_id							= this.bodyPartTextureColor[(int)BodyPart.Socks],
				shoes_id								= this.bodyPartTextureDesign[(int)BodyPart.Shoes],
				shoes_color_id							= this.bodyPartTextureColor[(int)BodyPart.Shoes],
				gloves_id								= this.bodyPartTextureDesign[(int)BodyPart.Gloves],
				gloves_color_id							= this.bodyPartTextureColor[(int)BodyPart.Gloves],
				number_id								= this.bodyPartTextureDesign[(int)BodyPart.Number]


			};
			return dst;
		}

		public PersonAvatarInfomation GetPersonAvatarInfomation()
		{
			if ( this.IsValidStruct() == false ) return null;

			var dst = new PersonAvatarInfomation();
			dst.skin_id			= this.bodyPartTextureDesign[( int )BodyPart.Skin];
			dst.body_id			= this.bodyMesh			;
			dst.face_shape_id	= this.headMesh			;
			dst.nose_shape_id	= this.noseMesh			;
			dst.skin_id			= this.facePartTexture[( int )FacePart.Base];
			dst.wrinkle_id		= this.facePartTexture[( int )FacePart.Wrinkle];
			dst.eye_id			= this.facePartTexture[( int )FacePart.Eye];
			dst.eyebrow_id		= this.facePartTexture[( int )FacePart.Eyebrow];
			dst.mouth_id		= this.facePartTexture[( int )FacePart.Mouth];
			dst.beard_id		= this.facePartTexture[( int )FacePart.Beard];
			dst.hair_shape_id	= this.hairMesh			;
			dst.hair_color_id	= this.hairColor		;
			dst.hair_texture_id	= this.hairTexture		;
			dst.face_all_id		= this.face_all_id		;
			dst.body_size		= this.mBodySize		;


			return dst;
		}

		// public変数

		public PlayerType		playerType;
		/// <summary>
		/// AvatarGenerator.CreateAtlasBodyTexture copies this array into its 256 by 256 buffer.
		/// When the array is null, the buffer is cleared instead.
		/// </summary>
		public UnityEngine.Color32[]		bodyTextureArray;
		public int[]			bodyPartTextureDesign	= new int[7];
		public int[]			bodyPartTextureColor	= new int[7];
		public int				headMesh;
		public int				noseMesh;
		public int[]			facePartTexture			= new int[6];
		public int				hairMesh;
		public int				hairTexture;
		public int				hairColor;
		/// <summary>
		/// The field defaults to 1 so that a new instance does not fail IsValid on the uniform
		/// number. This holds only if UNIFORM_NUMBER_MIN is at most 1.
		/// </summary>
		public int				uniformNumber			= 1;
		public int				footballer_id;
		public int				face_all_id;

		public int				bodyMesh;

		public int				mBodySize				= 1;

		/// <summary>
		/// Only SetInfomationDummy sets this flag, and only CopyFrom carries it over. The person
		/// and uniform records do not include it.
		/// </summary>
		public bool				m_dummyPlayer;
	}
}
