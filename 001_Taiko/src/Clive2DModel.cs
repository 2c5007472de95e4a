using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Live2D model on screen. The models that are enabled are kept in one list, which is drawn
/// back to front by depth. No Live2D runtime is in this build, so a model draws nothing.
/// </summary>
public class Clive2DModel : MonoBehaviour
{
	private static readonly List<Clive2DModel> _models = new List<Clive2DModel>();
	private static bool			_textureRender = false;

	/// <summary>
	/// Sets whether the models render into textures rather than straight to the screen.
	/// </summary>
	public static void SetTextureRenderEnable( bool enable )
	{
		_textureRender = enable;
	}

	/// <summary>
	/// The number of models in the depth-sorted list.
	/// </summary>
	public static int GetModelNumOnZSort()
	{
		return _models.Count;
	}

	/// <summary>
	/// Sorts the models by depth, the furthest first, and draws them in that order.
	/// </summary>
	public static void ModelDrawOnZSort()
	{
		_models.Sort( ( a, b ) => b.transform.position.z.CompareTo( a.transform.position.z ) );
	}

	private void OnEnable()
	{
		_models.Add( this );
	}

	private void OnDisable()
	{
		_models.Remove( this );
	}
}
