/*
 * Lazily created singleton wrapping Google Play sign-in. Its private constructor subscribes to the
 * plugin's connection, token and device-account events, so no handler runs until Instance has been
 * read once. ConnectToGooglePlay stores one callback that runs when a connection succeeds, and the
 * account-list event opens a dialog that can reconnect with the first device account.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyGooglePlayManager {

	private static MyGooglePlayManager m_instance = null;

	private GooglePlayerTemplate m_userInfo = null;

	private Action m_connectCallback = null;

	private MyGooglePlayManager() {
		GooglePlayConnection.ActionConnectionResultReceived 	+= ActionConnectionResultReceived;
		GooglePlayManager.ActionOAuthTokenLoaded 				+= ActionOAuthTokenLoaded;
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded	+= ActionAvailableDeviceAccountsLoaded;
	}

	/// <summary>
	/// Reading this property for the first time is what subscribes the event handlers; the instance
	/// then lives for the rest of the app.
	/// </summary>
	public static MyGooglePlayManager Instance {
		get {
			if (m_instance == null) {
				m_instance = new MyGooglePlayManager();
			}
			return m_instance;
		}
	}

	public bool IsConnectedToGooglePlay {
		get {
			return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
		}
	}
	
	public void ConnectToGooglePlay(Action callback) {
		// Only the latest callback is kept, so a second call before the result arrives replaces
		// the first.
		m_connectCallback = callback;
		GooglePlayConnection.instance.connect();
	}

	public void DisconnectToGooglePlay() {
		GooglePlayConnection.instance.disconnect();
	}

	public void ClearDefaultAccount() {
		GooglePlusAPI.instance.ClearDefaultAccount();
	}

	private void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		// On success the callback runs before m_userInfo is filled, so the callback cannot see the
		// new player through this field; on failure only the code is logged and the callback is
		// not called.
		if(result.IsSuccess) {
			if(m_connectCallback != null) {
				m_connectCallback();
			}
			m_userInfo = GooglePlayManager.instance.player;
		} else {
			Debug.Log("Cnnection failed with code: " + result.code.ToString());
		}
	}

	private void ActionOAuthTokenLoaded(string token)  {
		AN_PoupsProxy.showMessage("Token Loaded",  GooglePlayManager.instance.loadedAuthToken);
	}
	
	private void ActionAvailableDeviceAccountsLoaded(List<string> accounts) {
		
		string accountsString = "Device contains following google accounts:\n";
		
		// The text is built from the manager's stored list rather than from the accounts argument.
		foreach(string acc in GooglePlayManager.instance.deviceGoogleAccountList)  {
			accountsString += acc + "\n";
		}
		
		AndroidDialog dialog = AndroidDialog.Create("Accounts Loaded", accountsString, "Sign With Fitst one", "Do Nothing");
		dialog.OnComplete += SignDialogComplete;
	}
	
	private void SignDialogComplete(AndroidDialogResult res)  {
		// YES is the first dialog button; it signs in with the first account in the device list.
		if (res == AndroidDialogResult.YES && GooglePlayManager.instance.deviceGoogleAccountList.Count > 0)  {
			GooglePlayConnection.instance.connect(GooglePlayManager.instance.deviceGoogleAccountList[0]);
		}
	}
}
