using UnityEngine;

/// <summary>
/// Tells the player why a multiplayer game could not go on.
/// </summary>
public class MultiplayerNotificationPanel : MonoBehaviour
{
	public enum NotificationType { RoomFull, OpponentLeft }

	public void SetNotification(NotificationType notification)
	{
		GetComponentInChildren<UILabel>().text = Localization.Get("multiplayernotification_" + notification.ToString().ToLower());
	}
}
