/*
 * Shows a Facebook login or logout label from the FacebookManager's login state, refreshing it
 * after a login callback or a logout; the friends list refresh only logs that state.
 */
using UnityEngine;
using GaldaRa.SocialPlugin;

/// <summary>
/// The multiplayer screen: Facebook login state and friends.
/// </summary>
public class MultiplayerPanel : MonoBehaviour
{
	private FacebookManager facebook = new FacebookManager();

	public void RefreshGUI()
	{
		GetComponentInChildren<UILabel>().text = Localization.Get(facebook.isLoggedIn ? "facebook_logout" : "facebook_login");
	}

	public void RefreshFriendsList()
	{
		Debug.Log("MultiplayerPanel - RefreshFriendsList - logged in: " + facebook.isLoggedIn);
	}

	public void LoginFacebook()
	{
		facebook.Login((ISocialEventArgs args) => RefreshGUI());
	}

	public void Logout()
	{
		facebook.Logout();
		RefreshGUI();
	}
}
