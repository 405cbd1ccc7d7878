using UnityEngine;

/// <summary>
/// Instance is the live T of the scene, or a new GameObject holding one when there is none.
/// </summary>
public class MySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(!instance) {
				instance = FindObjectOfType<T>();
				if(!instance) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
