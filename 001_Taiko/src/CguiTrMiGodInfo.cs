/// <summary>
/// The god's level and limit-break counts in the training screens, each on its own font.
/// </summary>
public class CguiTrMiGodInfo : CguiAe
{
	public enum eFont
	{
		lv_max,
		lv_now,
		over_max,
		over_now,
		evo_lv,
	}

	public void SetText( eFont font, string text )
	{
		if( _fontCtrl == null ){
			return;
		}
		CfontObject fontObject = _fontCtrl.GetFontObject( (int)font );
		if( fontObject != null ){
			fontObject.SetText( text );
		}
	}

	/// <summary>
	/// The level from which the god can evolve.
	/// </summary>
	public void SetEvoLv( int lv )
	{
		SetText( eFont.evo_lv, lv.ToString() );
	}
}
