using UnityEngine;

namespace mt.ae
{
	/// <summary>
	/// One layer of an AE animation: a sprite on its own object, with its colour. Its composition is
	/// the colour it is drawn with once its controller's colours are applied.
	/// </summary>
	public class CmtAELayer : MonoBehaviour
	{
		/// <summary>
		/// The colour that a layer is drawn with.
		/// </summary>
		public struct sComposition
		{
			public Color		color;
		}

		[SerializeField]
		private Sprite				_sprite = null;
		[SerializeField]
		private Color				_color = Color.white;

		/// <summary>
		/// The controller that the layer belongs to.
		/// </summary>
		private CmtAEController		_controller = null;

		/// <summary>
		/// Ties the layer to its controller.
		/// </summary>
		public void Init( CmtAEController controller )
		{
			_controller = controller;
		}

		/// <summary>
		/// Sets the sprite.
		/// </summary>
		public void SetSprite( Sprite sprite )
		{
			_sprite = sprite;
		}

		/// <summary>
		/// The size of the sprite, in pixels.
		/// </summary>
		public Vector2 GetSpriteSize()
		{
			if( _sprite == null ){
				return Vector2.zero;
			}
			return new Vector2( _sprite.rect.width, _sprite.rect.height );
		}

		/// <summary>
		/// The colour the layer is drawn with: its own colour times its controller's.
		/// </summary>
		public sComposition GetComposition()
		{
			sComposition composition;
			composition.color = _color;
			if( _controller != null ){
				composition.color = _color * _controller.GetCompositionColor();
			}
			return composition;
		}
	}
}
