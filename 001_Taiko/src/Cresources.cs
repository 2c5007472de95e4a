using UnityEngine;

/// <summary>
/// A set of prefabs that a pool can create objects from.
/// </summary>
public class Cresources : MonoBehaviour
{
	[SerializeField]
	private GameObject[]		_resources = null;

	/// <summary>
	/// The prefabs.
	/// </summary>
	public GameObject[] GetResources()
	{
		return _resources;
	}
}
