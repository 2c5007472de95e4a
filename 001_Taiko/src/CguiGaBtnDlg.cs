/// <summary>
/// A dialog button: its plate (layer 0) and its word (layer 1) are picked from the change sprites.
/// </summary>
public class CguiGaBtnDlg : CguiAe
{
	/// <summary>
	/// The plates and the words, in the order of the change sprites.
	/// </summary>
	public enum eTexture
	{
		yellow,
		blue,
		pink,
		red,
		yes,
		no,
		close,
		official,
		title,
		sell,
	}

	/// <summary>
	/// What a dialog button answers.
	/// </summary>
	public enum eBtnType
	{
		yes,
		no,
		close,
	}

	private enum eLayer
	{
		button,
		moji,
	}

	/// <summary>
	/// Sets the plate.
	/// </summary>
	public void SetTextureButton( eTexture texture )
	{
		SetTexture( eLayer.button, texture );
	}

	/// <summary>
	/// Sets the word.
	/// </summary>
	public void SetTextureMoji( eTexture texture )
	{
		SetTexture( eLayer.moji, texture );
	}

	private void SetTexture( eLayer layer, eTexture texture )
	{
		if( (int)texture < _changeSprite.Length ){
			_ae.SetLayerSprite( ConvLayerIdx( (int)layer ), _changeSprite[ (int)texture ] );
		}
	}
}
