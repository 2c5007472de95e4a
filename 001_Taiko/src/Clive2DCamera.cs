/*
 * Switches this camera between drawing Clive2DModel output directly and routing it through
 * render-texture objects. The _textureRender flag is applied at Start and on each SetTextureRender
 * call, toggling both object arrays and informing Clive2DModel together. After each render,
 * texture mode activates only as many slots as there are z-sorted models.
 */
using UnityEngine;

/// <summary>
/// Clive2DCamera
/// </summary>
public class Clive2DCamera : MonoBehaviour
{
	/// <summary>
	/// when TextureRender is true, it renders to render texture. 
	/// </summary>
	[SerializeField] protected bool _textureRender;
	
	/// <summary>
	/// Clive2DRenderCamera
	/// </summary>
	[SerializeField] protected Clive2DRenderCamera[] _renderCamera;

	/// <summary>
	/// glRenderTexとC_Live2D用のRenderTextureは同じものを使う
	/// </summary>
	[SerializeField] protected GameObject[] _renderTexture;

	void Start()
	{
		this.SetRenderTextureEnable( _textureRender );
		Clive2DModel.SetTextureRenderEnable( _textureRender );
	}

	/// <summary>
	/// SetTextureRender
	/// </summary>
	public void SetTextureRender( bool render )
	{
		_textureRender = render;

		SetRenderTextureEnable( _textureRender );

		Clive2DModel.SetTextureRenderEnable( _textureRender );
	}

	/// <summary>
	/// IsTextureRender
	/// </summary>
	public bool IsTextureRender()
	{
		return _textureRender;
	}

	/// <summary>
	/// SetRenderTextureEnable
	/// </summary>
	void SetRenderTextureEnable( bool enable )
	{
		// Either array may be left unassigned; a null array is simply skipped.
		if ( _renderCamera != null ){
			for ( int i=0; i<_renderCamera.Length; i++ ) {
				_renderCamera[i].gameObject.SetActive( enable );
			}
		}

		if ( _renderTexture != null ){
			for ( int i=0; i<_renderTexture.Length; i++ ) {
				_renderTexture[i].SetActive( enable );
			}
		}
	}

	/// <summary>
	/// OnPostRender
	/// </summary>
	void OnPostRender()
	{
		if ( _textureRender ) {
			if ( _renderCamera != null ){
				for ( int i=0; i<_renderCamera.Length; i++ ) {
					// A slot stays active only while its index is below the model count; with 2
					// models and 3 cameras, indices 0 and 1 turn on and 2 turns off.
					if ( i < Clive2DModel.GetModelNumOnZSort() ){
						_renderCamera[i].gameObject.SetActive( true );
					} else {
						_renderCamera[i].gameObject.SetActive( false );
					}
				}
			}

			if ( _renderTexture != null ){
				for ( int i=0; i<_renderTexture.Length; i++ ) {
					if ( i < Clive2DModel.GetModelNumOnZSort() ){
						_renderTexture[i].SetActive( true );
					} else {
						_renderTexture[i].SetActive( false );
					}
				}
			}

		} else {
			// In direct mode the models are drawn in z-sorted order right after this camera
			// renders.
			Clive2DModel.ModelDrawOnZSort();
		}
	}
}
