/*
 * Shows a modal dialog that shares an image and a note through a social poster component. The
 * static Post call reuses or instantiates the dialog prefab, localizes its labels and starts
 * enterPost, which logs in and then runs prePost to build a thumbnail from a screen capture, a
 * Resources texture or a downloaded link image. The post button runs doPost, which uploads the
 * thumbnail texture or the link URI and then shows a finish dialog or a retry dialog. Every close
 * path ends in exitPost, which clears the thumbnail, fires the end callback and releases the back
 * button. mImageType, mImageUri and mEndCallback are shared by these coroutines, so enterPost must
 * run before the others.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

// ================================================================
//		|SNSPost|SNS共有ダイアログ
// ================================================================

public class SNSPostDialog : MonoBehaviour
{
	// 画像タイプ
	public enum ImageType
	{
		/// <summary>
		/// prePost branches on these values, and only LINK sends the URI rather than the texture to
		/// the poster and shows the fixed feed text.
		/// </summary>
		CAPTURE = 0,	// 画面キャプチャ
		RESOURCE,		// リソースの画像(ゲームアセットパック)
		LINK,			// リンク先の画像
	}

	// ダイアログシーンリソースパス
	static readonly string SNS_POST_DIALOG_RESOURCES_PATH = "Common/SNSPost/SNSPostDialog";

	// レンダーテクスチャのサイズ
	static readonly int RENDER_TEXTURE_SIZE = 1024;

	// 各オブジェクト値
	public GameObject eOverlayMask;
	public GameObject eDialogMask;
	public GameObject ePostWindow;
	public GameObject eProgressWindow;
	public GameObject eScreenShot;
	public Camera	  eCaptureCamera;
	public RawImage	  eCaputureImage;
	public Text		  eDescText;
	public GameObject ePostDialog;
	public Camera	  eDialogCamera;
	public RawImage	  eThumbImage;
	public InputField ePostText;
	/// <summary>
	/// applyThumbImage shows this only for LINK images.
	/// </summary>
	public GameObject eFeedFixText;
	public Text		  eFeedFixCaption;
	
	// 投稿関連
	protected SNSPostBy mPostBy;
	/// <summary>
	/// Set in enterPost and read by prePost, doPost and applyThumbImage; a retry through prePost
	/// keeps the same value.
	/// </summary>
	ImageType mImageType;
	protected string mImageUri;
	/// <summary>
	/// exitPost nulls this after calling it, so a later close does not notify a second time; the
	/// login-error path calls it without clearing it.
	/// </summary>
	Action<bool> mEndCallback;

	// バックボタン関連
	bool mIsBackButtonRegistered;

	// ポスト先SNSアプリ
	protected SNSPostBy.PostApp mPostApp;

	// ダウンロード系のタイムアウト秒
	int mDownloadTimeout = 60;

	// 投稿系のタイムアウト秒
	int mPostTimeout = 60;
	
	/// <summary>
	/// Awake
	/// </summary>
	void Awake()
	{
		// The thumbnail stays hidden until applyThumbImage has a texture for it.
		eThumbImage.gameObject.SetActive(false);

		float magnification = 1f;
		GameConstantData data = GameConstantDataManager.GetConstantData("SNS_POST_TIMEOUT_MAGNIFICATION");
		if (data != null)
		{
			// The magnification is never below 1, so the constant can only lengthen the timeout;
			// if the constant is missing the factor stays 1.
			magnification = System.Math.Max(magnification, data.floatValue);
		}

		float timeout_msec = (A.bj.bwl() * magnification);
		// The product is divided by 1000 and truncated to whole seconds, e.g. 30000 × 1.5 = 45000
		// → 45; the download and the post share this value.
		mDownloadTimeout = (int)(timeout_msec / 1000f);
		mPostTimeout = mDownloadTimeout;
	}

	/// <summary>
	/// 投稿ダイアログを作成する
	/// </summary>
	public static void Post(ImageType image_type, string image_uri = null, string caption = null, string desctiption = null, Action<bool> end_callback = null)
	{
		// An instance already in the scene is reused, so repeated Post calls share one dialog and
		// its fields.
		SNSPostDialog dialog = UnityEngine.Object.FindObjectOfType<SNSPostDialog>();
		if (dialog == null)
		{
			GameObject sns_post_dialog_prefab = Resources.Load(SNS_POST_DIALOG_RESOURCES_PATH) as GameObject;
			GameObject dialog_obj = UnityEngine.Object.Instantiate<GameObject>(sns_post_dialog_prefab);
			dialog = dialog_obj.GetComponent<SNSPostDialog>();
		}

		// テキスト適用
		Label[] labels = dialog.GetComponentsInChildren<Label>(true);
		foreach (Label label in labels)
		{
			// Labels with an empty textId keep their current text; all others get the localized
			// string for their id.
			if (string.IsNullOrEmpty(label.textId) == false)
			{
				Text txt = label.GetComponentInChildren<Text>(true);
				txt.text = TextDataManager.Change(label.textId);
			}
		}

		// バックボタン押下を可能にしとく
		dialog.registerBackButton();

		// コルーチン実行
		dialog.StartCoroutine(dialog.enterPost(image_type, image_uri, caption, desctiption, end_callback));
	}

	/// <summary>
	/// 投稿ボタンがクリックされた時のリスナー
	/// </summary>
	public void OnPositiveButtonClicked()
	{
		Sound.PlayDecideSE();

		// ダイアログ最初の１ステップを終了して次へ
		StartCoroutine(doPost());
	}
	
	/// <summary>
	/// キャンセルボタンがクリックされた時のリスナー
	/// </summary>
	public void OnNegativeButtonClicked()
	{
		Sound.PlayCancelSE();

		// ダイアログを閉じる
		exitPost(true);
	}

	/// <summary>
	/// 閉じるボタンがクリックされた時のリスナー
	/// </summary>
	public void OnCloseButtonClicked()
	{
		Sound.PlayCancelSE();

		// ダイアログを閉じる
		exitPost(true);
	}

	/// <summary>
	/// 投稿ダイアログ表示処理
	/// </summary>
	IEnumerator enterPost(ImageType image_type, string image_uri, string caption, string desctiption, Action<bool> end_callback)
	{
		// The target app is fixed to FACEBOOK; getSNSPostBy reuses or creates the child component
		// of the type that matches it.
		mPostApp = SNSPostBy.PostApp.FACEBOOK;
		mPostBy = getSNSPostBy(SNSPostBy.GetPostAppType(mPostApp));

		mImageType = image_type;
		mImageUri = image_uri;

		// キャプションと説明文の設定
		if (string.IsNullOrEmpty(caption) == false)
		{
			// An empty caption leaves the previous caption text in place, while an empty
			// description is cleared below.
			eFeedFixCaption.text = TextDataManager.Change(caption);
		}
		if (string.IsNullOrEmpty(desctiption) == false)
		{
			eDescText.text = TextDataManager.Change(desctiption);
		}
		else
		{
			// 指定なしなら空にする
			eDescText.text = string.Empty;
		}

		// エンドコールバック
		mEndCallback = end_callback;

		// オーバーレイマスクをポップアップして全タッチ禁止に
		eOverlayMask.SetActive(true);

		// 画面キャプチャ以外の場合はポスト画面のマスクのみ表示しておく
		if (image_type != ImageType.CAPTURE)
		{
			// For CAPTURE, captureScreenImage shows this mask later, after the screen pixels have
			// been read.
			showOnlyDialogMask();
		}

		// ログイン完了待ち
		SNSPostBy.PostResult post_result = SNSPostBy.PostResult.NONE;
		// The login runs on the poster's own component; only the result code is kept and the
		// second callback argument is ignored.
		yield return mPostBy.StartCoroutine(mPostBy.OnLogIn((r, s) => { post_result = r; }));
		// Only these two results stop the flow; any other result, including NONE if the callback
		// never ran, goes on to prePost.
		if (post_result == SNSPostBy.PostResult.LOGIN_FAILED || post_result == SNSPostBy.PostResult.LOGIN_CANCELLED)
		{
			string login_error_text_id = (post_result == SNSPostBy.PostResult.LOGIN_FAILED) ? "MSG_SNS_POST_LOGIN_ERROR" : "MSG_SNS_POST_LOGIN_CANCELED";
			
			// エラー用ダイアログ表示
			showFinishDialog(login_error_text_id, () =>
			{
				// 終了通知もしとく
				if (mEndCallback != null)
				{
					// A login error reports true to the end callback, the same value as a cancel.
					mEndCallback(true);
				}
			});

			// 全部オフ
			ePostDialog.SetActive(false);
			eOverlayMask.SetActive(false);
			// When the back button is registered, this also stops every coroutine on this
			// component, including this one.
			releaseBackButton();

			// エラー用のダイアログが出ればフォローはしないので抜ける
			yield break;
		}

		// 各種ダイアログ表示確認
		yield return StartCoroutine(prePost());
	}

	/// <summary>
	/// 投稿前の画像準備
	/// </summary>
	IEnumerator prePost()
	{
		// 画面キャプチャを撮るのであれば
		if (mImageType == ImageType.CAPTURE)
		{
			// 画像のキャププチャ
			yield return StartCoroutine(captureScreenImage());
		}
		else if (mImageType == ImageType.RESOURCE)
		{
			// リソースから画像を取得
			yield return StartCoroutine(loadResourceImage(mImageUri));
		}
		else if (mImageType == ImageType.LINK)
		{
			// リンク先の画像をダウンロード
			yield return StartCoroutine(downloadLinkImage(mImageUri));

			// 画像が取得できなければマスクだけ消して抜ける
			if (eThumbImage.texture == null)
			{
				// The failed download has already opened an error dialog whose retry restarts
				// prePost, so only the overlay is removed here.
				eOverlayMask.SetActive(false);
				yield break;
			}
		}

		// 投稿ダイアログの表示
		ePostDialog.SetActive(true);
		// The post window is shown and the progress window is hidden, ready for the post or cancel
		// buttons.
		ePostWindow.SetActive(true);
		eProgressWindow.SetActive(false);

		// マスク消去
		eOverlayMask.SetActive(false);

		// バックボタン押下を可能にしとく
		pollingBackButton();
	}

	/// <summary>
	/// 実際にポスト
	/// </summary>
	IEnumerator doPost()
	{
		// 即ポスト系のダイアログを表示
		ePostDialog.SetActive(true);

		// 準備中
		showProgressWindow("MSG_SNS_POST_UPLOADING");

		object post_body = null;
		string caption = null;
		// CAPTURE and RESOURCE post the thumbnail texture itself; LINK posts the URI together with
		// the feed caption, so caption stays null for the other two.
		if (mImageType == ImageType.CAPTURE || mImageType == ImageType.RESOURCE)
		{
			post_body = eThumbImage.texture;
		}
		else
		{
			post_body = mImageUri;
			caption = eFeedFixCaption.text;
		}

		// 通信完了待ち
		bool error_flag = false;
		// error_flag is read after this wait, so only a failure reported while OnPost runs
		// suppresses the finish dialog.
		yield return mPostBy.StartCoroutine(mPostBy.OnPost(mPostTimeout, post_body, ePostText.text, caption, (r, s) =>
		{
			if (r == SNSPostBy.PostResult.POST_FAILED || r == SNSPostBy.PostResult.POST_CANCELLED)
			{
				error_flag = true;
				string msg = selectErrorMessage(s, "MSG_SNS_POST_UPLOAD_ERROR");
				showErrorDialog(msg, s, (is_retry) =>
				{
					if (is_retry == true)
					{
						// A retry starts a new doPost, which shows the progress window again and
						// repeats the same upload.
						StartCoroutine(doPost());
					}
					else
					{
						exitPost(true);
					}
				});
			}
		}));
		
		// Runs on success and on error alike, undoing showProgressWindow and lowering the
		// network-access count it raised.
		hideProgressWindow();

		// ポスト画面消す(エラーが出てたらエラー用のダイアログそのまま出しとく)
		ePostDialog.SetActive(false);

		// 終了
		if (error_flag == false)
		{
			// 投稿しました
			showFinishDialog("MSG_SNS_POST_UPLOADED", () =>
			{
				// 自分のダイアログを閉じて終了する
				exitPost(false);
			});
		}
	}

	/// <summary>
	/// ダイアログ閉じる
	/// </summary>
	/// <param name="is_cancel">キャンセルしたか</param>
	void exitPost(bool is_cancel = false)
	{
		// テキスト消去
		ePostText.text = string.Empty;

		// サムネイル消去
		clearThumbImage();

		// ダイアログ閉じる
		ePostDialog.SetActive(false);

		// コールバック
		if (mEndCallback != null)
		{
			// Receives false after a successful post, and true for a cancel, a close, the back
			// button or a declined retry.
			mEndCallback(is_cancel);
			mEndCallback = null;
		}

		// バックボタン管理から破棄
		releaseBackButton();

		// GCしてから抜ける
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// SNSPostBy派生クラスの取得
	/// </summary>
	SNSPostBy getSNSPostBy(Type type)
	{
		// The child is created with the type's name and parented here, so later calls find and
		// reuse it.
		SNSPostBy c = GetComponentInChildren(type) as SNSPostBy;
		if (c == null)
		{
			// とりあえず作る(使いたいクラス名の名前で作っとく)
			GameObject obj = new GameObject(type.Name);
			obj.transform.SetParent(transform);
			c = obj.AddComponent(type) as SNSPostBy;
		}
		return c;
	}

	/// <summary>
	/// エラー文字列の選別
	/// </summary>
	string selectErrorMessage(string error_msg, string default_text_id)
	{
		string text_id = default_text_id;

		// The timeout check comes before the no-connection check; if neither matches, the caller's
		// default id is returned.
		if (SNSPostBy.IsNotifiedClientError(SNSPostBy.ClientError.TIMEOUT, error_msg))
		{
			text_id = "MSG_SNS_POST_ERROR_TIMEOUT";
		}
		else if (SNSPostBy.IsNotifiedClientError(SNSPostBy.ClientError.UNCONNECT, error_msg))
		{
			text_id = "MSG_SNS_POST_ERROR_UNCONNECT";
		}
		return text_id;
	}

	/// <summary>
	/// リンク先の画像ダウンロード
	/// </summary>
	IEnumerator downloadLinkImage(string image_uri)
	{
		WWW www = new WWW(image_uri);
		float timeout_count = 0f;	// ダウンロード関係だけ時間制約つける
		string error_msg = string.Empty;
		while (www.isDone == false)
		{
			yield return null;

			// ダイアログ出してるときの時間では進ませない
			if (!DialogManager.mInstance.IsExistDialogAll)
			{
				// Time adds up only while no dialog is open, so a 60 s limit needs 60 s of frames
				// without any dialog.
				timeout_count += Time.deltaTime;
				if (timeout_count > mDownloadTimeout)
				{
					// Past the limit this usually reports UNCONNECT or TIMEOUT; if the request
					// finished in the meantime and succeeded, the loop just ends normally.
					if (parseResponseWWW(www, out error_msg) == false)
					{
						string msg = selectErrorMessage(error_msg, "MSG_SNS_ERROR_IMAGE_DLOAD");
						showErrorDialog(msg, error_msg, (is_retry) =>
						{
							if (is_retry == true)
							{
								// A retry reruns the whole preparation through prePost, which
								// starts a new download.
								StartCoroutine(prePost());
							}
							else
							{
								exitPost(true);
							}
						});
						www.Dispose();
						yield break;
					}
				}
			}
		}

		// エラ―処理
		if (parseResponseWWW(www, out error_msg) == false)
		{
			string msg = selectErrorMessage(error_msg, "MSG_SNS_ERROR_IMAGE_DLOAD");
			showErrorDialog(msg, error_msg, (is_retry) =>
			{
				if (is_retry == true)
				{
					StartCoroutine(prePost());
				}
				else
				{
					exitPost(true);
				}
			});
			www.Dispose();
			yield break;
		}

		// 画像をテクスチャに適用
		Texture2D source_tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
		www.LoadImageIntoTexture(source_tex);
		applyThumbImage(source_tex);

		// 破棄
		www.Dispose();
	}

	/// <summary>
	/// WWWレスポンス解析
	/// </summary>
	bool parseResponseWWW(WWW www, out string error_msg)
	{
		error_msg = string.Empty;

		// ネットワークのチェック
		if (A.bj.bwn() == false)
		{
			// No network is checked before an unfinished request, so a dropped connection reads as
			// UNCONNECT rather than TIMEOUT.
			SNSPostBy.NotifyClientError(SNSPostBy.ClientError.UNCONNECT, out error_msg);
			return false;
		}

		// 通信状態確認
		if (www.isDone == false)
		{
			SNSPostBy.NotifyClientError(SNSPostBy.ClientError.TIMEOUT, out error_msg);
			return false;
		}

		// エラー確認
		if (string.IsNullOrEmpty(www.error) == false)
		{
			// エラーがあったら抜ける
			error_msg = www.error.Trim();
			return false;
		}

		// ステータスコード
		string status;
		// Only a STATUS header that lacks "200" fails; a response without that header counts as
		// success.
		if (www.responseHeaders.TryGetValue("STATUS", out status))
		{
			// 200（成功）以外だったらエラー確認
			if (status.Contains("200") == false)
			{
				error_msg = status.Trim();

				// 先頭のみ消す
				int start_code_idx = error_msg.IndexOf(' ');
				// Drops the first space-separated token, e.g. "HTTP/1.1 404 Not Found" becomes
				// "404 Not Found".
				if (start_code_idx >= 0)
				{
					error_msg = error_msg.Substring(start_code_idx + 1);
				}
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// リソースから画像取得
	/// </summary>
	IEnumerator loadResourceImage(string image_uri)
	{
		// If the path is not found this is null, and captureScreenImage then takes its
		// screen-capture branch.
		Texture2D tex = Resources.Load<Texture2D>(image_uri);

		// テクスチャ表示
		yield return StartCoroutine(captureScreenImage(tex));
	}

	/// <summary>
	/// 画面キャプチャ
	/// </summary>
	IEnumerator captureScreenImage(Texture2D capture_tex = null)
	{
		// Set when the texture came from Resources, so the cleanup unloads it instead of
		// destroying it.
		bool destory_flag = false;

		// キャプチャ指定がなければ普通に画面キャプチャ
		if (capture_tex == null)
		{
			// The frame must finish rendering before ReadPixels can read the screen.
			yield return new WaitForEndOfFrame();

			// 画像キャプチャ
			capture_tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			capture_tex.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
			capture_tex.Apply();
		}
		else
		{
			// キャプチャを指定した場合は最後にデストロイはせずアンロードする
			destory_flag = true;
		}

		// 表示するテクスチャのサイズ
		int width = capture_tex.width;
		int height = capture_tex.height;

		// 画面と同解像度の矩形になっていなくて変形してしまう(リソース画像の場合)。
		// ここで強引にレンダーテクスチャで描画して画像を作る事で正確にレンダリングされるようにする。

		// ポスト画面表示(データ的には表示しないとテクスチャのリードができない)
		eScreenShot.SetActive(true);

		// レンダーテクスチャを取得して、キャプチャ用のカメラと表示用のイメージに設定
		RenderTexture rendertex = RenderTexture.GetTemporary(RENDER_TEXTURE_SIZE, RENDER_TEXTURE_SIZE);
		rendertex.filterMode = FilterMode.Point;
		eCaptureCamera.targetTexture = rendertex;
		eCaputureImage.texture = capture_tex;

		// キャプチャ画像追従(キャプチャイメージのサイズだけ変更)
		float adjust_scale = (float)rendertex.width / width;
		width = (int)rendertex.width;
		height = (int)(height * adjust_scale);
		eCaputureImage.rectTransform.sizeDelta = new Vector2(width, height);

		// コメントテキストも同じ率で調整
		eDescText.rectTransform.localScale = new Vector3(adjust_scale, adjust_scale, 1f);

		// 数フレ待って正確にレンダリングを反映させる(直接のレンダリングを行うと上下逆さまになったのでUIテクスチャで)
		yield return 0;
		// Two frames plus the end of frame give the capture camera time to draw the resized image
		// into the render texture before it is read.
		yield return 0;
		yield return new WaitForEndOfFrame();

		// ポスト画面のみ表示状態
		showOnlyDialogMask();
		
		// レンダーテクスチャからキャプチャ
		RenderTexture current_target = RenderTexture.active;
		RenderTexture.active = rendertex;
		Texture2D tex = new Texture2D(rendertex.width, height, TextureFormat.RGB24, false, false);
		tex.filterMode = FilterMode.Point;
		// The image fills height rows of the 1024×1024 target, and reading starts 1024 − height
		// rows up, e.g. 1024 − 576 = 448; on Metal the code reads from row 0.
		int read_y = (rendertex.height - height);	// 下端からの読み取り位置
		if (SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.Metal)
		{
			// Metalの場合は先頭から読む
			read_y = 0;
		}
		tex.ReadPixels(new Rect(0, read_y, rendertex.width, height), 0, 0);
		tex.Apply();
		// Restores the previously active render texture so that later rendering is unaffected.
		RenderTexture.active = current_target;
		applyThumbImage(tex);

		// 後始末
		eScreenShot.SetActive(false);
		eCaputureImage.texture = null;
		if (destory_flag == true)
		{
			// Resources assets are unloaded, while a texture created here for the screen capture
			// is destroyed.
			Resources.UnloadAsset(capture_tex);
		}
		else
		{
			Destroy(capture_tex);
		}
		eCaptureCamera.targetTexture = null;
		// The temporary render texture has to go back to the pool once the camera no longer
		// targets it.
		RenderTexture.ReleaseTemporary(rendertex);
	}

	/// <summary>
	/// サムネイル画像を適用
	/// </summary>
	/// <param name="source_tex">コピー元画像</param>
	void applyThumbImage(Texture2D source_tex)
	{
		// サムネイル用のテクスチャコピー
		eThumbImage.texture = source_tex;

		// 画像を枠の高さに合わせて収める
		float base_scale = (eThumbImage.rectTransform.sizeDelta.y / source_tex.height);
		int width = (int)(source_tex.width * base_scale);
		int height = (int)eThumbImage.rectTransform.sizeDelta.y;
		eThumbImage.rectTransform.sizeDelta = new Vector2(width, height);
		eThumbImage.gameObject.SetActive(true);

		// 広告コメント
		eFeedFixText.SetActive(mImageType == ImageType.LINK);
	}

	/// <summary>
	/// サムネイル画像消去
	/// </summary>
	void clearThumbImage()
	{
		// Every thumbnail texture in this class is created here, by capture, render or download,
		// so the texture is destroyed rather than unloaded.
		if (eThumbImage.texture != null)
		{
			UnityEngine.Object.Destroy(eThumbImage.texture);
			eThumbImage.texture = null;
		}
		eThumbImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// 終了ダイアログを表示
	/// </summary>
	/// <param name="text_id">文章ID</param>
	/// <param name="end_callback">ダイアログ閉じたコールバック</param>
	void showFinishDialog(string text_id, Action end_callback = null)
	{
		float camera_depth = 0;
		Canvas dialog_canvas = null;

		// The close callback uses dialog_canvas and camera_depth, which are assigned just after
		// this call, so it relies on running only once the user closes the dialog.
		GameObject dialog_obj = DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(text_id),
		BaseDialog.ButtonType.Ok, (dialog, result) =>
		{
			// 見えるようにしていたキャンバスのカメラを戻す
			dialog_canvas.worldCamera.depth = camera_depth;

			// エンド通知
			if (end_callback != null)
			{
				end_callback();
			}
		}, true);

		// ダイアログカメラを最前面に出す
		camera_depth = changeDialogCameraDepth(dialog_obj, out dialog_canvas);
	}

	/// <summary>
	/// エラーダイアログを表示
	/// </summary>
	/// <param name="text_id">文章ID</param>
	/// <param name="error_code">エラーコード</param>
	/// <param name="end_callback">リトライするか、コールバック</param>
	void showErrorDialog(string text_id, string error_code, Action<bool> end_callback = null)
	{
		float camera_depth = 0;
		Canvas dialog_canvas = null;

		// The localized text acts as a format string whose {0} receives the raw error code.
		string error_text = string.Format(TextDataManager.Change(text_id), error_code);
		GameObject dialog_obj = DialogManager.mInstance.CallAppliDialogBase(error_text, BaseDialog.ButtonType.YesNoClose, (dialog, result) =>
		{
			// 見えるようにしていたキャンバスのカメラを戻す
			dialog_canvas.worldCamera.depth = camera_depth;

			// エンド通知
			if (end_callback != null)
			{
				// A result of 1 is taken as the Yes button, relabeled Retry below; any other
				// result means no retry.
				end_callback(result == 1);
			}
		}, true);

		// ダイアログカメラを最前面に出す
		camera_depth = changeDialogCameraDepth(dialog_obj, out dialog_canvas);

		// はいボタンの文字列をリトライにする
		BaseDialog base_dialog = dialog_obj.GetComponent<BaseDialog>();
		Text btn_text = base_dialog.eButtonYes.GetComponentInChildren<Text>();
		if (btn_text != null)
		{
			btn_text.text = TextDataManager.Change("MSG_COMMON_B_RETRY");
		}
	}

	/// <summary>
	/// ダイアログカメラの深度を変える
	/// </summary>
	float changeDialogCameraDepth(GameObject dialog_obj, out Canvas dialog_canvas)
	{
		// ダイアログカメラを最前面に出す
		dialog_canvas = dialog_obj.transform.parent.GetComponent<Canvas>();
		// The canvas camera's old depth is returned so the close callback can restore it, and
		// copying the dialog camera's depth brings the dialog to the front.
		float camera_depth = dialog_canvas.worldCamera.depth;
		dialog_canvas.worldCamera.depth = eDialogCamera.depth;
		return camera_depth;
	}

	/// <summary>
	/// 通信中用のプログレスウィンドウ表示
	/// </summary>
	void showProgressWindow(string text_id)
	{
		ePostWindow.SetActive(false);
		// Each call must be paired with hideProgressWindow to keep the network-access count
		// balanced.
		eProgressWindow.SetActive(true);
		eProgressWindow.GetComponentInChildren<Text>().text = TextDataManager.Change(text_id);

		// 通信中表示
		DialogManager.mInstance.AddNetworkAccess();
	}

	/// <summary>
	/// 通信中用のプログレスウィンドウ非表示
	/// </summary>
	void hideProgressWindow()
	{
		ePostWindow.SetActive(true);
		eProgressWindow.SetActive(false);

		// 通信中消去
		DialogManager.mInstance.SubNetworkAccess();
	}

	/// <summary>
	/// 背後ポスト系を全て消してポスト画面のマスクのみ表示する
	/// </summary>
	void showOnlyDialogMask()
	{
		ePostDialog.SetActive(true);
		ePostWindow.SetActive(false);
		eProgressWindow.SetActive(false);
	}

	/// <summary>
	/// バックボタンを有効化
	/// </summary>
	void registerBackButton()
	{
		if (mIsBackButtonRegistered == false)
		{
			// The flag keeps repeated Post calls from adding duplicate entries to the back-button
			// list.
			mIsBackButtonRegistered = true;
			BackButtonManager.Instance.AddList(gameObject, false);
		}
	}

	/// <summary>
	/// バックボタンを破棄する
	/// </summary>
	void releaseBackButton()
	{
		if (mIsBackButtonRegistered == true)
		{
			mIsBackButtonRegistered = false;
			BackButtonManager.Instance.DeleteList(gameObject);
			// This also ends the back-button polling loop and any post or download coroutine still
			// running here.
			StopAllCoroutines();
		}
	}

	/// <summary>
	/// バックボタンをポーリング
	/// </summary>
	void pollingBackButton()
	{
		// Stops the finished preparation chain and any earlier poller, so only one polling loop
		// runs at a time.
		StopAllCoroutines();
		StartCoroutine(coPollingBackButton());
	}

	/// <summary>
	/// バックボタンのポーリングのコルーチン
	/// </summary>
	IEnumerator coPollingBackButton()
	{
		while (true)
		{
			BackButtonManager.Instance.BackButtonProc(gameObject, () =>
			{
				// ダイアログを閉じる
				exitPost(true);
			});

			// Polled once per frame until releaseBackButton, called from exitPost, stops this
			// coroutine.
			yield return 0;
		}
	}
}
