using UnityEngine;

/// <summary>
/// One reachable instance per type: Awake sets instance, so the last one to wake wins.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T instance;

	public virtual void Awake()
	{
		instance = this as T;
	}
}
