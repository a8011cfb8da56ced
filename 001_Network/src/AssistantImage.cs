using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アシスタント（秘書）の画像．
/// The club's assistant is the item id taken from the user data at login (SetAssistantId); the
/// component shows that assistant's picture in its RawImage.
/// </summary>
[RequireComponent(typeof(RawImage))]
public class AssistantImage : MonoBehaviour
{
	// Resources 内の画像フォルダ
	public static readonly string RES_FOLDER = "Common/Assistant/";

	// 現在のアシスタントのアイテムID（-1 で未設定）
	private static int s_assistantId = -1;

	/// <summary>
	/// 現在のアシスタントのアイテムID（未設定なら -1）
	/// </summary>
	public static int GetAssistantId()
	{
		return s_assistantId;
	}

	/// <summary>
	/// ユーザーデータのアシスタントを現在のアシスタントにする
	/// </summary>
	public static void SetAssistantId(UserData user_data)
	{
		s_assistantId = user_data.assistant_item_id;
	}

	void Start()
	{
		SetImage();
	}

	/// <summary>
	/// 現在のアシスタントの画像を表示する．The user's current choice wins over the login value.
	/// </summary>
	public void SetImage()
	{
		if (GameStateManager.mUserData.mValue != null)
		{
			s_assistantId = GameStateManager.mUserData.mValue.assistant_item_id;
		}
		AssistantData assistant = AssistantDataManager.GetFromItemId(s_assistantId);
		if (assistant == null)
		{
			return;
		}
		RawImage image = GetComponent<RawImage>();
		// assetbundle_no 0 means the image is in Resources rather than an asset bundle.
		if (assistant.assetbundle_no != 0)
		{
			image.texture = AssistantDataManager.GetTextureFromItemId(s_assistantId);
		}
		else
		{
			image.texture = Resources.Load<Texture>(RES_FOLDER + assistant.image);
		}
	}
}
