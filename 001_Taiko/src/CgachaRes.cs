using UnityEngine;

/// <summary>
/// The art of one gacha's banner, on the banner prefab that the gacha screen loads.
/// </summary>
public class CgachaRes : MonoBehaviour
{
	[SerializeField] private Sprite _banner;

	/// <summary>The banner picture.</summary>
	public Sprite banner { get { return _banner; } }
}
