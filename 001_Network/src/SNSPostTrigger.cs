/*
 * Drives a capture-and-post button. A click plays the decide sound and reports true to the
 * optional callback. It then disables the button image and opens the SNS post dialog. When the
 * dialog ends, the image is enabled again and false is reported. The image's enabled flag doubles
 * as the in-progress state, and its GameObject's active flag is the on/off state. A static path
 * asks for confirmation first and reopens after a cancelled post.
 */
using System;
using Ionic.Zip;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SNS投稿トリガー
/// </summary>
public class SNSPostTrigger : MonoBehaviour
{
	/// <summary>
	/// Loaded by SNSPostTriggerAnchor when its prefab field is empty.
	/// </summary>
	public static readonly string SNS_POST_TRIGGER_RESOURCES_PATH = "Common/SNSPost/SNSPostTrigger";

	public Image ePostCaptureButton;

	/// <summary>
	/// 画像に添付する説明文のテキストID
	/// </summary>
	public string ePostDescTextId;		// MSG_SNS_POST_DESCRIPTION_TEXT

	/// <summary>
	/// SNSポストボタンをクリックしたときの処理.
	/// </summary>
	public void OnPostCaptureClicked()
	{
		// A hidden button ignores clicks.
		if (!IsActive)
		{
			return;
		}

		Sound.PlayDecideSE();

		if (mPostCallback != null)
		{
			mPostCallback(true);
		}

		// IsCapturing stays true from here until the dialog callback enables the image again.
		ePostCaptureButton.enabled = false;

		string desc_text = ePostDescTextId;
		// A null or empty text id falls back to the default description id.
		if (string.IsNullOrEmpty(desc_text))
		{
			desc_text = "MSG_SNS_POST_DESCRIPTION_TEXT";
		}
		
		SNSPostDialog.Post(SNSPostDialog.ImageType.CAPTURE, null, null, desc_text, delegate(bool is_cancel)
		{
			// The image is enabled again whether or not the post was cancelled.
			ePostCaptureButton.enabled = true;
			if (mPostCallback != null)
			{
				mPostCallback(false);
			}
		});
	}
	
	/// <summary>
	/// 有効・無効.
	/// </summary>
	public bool IsActive
	{
		get { return (ePostCaptureButton.gameObject.activeSelf); }
		set { ePostCaptureButton.gameObject.SetActive(value); }
	}
	
	/// <summary>
	/// 投稿処理中かどうか.
	/// </summary>
	public bool IsCapturing
	{
		get { return (ePostCaptureButton.enabled == false); }
	}

	/// <summary>
	/// 投稿完了時のコールバックを設定する。
	/// </summary>
	/// <param name="callback"> 投稿ダイアログ表示時に true が、完了(または中断)時に false が渡されます。 </param>
	public void SetPostCallback(Action<bool> callback)
	{
		mPostCallback = callback;
	}
	
	/// <summary>
	/// 直接キャプチャ画像を投稿する. 確認ダイアログが表示される.
	/// </summary>
	public static void PostCaptureImage()
	{
		string confirm_text = TextDataManager.Change("MSG_SNS_POST_CONFIRM_SHARE");
		DialogManager.mInstance.CallAppliDialogBase(confirm_text, BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result)
		{
			// Only result 1 continues to the post dialog; any other result closes without posting.
			if (result != 1)
			{
				return;
			}

			string desc_text = "MSG_SNS_POST_DESCRIPTION_TEXT";
			SNSPostDialog.Post(SNSPostDialog.ImageType.CAPTURE, null, null, desc_text, delegate(bool is_cancel)
			{
				if (is_cancel == true)
				{
					// A cancelled post opens the confirmation again, so the cycle repeats until
					// confirmation is declined or a post finishes without cancelling.
					PostCaptureImage();
				}
			});
		}, true, null, false);
	}

#region class local
	private Action<bool> mPostCallback = null;
#endregion
}
