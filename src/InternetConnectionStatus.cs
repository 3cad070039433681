using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checks every interval whether the device reaches the internet and whether the game's server
/// answers, and tells the listeners when one of them changed.
/// </summary>
public static class InternetConnectionStatus
{
	/// <summary>
	/// Told about each change, with the old and the new value.
	/// </summary>
	public interface Listener
	{
		void InternetReachabilityChanged(NetworkReachability oldInternetReachability, NetworkReachability newInternetReachability);
		void InternetConnectionChanged(bool oldInternetConnection, bool newInternetConnection);
		void BrarozoServerOnlineChanged(bool oldBrarozoServerOnline, bool newBrarozoServerOnline);
	}

	/// <summary>
	/// Runs the checking coroutine.
	/// </summary>
	class Checker : MonoBehaviour { }

	const string SERVER_URL = "https://cdn.example/";

	static readonly List<Listener> listeners = new List<Listener>();
	static Checker checker;
	static NetworkReachability reachability = NetworkReachability.NotReachable;
	static bool serverOnline;

	public static void RegisterListener(Listener listener)
	{
		listeners.Add(listener);
	}

	public static void UnregisterListener(Listener listener)
	{
		listeners.Remove(listener);
	}

	/// <summary>
	/// Starts checking now and then every interval seconds, until StopCheckingConnection.
	/// </summary>
	public static void StartCheckingConnection(float interval)
	{
		StopCheckingConnection();
		checker = new GameObject("InternetConnectionStatus").AddComponent<Checker>();
		checker.StartCoroutine(Check(interval));
	}

	public static void StopCheckingConnection()
	{
		if (checker != null) {
			checker.StopAllCoroutines();
			Object.Destroy(checker.gameObject);
		}
		checker = null;
	}

	static IEnumerator Check(float interval)
	{
		while (true) {
			bool internetConnection = reachability != NetworkReachability.NotReachable;
			NetworkReachability newReachability = Application.internetReachability;
			bool newInternetConnection = newReachability != NetworkReachability.NotReachable;
			bool newServerOnline = false;
			if (newInternetConnection) {
				WWW www = new WWW(SERVER_URL);
				yield return www;
				newServerOnline = string.IsNullOrEmpty(www.error);
			}

			foreach (Listener listener in listeners) {
				if (newReachability != reachability)
					listener.InternetReachabilityChanged(reachability, newReachability);
				if (newInternetConnection != internetConnection)
					listener.InternetConnectionChanged(internetConnection, newInternetConnection);
				if (newServerOnline != serverOnline)
					listener.BrarozoServerOnlineChanged(serverOnline, newServerOnline);
			}
			reachability = newReachability;
			serverOnline = newServerOnline;

			yield return new WaitForSeconds(interval);
		}
	}
}
