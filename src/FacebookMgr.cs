/*
 * Wraps the Facebook Unity SDK for login, logout, friend lists and app requests, reporting each
 * outcome to one receiver GameObject by SendMessage with fixed method names such as
 * FBLoginCallback and FBFriendsCallback. Initialize must come first: it stores that receiver and
 * initializes the SDK. Later steps such as OnLogIn, OnGameFriends and OnFriends start SDK calls
 * whose callbacks store the access token or parse the Graph JSON into the friend dictionaries.
 * GetID and GetAccessToken read the token saved by the login or refresh callbacks.
 */
using Facebook;
using Facebook.MiniJSON;
using Facebook.Unity;
using Nettention.Proud;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookMgr : ClassSingleton<FacebookMgr>
{
    #region Variables 

    /// <summary>
    /// Target of every SendMessage; set by Initialize or SetEventReceiver.
    /// </summary>
    private GameObject m_eventReceiver;
    private int m_SendGameFriendCount;
    private int m_RecvGameFriendCount;

    /// <summary>
    /// Set only by RefreshAccessTokenCallback and a successful LoginCallback; GetID and
    /// GetAccessToken return empty strings while it is null.
    /// </summary>
    private AccessToken _accessToken;

    public Dictionary<string, FBFriend> m_friends               = new Dictionary<string, FBFriend>();
    /// <summary>
    /// Filled by ParsingGameFriends from /me/friends, keyed by Facebook id, and rebuilt on each
    /// parse.
    /// </summary>
    public Dictionary<string, FBGameFriend> m_tmpGamefriends    = new Dictionary<string, FBGameFriend>();
    public Dictionary<string, FBGameFriend> m_Gamefriends       = new Dictionary<string, FBGameFriend>();

    private string m_PurchaseToken = string.Empty;
    /// <summary>
    /// Id of the last OnInviteFriend target, read by InviteFriendCallback.
    /// </summary>
    private string _inviteID = string.Empty;
    #endregion

    #region Singleton

    protected override void Awake()
    {
        StartProudnet();
    }

    protected override void OnDestroy()
    {
        // With no receiver, InitCallback and LogoutCallBack return without sending.
        m_eventReceiver = null;

        // 싱글톤이라서 static 값이 유지될수도 있으니 확실히 초기화 하자.
        if (null != m_friends)
        {
            m_friends.Clear();
            m_friends = null;
        }

        if (null != m_tmpGamefriends)
        {
            m_tmpGamefriends.Clear();
            m_tmpGamefriends = null;
        }

        if (null != m_Gamefriends)
        {
            m_Gamefriends.Clear();
            m_Gamefriends = null;
        }

        _accessToken = null;
    }

    #endregion

    #region Propertys

    /// <summary>
    /// Both properties read the SDK state directly rather than a cached value.
    /// </summary>
    public bool IsInitialized
    {
        get
        {
            return FB.IsInitialized;
        }
    }

    public bool IsLoggedIn{
        get{
            return FB.IsLoggedIn;
        }
    }

    public string GetID()
    {
        if (null == _accessToken)
            return string.Empty;

        return _accessToken.UserId;
    }

    public string GetAccessToken()
    {
        if (null == _accessToken)
            return string.Empty;

        return _accessToken.TokenString;
    }

    #endregion
    
    #region Func

    public void StartProudnet()
    {

    }

	/// <summary>
	/// eventReceiver is cast to GameObject, so any other type throws InvalidCastException; if the
	/// SDK is already initialized, the init callback runs at once instead of through FB.Init.
	/// </summary>
	public void Initialize(object eventReceiver) {
        Logger.on("FB.Init completed? : " + IsInitialized.ToString());
        SetEventReceiver((GameObject)eventReceiver);

        if(true == FB.IsInitialized)
		{
            InitCallback();
        }
        else
		{
            FB.Init(
				InitCallback, 
				HideUnityCallback
			);
        }
    }
    
	public void SetEventReceiver(GameObject InGO)
	{
		m_eventReceiver = InGO;
	}
	
	// 1. 초기화 callback
	// FBInitCallback 호출
    void InitCallback()
    {
        FB.ActivateApp();

        if (null == m_eventReceiver)
            return;

        // DontRequireReceiver keeps Unity from logging an error when the receiver has no
        // FBInitCallback method.
        m_eventReceiver.SendMessage("FBInitCallback"
            , SendMessageOptions.DontRequireReceiver);
    }

    void HideUnityCallback(bool isGameShown)
    {
        Logger.on("Is game showing? " + isGameShown);
    }

    // 2. 로그인
	// 로그인 callback : FBLoginCallback 호출
    public void OnLogIn() {
        Logger.on("FacebookLogIn : " + IsLoggedIn);

        // FB.API() for /me calls don't allow anyone except the current user. Any other user will return empty JSON.
        // Access tokens are valid for 1-2 hours which should be sufficient for almost any purpose in a game.
        // However, if you are using Facebook's Mobile SDKs you can use FB.Mobile.RefreshCurrentAccessToken()
        // if the user is not new and has logged in previously. (can only do this every 24 hours)
        // We didn't call LogIn, but on subsequent log ins we want to make sure
        // that /me calls return data for the current user.
        if (IsLoggedIn) {
            // Both branches end in FBLoginCallback: a token refresh for an existing session, or a
            // read-permission login otherwise.
            FB.Mobile.RefreshCurrentAccessToken(RefreshAccessTokenCallback);
        } else {
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, LoginCallback);
        }
    }

	void RefreshAccessTokenCallback(IAccessTokenRefreshResult result)
	{
        // The result token is stored as is, so a refresh that returns no token leaves GetID empty.
        _accessToken = result.AccessToken;
        Logger.on(string.Format("[OnLogin]Login was successful! : {0}", GetID()));
        m_eventReceiver.SendMessage("FBLoginCallback");
    }

    void LoginCallback(ILoginResult result) 
	{
        string logResult = string.Empty;
        // Four outcomes, each logged: an Error string, a cancel seen as no active session, a token
        // (stored), or no token. FBLoginCallback is sent in every case, so the receiver must check
        // IsLoggedIn or GetID itself.
        if (true == string.IsNullOrEmpty(result.Error))
        {
            if (false == IsLoggedIn)
                logResult = "Login cancelled by Player";
            else if (null != result.AccessToken)
            {
                _accessToken = result.AccessToken;
                logResult = string.Format("[LoginCallBack]Login was successful! : {0}", GetID());
            }
            else
            {
                logResult = "Empty Response\n";
            }
        }
        else
        {
            logResult = "Error Response:\n" + result.Error;
        }

        Logger.on(logResult);
        m_eventReceiver.SendMessage("FBLoginCallback");
    }

    // 3. 로그아웃
	public void OnLogout()
	{
        if (FB.IsLoggedIn == false)
            return;

        // LogoutCallBack runs right after FB.LogOut, not from an SDK callback.
        FB.LogOut();

        LogoutCallBack();
    }

	// 로그아웃 callback : FBLogoutCallBack 호출
	void LogoutCallBack()
	{
        if (null == m_eventReceiver)
        {
            return;
        }

        m_eventReceiver.SendMessage("FBLogoutCallBack");
    }
	
	// 4. 게임 프렌드
	public void OnGameFriends()
    {
        if (!FB.IsLoggedIn)
            return;

        // GameFriendsCallback parses the reply into m_tmpGamefriends.
        FB.API("/me/friends", HttpMethod.GET, GameFriendsCallback);
    }

    // 게임 친구 Callback : FBGameFriendsCallback 호출
    void GameFriendsCallback(IGraphResult result)
    {
        string logResult = string.Empty;
        if (string.IsNullOrEmpty(result.Error))
        {
            if (false == string.IsNullOrEmpty(result.RawResult))
            {
                ParsingGameFriends(result.RawResult);
            }
            else
            {
                logResult = "Empty Response\n";
            }
        }
        else
        {
            logResult = "Error Response:\n" + result.Error;
        }

        // logResult stays empty after a parsed response, so an empty argument tells the receiver
        // the list is ready.
        m_eventReceiver.SendMessage("FBGameFriendsCallback", logResult);
    }
    
    //파싱 패킷 타입
    void ParsingGameFriends(string text) {
        // Expects a top-level object whose data array holds objects with id, name and picture.data
        // fields; a value of another JSON type makes a cast throw.
        Dictionary<string, object> dicJson = Facebook.MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;

        // Clearing here and zeroing m_SendGameFriendCount starts each parse from an empty list.
        m_tmpGamefriends.Clear();
        m_SendGameFriendCount = 0;
        
        // "data"
        object obj;
        if (dicJson.TryGetValue("data", out obj))
        {
            List<object> lstData = (List<object>)obj;

            for (int i = 0; i < lstData.Count; ++i)
            {
                FBGameFriend gamefriend = new FBGameFriend();
                Dictionary<string, object> dicField = (Dictionary<string, object>)(lstData[i]);
                Dictionary<string, object> dicPicture = null;
                gamefriend.UserNo = -1;
                
                // id
                if (true == dicField.ContainsKey("id"))
                {
                    gamefriend.ID = ((string)(dicField["id"]));
                }

                // name
                if (true == dicField.ContainsKey("name"))
                {
                    gamefriend.Name = ((string)(dicField["name"]));
                }

                // picture
                if (true == dicField.ContainsKey("picture"))
                {
                    dicPicture = (Dictionary<string, object>)(dicField["picture"]);
                }

                // picture.data is unwrapped when present; if data is missing, the picture object
                // itself is searched for is_silhouette and url.
                if (null != dicPicture)
                {
                    if (true == dicPicture.ContainsKey("data"))
                    {
                        dicPicture = (Dictionary<string, object>)(dicPicture["data"]);
                    }

                    if (null != dicPicture)
                    {
                        if (true == dicPicture.ContainsKey("is_silhouette"))
                        {
                            gamefriend.IsSilhouette = (bool)(dicPicture["is_silhouette"]);
                        }

                        if (true == dicPicture.ContainsKey("url"))
                        {
                            gamefriend.Url = ((string)(dicPicture["url"]));
                        }
                    }
                }
                
                // Keyed by ID: an entry with no id, or a repeated id, makes Add throw and stops
                // the parse.
                m_tmpGamefriends.Add(gamefriend.ID, gamefriend);
            }
        }
    }

    public void SendGameFriendToServer()
    {
        WaitProgress.Instance.Show();

        // Takes the first 20 entries in dictionary enumeration order into lstFaceBookID, adding
        // each to m_SendGameFriendCount; each call starts again from the first entry.
        const int OnSendUnitCount = 20; // 한번에 보낼 유닛 카운트
        int nowCount = 0;
        FastArray<string> lstFaceBookID = new FastArray<string>();
        foreach (FBGameFriend gFriend in m_tmpGamefriends.Values)
        {
            if (OnSendUnitCount <= nowCount)
                break;

            lstFaceBookID.Add(gFriend.ID);

            ++nowCount;
            ++m_SendGameFriendCount;
        }
    }

    // 5. 친구 목록
    public void OnFriends()
    {
        if (!FB.IsLoggedIn)
            return;

        // Lists friends who can be invited; FriendsCallback fills m_friends.
        FB.API("/me/invitable_friends", HttpMethod.GET, FriendsCallback);
    }

    // 친구 Callback : FBFriendsCallback 호출
    void FriendsCallback(IGraphResult result)
    {
        string logResult = string.Empty;
        // Unlike GameFriendsCallback, any non-null Error, even an empty one, takes the error
        // branch and is also logged as an error.
        if (result.Error != null)
        {
            logResult = "Error Response:\n" + result.Error;
            Logger.onError(logResult);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            ParsingFriends(result.RawResult);
        }
        else
        {
            logResult = "Empty Response\n";
        }

        m_eventReceiver.SendMessage("FBFriendsCallback", logResult);        
    }
    
	/// <summary>
	/// Same JSON walk as ParsingGameFriends, into FBFriend entries in m_friends; the same id rules
	/// apply to Add.
	/// </summary>
	void ParsingFriends(string text)
    {
        Dictionary<string, object> dicJson = Facebook.MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;

        m_friends.Clear();

        // "data"
        object obj;
        if (dicJson.TryGetValue("data", out obj))
        {
            List<object> lstData = (List<object>)obj;

            for (int i = 0; i < lstData.Count; i++)
            {
                FBFriend friend = new FBFriend();
                Dictionary<string, object> dicField = (Dictionary<string, object>)(lstData[i]);
                Dictionary<string, object> dicPicture = null;
                // id
                if (true == dicField.ContainsKey("id"))
                {
                    friend.ID = ((string)(dicField["id"]));
                }

                // name
                if (true == dicField.ContainsKey("name"))
                {
                    friend.Name = ((string)(dicField["name"]));
                }

                // picture
                if (true == dicField.ContainsKey("picture"))
                {
                    dicPicture = (Dictionary<string, object>)(dicField["picture"]);
                }

                if (null != dicPicture)
                {
                    if (true == dicPicture.ContainsKey("data"))
                    {
                        dicPicture = (Dictionary<string, object>)(dicPicture["data"]);
                    }

                    if (null != dicPicture)
                    {
                        if (true == dicPicture.ContainsKey("is_silhouette"))
                        {
                            friend.IsSilhouette = (bool)(dicPicture["is_silhouette"]);
                        }

                        if (true == dicPicture.ContainsKey("url"))
                        {
                            friend.Url = ((string)(dicPicture["url"]));
                        }
                    }
                }
                
                m_friends.Add(friend.ID, friend);
            }
        }
    }

    // 6. 친구 초대
    public void OnInviteFriend(string facebookName, string facebookId) {
        WaitProgress.Instance.Show();

        string message = string.Empty;
        string title = "Derp";

        // The request targets only facebookId, and _inviteID remembers it so InviteFriendCallback
        // can report who was invited.
        string[] to = new string[1] { facebookId };
        string filters = "{}";
        _inviteID       = facebookId;

        // data : Parameter that can be used to set platform specific extra data.Limited to 1000 chars.
        // excludeIds : An array/comma seperated list of user Ids to exclude. Handy if you want to ensure the user never gets a particular person.
        // exclude number : The number of results to return around the client's suggestions, use this for performance if excludes will be large
        // opaqueCustomFilter : Opaque filters can be requested by developers using an API in the SDK, and the filter partially processed on the device.Please check with facebook on their policy for using this.Limited to 10000 chars.
        // quantity : Number of matches to return, useful in case you know you only need a few matches.
        // FacebookDelegate
        // filters : "app_non_users" or "app_users"
        FB.AppRequest(title, to, null, null, 0, filters, message, InviteFriendCallback);
    }

    void InviteFriendCallback(IAppRequestResult result)
    {
        // FBInviteFriendCallback is sent only when there is no error, a remembered id and a
        // non-empty raw result; otherwise the receiver hears nothing.
        if (!string.IsNullOrEmpty(result.Error))
        {
            return;
        }

        if (string.IsNullOrEmpty(_inviteID))
        {
            return;
        }

        if (!string.IsNullOrEmpty(result.RawResult))
        {
            m_eventReceiver.SendMessage("FBInviteFriendCallback", _inviteID);
        }
    }

    // 7. 초대 가능한 친구 리스트
    public void OnInvitableFriends() {       
        if (false == FB.IsLoggedIn)
            return;

        string message          = string.Empty;
        string title            = "Derp";

        // 초기값 설정.
        string filterValue      = "[\"app_non_users\"]";
        string data             = "{}";

        // Both optional values are empty here, so maxRecipientsNum stays null, excludeIds is null,
        // and no limit or exclusion is passed.
        string excludeIdsValue      = string.Empty;
        string maxRecipientsValue   = string.Empty;


        // max_recipients (Optional)
        int? maxRecipientsNum = null;
        if (maxRecipientsValue != string.Empty)
        {
            try
            {
                maxRecipientsNum = int.Parse(maxRecipientsValue);
            }
            catch (Exception e)
            {
                Logger.onError(e.Message);
            }
        }

        // exclude_ids (Optional)
        string[] excludeIds = excludeIdsValue == string.Empty ? null : excludeIdsValue.Split(',');


        // filters
        List<object> filters = null;
        // The fixed filter text parses to a one-element list holding "app_non_users"; a parse
        // failure would be rethrown as a plain Exception.
        if (!string.IsNullOrEmpty(filterValue))
        {
            try
            {
                filters = Json.Deserialize(filterValue) as List<object>;
            }
            catch
            {
                throw new Exception("JSON Parse error");
            }
        }
        
        FB.AppRequest(
            title,
            null,
            filters,
            excludeIds,
            maxRecipientsNum,
            data,
            message,
            InvitableFriendsCallback
            );
    }

    void InvitableFriendsCallback(IAppRequestResult result)
    {
        // Sends the receiver itself as the argument and ignores the result, so the message fires
        // on success, error and cancel alike.
        m_eventReceiver.SendMessage("FBInvitableFriendCallBack", m_eventReceiver);
    }
    
    public void ApplicationFocus()
    {
        // Logs an app activation on focus, initializing the SDK first when needed.
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else {
            FB.Init(() => { FB.ActivateApp(); });
        }
    }

    #endregion
}
