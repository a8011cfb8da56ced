/*
 * Handles Facebook login and posting as coroutines that poll every frame until a Facebook SDK
 * callback sets a result flag, then report a PostResult and message through end_callback. OnLogIn
 * initializes the SDK and makes sure the session holds publish_actions. OnPost refreshes the
 * token, builds a Graph API form and waits for the reply within a timeout. getPostResult turns
 * each SDK result into a PostResult and its error text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using MiniJSON;
using Facebook.Unity;

public class SNSPostByFacebook : SNSPostBy
{
    // @@@ LOG-IN local-unit
    public override IEnumerator OnLogIn(Action<PostResult, string> end_callback)
    {
        if (!FB.IsInitialized)
        {
            FB.Init();
        }
        while (!FB.IsInitialized)
        {
            yield return 0;
        }

        PostResult log_in_flag = PostResult.NONE;
        string msg = string.Empty;

        // 権限の再取得
        bool loginFlag = false;
        // A re-login is forced only when a token exists but lacks publish_actions; having no token
        // at all is covered by the IsLoggedIn check.
        if (AccessToken.CurrentAccessToken != null)
        {
            if (AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions") == false)
            {
                // publish_actions権限がないので、ログインフラグをたてる
                loginFlag = true;
            }
        }

        if (FB.IsLoggedIn == false || loginFlag == true)
        {
            // log in
            var perms = new List<string>() { "publish_actions" };
            // The callback fires later, and log_in_flag stays NONE until then, which the wait loop
            // below depends on.
            FB.LogInWithPublishPermissions(perms, result =>
            {
                log_in_flag = getPostResult(result, ref msg);
            });
        }

        // There is no timeout. When loginFlag is true, only the login callback can end this loop.
        while ((FB.IsLoggedIn == false || loginFlag == true) && log_in_flag == PostResult.NONE)
        {
            yield return 0;
        }

        end_callback(log_in_flag, msg);

        yield break;
    }

    // @@@ POST
    public override IEnumerator OnPost(int timeout, object content, string text, string caption, Action<PostResult, string> end_callback)
    {
        string msg;
        // If this check fails, the caller gets POST_FAILED with the UNCONNECT message and nothing
        // is sent.
        if (! A.bj.bwn())
        {
            NotifyClientError(ClientError.UNCONNECT, out msg);
            end_callback(PostResult.POST_FAILED, msg);
            yield break;
        }

        // アクセストークンを取りなおします
        PostResult post_flag = PostResult.NONE;
        string post_msg = string.Empty;
        bool tokenFlag = false;
        // A refresh result is not a login result, so it maps to POST_SUCCESS, POST_FAILED or
        // POST_CANCELLED.
        FB.Mobile.RefreshCurrentAccessToken((result) =>
        {
            tokenFlag = true;
            post_flag = getPostResult(result, ref post_msg);
        });

        // 権限の再取得を待つ
        while (tokenFlag == false)
        {
            yield return 0;
        }

        if (post_flag == PostResult.POST_FAILED ||
            post_flag == PostResult.POST_CANCELLED)
        {
            // 失敗
            end_callback(post_flag, post_msg);
            yield break;
        }

        // 投稿can
        WWWForm wwwForm;
        string wwwFormString;
        wwwFormString = string.Empty;
        // A Texture is cast to Texture2D and posted as a photo. Any other content is cast to
        // string and posted as a link.
        if (content is Texture)
        {
            wwwForm = new WWWForm();
            wwwFormString = makePhotoForm(wwwForm, (Texture2D)content, text);
        }
        else
        {
            wwwForm = new WWWForm();
            wwwFormString = makeLinkForm(wwwForm, (string)content, text, caption);
        }

        // Reset so the wait below reacts to the API reply and not to the earlier refresh result.
        post_flag = PostResult.NONE;
        post_msg = string.Empty;

        FB.API(wwwFormString, HttpMethod.POST, result =>
        {
            post_flag = getPostResult(result, ref post_msg);
        }, wwwForm);

        // Real time ignores Time.timeScale. With timeout 30 at 100.0 s, the deadline is 130.0 s.
        float timeout_end = Time.realtimeSinceStartup + timeout;
        while (post_flag == PostResult.NONE && Time.realtimeSinceStartup < timeout_end)
        {
            yield return 0;
        }
        if (post_flag == PostResult.NONE)
        {
            post_flag = PostResult.POST_FAILED;
            NotifyClientError(ClientError.TIMEOUT, out post_msg);
        }
        end_callback(post_flag, post_msg);
    }

    private PostResult getPostResult(IResult result, ref string post_msg)
    {
        // Login results map to LOGIN_* values and all other results to POST_* values.
        bool loginFlag = (result is Facebook.Unity.ILoginResult);

        PostResult postFlag = loginFlag ? PostResult.LOGIN_FAILED : PostResult.POST_FAILED;
        if (result != null)
        {
            // The error text is passed back even when it is null.
            post_msg = result.Error;
            if (! String.IsNullOrEmpty(post_msg))
            {
                post_msg = post_msg.Trim();
            }
            // With no error, no cancellation and an empty RawResult, the default failure value
            // stays.
            if (String.IsNullOrEmpty(result.Error))
            {
                if (result.Cancelled)
                {
                    postFlag = loginFlag ? PostResult.LOGIN_CANCELLED : PostResult.POST_CANCELLED;
                }
                else if (!String.IsNullOrEmpty(result.RawResult))
                {
                    postFlag = loginFlag ? PostResult.LOGIN_SUCCESS : PostResult.POST_SUCCESS;
                }
            }
        }
        return postFlag;
    }

    private string makePhotoForm(WWWForm wwwForm, Texture2D upload_tex, string post_text)
    {
        string wwwFormString = "me/photos";
        string file_name = String.Format("{0}.png", DateTime.Now.ToString("yyyyMMddhhmmssfff"));
        wwwForm.AddBinaryData("image", upload_tex.EncodeToPNG(), file_name);
        if (!String.IsNullOrEmpty(post_text))
        {
            wwwForm.AddField("caption", post_text.Trim());
        }
        return wwwFormString;
    }

    private string makeLinkForm(WWWForm wwwForm, string image_uri, string post_text, string caption)
    {
        string wwwFormString = "me/feed";
        // The same URI is sent as both link and picture. Caption is added even when empty, unlike
        // message.
        wwwForm.AddField("link", image_uri);
        wwwForm.AddField("picture", image_uri);
        if (!String.IsNullOrEmpty(post_text))
        {
            wwwForm.AddField("message", post_text.Trim());
        }
        wwwForm.AddField("caption", caption);
        return wwwFormString;
    }
}
