/*
 * Checks how the menu's multiplayer entry points react to the network connection: the
 * lost-connection notice, its Reconnect and Back answers, the connecting and multiplayer panels
 * and the Facebook login label. Notification answers are sent to the notification manager by
 * method name, in the same way Click reaches the menu. The connection's fields are set directly to
 * simulate a lost link before the menu is shown.
 */
using GaldaRa.Network;
using GaldaRa.Network.Minigames;
using UnityEngine;
using Xunit;

public class MultiplayerTests : MenuTest
{
	/// <summary>
	/// GameObject.Find returns null when no notice is shown, so reading this then throws.
	/// </summary>
	static string Notice { get { return GameObject.Find("pnNotification").GetComponent<UILabel>().text; } }

	[Fact]
	public void DisconnectedMultiplayerShowsTheNoticeAndReconnectLetsThePanelOpen()
	{
		Click("ShowMultiplayerPanel");
		// Opening multiplayer while disconnected shows the notice, clears connectionLost and opens
		// the achievements panel instead.
		Assert.Equal("The connection was lost [Reconnect | Back]", Notice);
		Assert.False(manager.connection.connectionLost);
		Assert.False(Shown(menu.pnMultiplayer));
		Assert.True(Shown(menu.pnAchievements));

		// Reconnect connects and removes the notice.
		new EventDelegate(manager.notificationManager, "Yes").Execute();
		Assert.True(manager.connection.connected);
		Assert.Null(GameObject.Find("pnNotification"));

		Click("GoToConnectingPanel", "Race");
		Assert.Equal(MiniGameLogic.MiniGameType.Race, manager.networkGame.miniGameSelected);
		Assert.True(Shown(menu.pnConnecting));
		// The connecting panel gives way to the multiplayer panel after about a second.
		Time.Advance(1.1f);
		Assert.False(Shown(menu.pnConnecting));
		Assert.True(Shown(menu.pnMultiplayer));
		Assert.Equal(GUIMenuButton.MenuButtonFunction.ShowMenuPanel, menu.backButton.function);
		UILabel facebook = menu.pnMultiplayer.GetComponentInChildren<UILabel>();
		Assert.Equal("Log in with Facebook", facebook.text);
		Click("LoginFacebook");
		Assert.Equal("Log out", facebook.text);
		Click("RefreshFriendList");
		Assert.True(Logged("RefreshFriendsList - logged in: True"));
		Click("LogoutFacebook");
		Assert.Equal("Log in with Facebook", facebook.text);
	}

	[Fact]
	public void ConnectionLostNoticeFollowsItsCauseAndBackReturnsToTheMenu()
	{
		manager.connection.connectionLost = true;
		manager.connection.connectionLostCause = DisconnectionCause.DisconnectBecauseOfRoomIsFull;
		Click("ShowMenu");
		// The notice follows the cause: a full room offers only OK, and inactivity offers
		// Reconnect or Back. Back returns to the menu still disconnected.
		Assert.Equal("The room is full [OK]", Notice);

		manager.connection.connectionLost = true;
		manager.connection.connectionLostCause = DisconnectionCause.Inactivity;
		Click("ShowMenu");
		Assert.Equal("You were disconnected for inactivity [Reconnect | Back]", Notice);
		new EventDelegate(manager.notificationManager, "No").Execute();
		Assert.True(Shown(menu.menuPanel));
		Assert.False(manager.connection.connected);
	}

	[Fact]
	public void OtherMultiplayerPanels()
	{
		Click("GoToConnectingPanel");
		Assert.True(Shown(menu.pnConnecting));
		Click("ShowConnectingToMultiplayerModePanel");
		Assert.True(Shown(menu.pnConnectingToMultiplayerMode));
		Click("ShowMultiplayerNotification", "RoomFull");
		// The RoomFull argument selects the room-full text in the multiplayer notification panel.
		Assert.Equal("The room is full", menu.pnMultiplayerNotification.GetComponentInChildren<UILabel>().text);
		Click("ShowUpdateAvailablePanel");
		Assert.True(menu.updateShowed);
		Assert.True(Shown(menu.pnUpdateAvailable));
		Click("UpdateGame");
		Assert.True(Logged("OpenURL market://details?id=com.example.cargame"));
	}
}
