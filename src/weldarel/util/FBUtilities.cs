using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using SimpleJSON;

namespace weldarel.util
{
	/// <summary>
	/// Wraps Facebook init and login. The one action that needs a login is kept in mIsloggedInCB
	/// and runs after a successful login.
	/// </summary>
	public class FBUtilities
	{
		public string FBId { set; get; }
		public List<string> friends;
		
		public FBUtilities () {
			FBId = string.Empty;
			friends = new List<string>();
		}

		/// <summary>
		/// Initializes the Facebook SDK and logs in if needed.
		/// </summary>
		/// <param name="isLoggedInCB">Called after a successful login, or at once with null when already logged in.</param>
		public void DoInitFB(CallBack isLoggedInCB = null)
		{
			// Each Do* call overwrites this, so only the most recently requested action runs when
			// login completes.
			mIsloggedInCB = isLoggedInCB;
			if (!FB.IsInitialized)
			{
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity); 
			}
			else
			{
				// Already initialized, signal an app activation App Event
				FB.ActivateApp();
				
				//still needs to login
				if (!FB.IsLoggedIn) 
					FBLoginWithReadPermissions();
				else if (isLoggedInCB != null)
					isLoggedInCB(null);
			}
		}

		/// <summary>
		/// FB_MOBILE_APP_INVITE
		/// </summary>
		/// <param name="appLinkUrl">App link URL.</param>
		/// <param name="previewImageUrl">Preview image URL.</param>
		/// <param name="callback">Callback.</param>
		public void DoInviteFB(System.Uri appLinkUrl, System.Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null) {
			// The invite is deferred into the login callback for the paths that must log in first.
			// When already logged in it is sent directly below.
			mIsloggedInCB = delegate(System.Object input) {
				FB.Mobile.AppInvite(appLinkUrl, previewImageUrl, callback);
			};
			
			if (FB.IsInitialized) {
				// Already initialized, signal an app activation App Event
				FB.ActivateApp();
				
				//still needs to login
				if (!FB.IsLoggedIn) {
					FBLoginWithReadPermissions();
				} else {
					FB.Mobile.AppInvite(appLinkUrl, previewImageUrl, callback);
				}
			} else {
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity); 
			}
		}

		/// <summary>
		/// FB_MOBILE_APP_REQUEST
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="to">To.</param>
		/// <param name="filters">Filters.</param>
		/// <param name="excludeIds">Exclude identifiers.</param>
		/// <param name="maxRecipients">Max recipients.</param>
		/// <param name="data">Data.</param>
		/// <param name="title">Title.</param>
		/// <param name="callback">Callback.</param>
		public void DoAppRequestFB(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null) {
			// The request is deferred here in the same way as the invite, and a later Do* call
			// replaces it.
			mIsloggedInCB = delegate(System.Object input) {
				FB.AppRequest(message, to, filters, excludeIds, maxRecipients, data, title, callback);
			};
			
			if (FB.IsInitialized) {
				// Already initialized, signal an app activation App Event
				FB.ActivateApp();
				
				//still needs to login
				if (!FB.IsLoggedIn) {
					FBLoginWithReadPermissions();
				} else {
					FB.AppRequest(message, to, filters, excludeIds, maxRecipients, data, title, callback);
				}
			} else {
				// Initialize the Facebook SDK
				FB.Init(InitCallback, OnHideUnity); 
			}
		}

		public void getFriends() {
			// Only friend ids are requested. The list keeps its old contents until this
			// asynchronous response arrives.
			FB.API("/me/friends?fields=id", HttpMethod.GET, delegate(IGraphResult graphResult) {
				var response = JSON.Parse(graphResult.RawResult);
				JSONArray arrayFBFriend = response["data"].AsArray;
				
				// The list is cleared here, so the response replaces the friends rather than
				// adding to them.
				friends.Clear();
				
				foreach (JSONNode child in arrayFBFriend) {
					friends.Add(child["id"].Value);
				}
			});
		}

		private CallBack mIsloggedInCB;

		private void FBLoginWithReadPermissions() {
			// The friends list that getFriends reads relies on the user_friends permission.
			List<string> permisstions = new List<string>() { "public_profile", "email", "user_friends" };
			FB.LogInWithReadPermissions(permisstions, AuthCallback);
		}
		private void InitCallback() {
			if (FB.IsInitialized) {
				// Signal an app activation App Event
				FB.ActivateApp();
				
				if (!FB.IsLoggedIn) {
					FBLoginWithReadPermissions();
				} else if (mIsloggedInCB != null) {
					mIsloggedInCB(null);
				}
				
			} else {
				Debug.Log("Failed to Initialize the Facebook SDK");
			}
		}
		private void OnHideUnity(bool isGameShown) {
			// The game is frozen while the Facebook UI covers it, and resumed at normal speed
			// afterwards.
			if (!isGameShown) {
				// Pause the game - we will need to hide
				Time.timeScale = 0;
			} else {
				// Resume the game - we're getting focus again
				Time.timeScale = 1;
			}
		}
		
		void AuthCallback(ILoginResult loginResult) {
			if (!String.IsNullOrEmpty(loginResult.Error)) {
				Debug.Log("Login result error : " + loginResult.Error);
			}

			// Success is judged by FB.IsLoggedIn, not by the result's error, so a logged error can
			// still be followed by the login steps.
			if (FB.IsLoggedIn) {
				Debug.Log("FB Is Logged In");
				AccessToken token = AccessToken.CurrentAccessToken;
				// FBId stays empty until the first successful login.
				FBId = token.UserId;
				
				// The fetch is asynchronous, so friends may still hold old data when the callback
				// below runs.
				getFriends();
				
				if (mIsloggedInCB != null) {
					mIsloggedInCB(loginResult);
				}
			} else {
				Debug.Log("User cancelled login");
			}
		}
		
		/// <summary>
		/// The callback receives the ILoginResult, passed as object.
		/// </summary>
		public delegate void CallBack(object input);
	}
}
