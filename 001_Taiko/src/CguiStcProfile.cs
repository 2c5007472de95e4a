/// <summary>
/// The character's profile page in the chara status, one font a line.
/// </summary>
public class CguiStcProfile : CguiAe
{
	public enum eFont
	{
		height,
		weight,
		bust,
		waist,
		hip,
		blood,
		constellation,
		birthday,
		age,
		sex,
		birthplace,
		hobby,
		favFood,
	}

	public void SetText( eFont font, string text )
	{
		CfontObject fontObject = _fontCtrl.GetFontObject( (int)font );
		if( fontObject != null ){
			fontObject.SetText( text );
		}
	}
}
