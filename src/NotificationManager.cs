/*
 * Keeps at most one notice under the current UI root: each request replaces the earlier notice and
 * both stored delegates, and an answer destroys the notice before running its delegate, if any.
 */
using UnityEngine;

/// <summary>
/// Shows a notice on the current screen and runs the delegate of the answer the player picks.
/// </summary>
public class NotificationManager : MonoBehaviour
{
	private GameObject pnNotification;
	private EventDelegate onYes;
	private EventDelegate onNo;

	public void RequestNotificationOK(string description, string ok)
	{
		// Both delegates are null, so Yes or No only closes the notice.
		RequestNotificationYesNo(description, ok, null, null, null);
	}

	public void RequestNotificationYesNo(string description, string yes, string no, EventDelegate onYes, EventDelegate onNo)
	{
		this.onYes = onYes;
		this.onNo = onNo;
		NGUITools.Destroy(pnNotification);
		pnNotification = new GameObject("pnNotification");
		pnNotification.transform.parent = Manager.Instance.currentUIRoot.transform;
		pnNotification.AddComponent<UILabel>().text = description + " [" + yes + (no != null ? " | " + no : "") + "]";
	}

	public void Yes()
	{
		Answer(onYes);
	}

	public void No()
	{
		Answer(onNo);
	}

	private void Answer(EventDelegate action)
	{
		NGUITools.Destroy(pnNotification);
		if(action != null) {
			action.Execute();
		}
	}
}
