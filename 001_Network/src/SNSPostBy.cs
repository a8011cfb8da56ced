using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base for posting services; subclasses run login and posting as coroutines and report the result
/// through the callback.
/// </summary>
public abstract class SNSPostBy : MonoBehaviour
{
    /// <summary>
    /// ポストアプリの種類
    /// </summary>
    public enum PostApp
    {
        /// <summary>
        /// フェイスブック
        /// </summary>
        FACEBOOK
    }

    /// <summary>
    /// ポスト結果
    /// </summary>
    public enum PostResult
    {
        /// <summary>
        /// 未定義
        /// </summary>
        NONE,

        /// <summary>
        /// ログインに成功した
        /// </summary>
        LOGIN_SUCCESS,

        /// <summary>
        /// ログインに失敗した
        /// </summary>
        LOGIN_FAILED,

        /// <summary>
        /// ログインがキャンセルされた
        /// </summary>
        LOGIN_CANCELLED,

        /// <summary>
        /// ポストに成功した
        /// </summary>
        POST_SUCCESS,

        /// <summary>
        /// ポストに失敗した
        /// </summary>
        POST_FAILED,

        /// <summary>
        /// ポストがキャンセルされた
        /// </summary>
        POST_CANCELLED
    }

    /// <summary>
    /// クライアント側でのエラー
    /// </summary>
    public enum ClientError
    {
        /// <summary>
        /// 時間切れ
        /// </summary>
        [LabelAttribute("Client Error:Timeout")]
        TIMEOUT,

        /// <summary>
        /// ネットワークにつながってない
        /// </summary>
        [LabelAttribute("Client Error:Unconnect")]
        UNCONNECT
    }

    // ポスト先のアプリ
    private static readonly Dictionary<PostApp, System.Type> sPostAppList = new Dictionary<PostApp, System.Type>
    {
        { PostApp.FACEBOOK, typeof(SNSPostByFacebook) }
    };

    /// <summary>
    /// 現在選択しているアプリの型を取得する
    /// </summary>
    /// <param name="post_app">ポストアプリの種類</param>
    ///<returns>ポストアプリの型</returns>
    public static System.Type GetPostAppType(PostApp post_app)
    {
        // Throws KeyNotFoundException for a PostApp value that is not registered; only FACEBOOK is
        // registered.
        return sPostAppList[post_app];
    }

    /// <summary>
    /// クライアント側のエラーを外部に通知する
    /// </summary>
    /// <param name="client_error">クライアント側のエラー</param>
    /// <param name="message">メッセージ</param>
    public static void NotifyClientError(ClientError client_error, out string message)
    {
        message = client_error.GetLabel();
    }

    /// <summary>
    /// メッセージがクライアント側のエラーであるか確認する
    /// </summary>
    /// <param name="client_error">クライアント側のエラー</param>
    /// <param name="message">メッセージ</param>
    /// <returns>メッセージがクライアント側のエラーであるか</returns>
    public static bool IsNotifiedClientError(ClientError client_error, string message)
    {
        // Plain string equality with the label, so the message must be passed on unchanged to be
        // recognised.
        return message == client_error.GetLabel();
    }

    /// <summary>
    /// 指定したメソッドを実行する
    /// </summary>
    /// <param name="end_callback">実行を終了した際に実行するメソッド</param>
    public abstract IEnumerator OnLogIn(System.Action<PostResult, string> end_callback);

    /// <summary>
    /// 指定したメソッドを実行する
    /// </summary>
    /// <param name="timeout">指定した処理を実行する時間切れのタイムアウト値</param>
    /// <param name="content">ポストする内容</param>
    /// <param name="text">文章のメッセージ</param>
    /// <param name="caption">見出しのメッセージ</param>
    /// <param name="end_callback">実行を終了した際に実行するメソッド</param>
    public abstract IEnumerator OnPost(int timeout, object content, string text, string caption, System.Action<PostResult, string> end_callback);
}
