/*
 * Wraps Unity's Social API in a lazily created single instance. It signs in the local user, shows
 * one leaderboard and reports to it, loads the friend list, and loads leaderboard scores, pairing
 * each with the local user or a friend. Pairing uses the user ID saved at sign-in and the friends
 * already loaded, so it needs AuthenticateUser and GetMyFriendList to finish before
 * GetFriendDataList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.GameCenter;


public class MyGameCenterManager
{
	const string m_leaderBoardID = "norbeza_madhop_leaderboard_1";
	static MyGameCenterManager m_instance = null;

	string m_strUserName = "";
	string m_strUserID = "";
	Action<bool> AuthCallBack = null;
	Action<bool> LoadFriendCallBack = null;

	private List<MyGCFriendData> m_gcFriendList = new List<MyGCFriendData>();

	public static MyGameCenterManager Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new MyGameCenterManager();
			}

			return m_instance;
		}
	}

	/// <summary>
	/// The user name and ID are stored only when sign-in completes through this call's callback;
	/// the already-signed-in path returns without storing them.
	/// </summary>
	public void AuthenticateUser(Action<bool> callback)
	{
		AuthCallBack = callback;

		if(Social.localUser.authenticated)
		{
			// An already signed-in user is reported as signed in.
			AuthCallBack(true);
			return;
		}

		Social.localUser.Authenticate((bool success)=>
		{
			if(success)
			{
				m_strUserName = Social.localUser.userName;
				m_strUserID = Social.localUser.id;
			}
			else 
			{
				Debug.Log("Authenticated failed");
			} 

			AuthCallBack(success);
		});
	}

	public string UserID{get{return m_strUserID;}}

	public void ShowLeaderBoard()
	{
		GameCenterPlatform.ShowLeaderboardUI(m_leaderBoardID, TimeScope.AllTime);
	}

	public void ReportScore()
	{
		// Reports the high score read from PlayerPrefs; the result is ignored.
		Social.ReportScore(Globals.HighScore, m_leaderBoardID, (bool success) => {
		});
	}

	public bool IsUserAuthenticated{get{return Social.localUser.authenticated;}}
	public UnityEngine.SocialPlatforms.IUserProfile[] MyFriendList{get{return Social.localUser.friends;}}
	
	public void GetMyFriendList(Action<bool> callback)
	{
		LoadFriendCallBack = callback;
		Social.localUser.LoadFriends(( success)=>{ LoadFriendCallBack(success);	});
	}

	public void GetFriendDataList(Action<UnityEngine.SocialPlatforms.IScore[]> ScoreListCallBack)
	{
		// A fresh list is made on each call, and each load fills its own; readers of
		// FriendListWithScore see it empty until the scores arrive.
		List<MyGCFriendData> friendList = m_gcFriendList = new List<MyGCFriendData>();
		Social.LoadScores(m_leaderBoardID, (scores)=> {

			foreach(var score in scores)
			{	
				// A score by the local user is paired with the local user's own profile, friends or
				// not, so GCFriendsOnLevel can pass it over.
				if(score.userID == m_strUserID)
					friendList.Add(new MyGCFriendData(Social.localUser, score));
				// Profiles come from Social.localUser.friends, so only friends loaded earlier can
				// be matched; the first matching friend is added and the search stops.
				for(int i=0;i<MyFriendList.Length;i++)
				{
					if(score.userID == MyFriendList[i].id)
					{
						friendList.Add(new MyGCFriendData(MyFriendList[i], score));
						break;
					}
				}
			}

			// The callback receives every loaded score, matched or not, after the list is filled.
			ScoreListCallBack(scores);
		});
	}

	public List<MyGCFriendData> FriendListWithScore{get{return m_gcFriendList;}}
}

/// <summary>
/// Pairs a user profile with that user's leaderboard score.
/// </summary>
public struct MyGCFriendData
{
	private UnityEngine.SocialPlatforms.IUserProfile m_friendProfile;
	private UnityEngine.SocialPlatforms.IScore m_friendScore;

	public MyGCFriendData(UnityEngine.SocialPlatforms.IUserProfile friendProfile, UnityEngine.SocialPlatforms.IScore friendScore)
	{
		m_friendProfile = friendProfile;
		m_friendScore = friendScore;
	}

	public UnityEngine.SocialPlatforms.IUserProfile FriendProfile{get{return m_friendProfile;}}
	public UnityEngine.SocialPlatforms.IScore FriendScore{get{return m_friendScore;}}
}
