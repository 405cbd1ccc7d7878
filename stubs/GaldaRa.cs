// Stand-ins for the GaldaRa plug-ins: the sign-in services (SocialPlugin: game services and Facebook,
// signing in as the local player with no account behind it) and the game server (Network: not rebuilt;
// the connection starts lost and Reconnect connects it).
using System;
using UnityEngine;

namespace GaldaRa.SocialPlugin
{
	public interface ISocialEventArgs {}

	class SignedIn : ISocialEventArgs {}

	public class GameServicesManager
	{
		public bool isLoggedIn;

		public void CheckAndLogin(Action<ISocialEventArgs> done)
		{
			isLoggedIn = true;
			Debug.Log("GameServices: signed in");
			done(new SignedIn());
		}

		public void ReportScore(string leaderboard, long score) { Debug.Log("GameServices.ReportScore " + leaderboard + " " + score); }
	}

	public class FacebookManager
	{
		public bool isLoggedIn;

		public void Login(Action<ISocialEventArgs> done)
		{
			isLoggedIn = true;
			Debug.Log("Facebook: signed in");
			done(new SignedIn());
		}

		public void Logout() { isLoggedIn = false; }
	}
}

namespace GaldaRa.Network
{
	public enum DisconnectionCause { Exception, DisconnectBecauseOfRoomIsFull, Inactivity }

	public class Connection
	{
		public bool connected;
		public bool connectionLost;
		public DisconnectionCause connectionLostCause;

		public void Reconnect()
		{
			Debug.Log("Connection: reconnected");
			connected = true;
		}
	}

	public class NetworkGame { public Minigames.MiniGameLogic.MiniGameType miniGameSelected; }
}

namespace GaldaRa.Network.Minigames
{
	public class MiniGameLogic { public enum MiniGameType { Race, Checkpoint } }
}
