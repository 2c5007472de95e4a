/*
 * Drives one row of a work list: a name line, two explanation lines, a progress percentage, an
 * optional stamp layer, a button and either a category or a character icon. The owning list calls
 * the setters to fill the row and calls SetType before Open. Open then hides whichever icon child
 * does not match that type. It also hides the button when the last SetBtnType was -1, and it
 * always hides the update icon. Begin runs once to give the fonts their outline, shadow and anchor
 * settings, and to scale up the character sprite.
 */
using UnityEngine;

public class CguiWoWaku : CguiCoMnButton {
	//------------------------------------------------------------
	public enum eType
	{
		category = 0,
		chara,
	}
	/// <summary>
	/// Only stores the value. Nothing changes on screen until the next Open reads it.
	/// </summary>
	public void SetType( int type)
	{
		_type = type;
	}
	/// <summary>
	/// Only tints the button, white when active and gray when not. Whether it accepts input is set
	/// separately by SetBtnEnabled.
	/// </summary>
	public void SetBtnActive( bool active)
	{
		if( active){
			_childInfo[(int)eChild.btn].gui.SetMasterColor( Color.white);
		} else {
			_childInfo[(int)eChild.btn].gui.SetMasterColor( Color.gray);
		}
	}
	/// <summary>
	/// Button 0 of this row's menu controller is the row's only input target.
	/// </summary>
	public void SetBtnEnabled( bool enabled)
	{
		_menuCtrl.SetBtnEnable( 0, enabled);
	}
	/// <summary>
	/// The icon child is a parent whose child 1 is the character sprite and whose child 0 is the
	/// category sprite.
	/// </summary>
	public void SetIconTr( Sprite sp)
	{
		CguiParent icon = _childInfo[(int)eChild.icon].gui as CguiParent;
		CguiChangeSprite chara = icon.GetChild( 1) as CguiChangeSprite;
		chara.SetSprite( 0, sp);
	}
	/// <summary>
	/// Instead of swapping the sprite, this hands layer 0, the sprite and the id cast to int to
	/// CmenuUtility.SettingTexOffsetChara.
	/// </summary>
	public void SetIconTr( Sprite sp, long id)
	{
		CguiParent	icon = _childInfo[(int)eChild.icon].gui as CguiParent;
		CguiChangeSprite	chara = icon.GetChild( 1) as CguiChangeSprite;
		CmenuUtility.SettingTexOffsetChara(chara.GetLayer( 0), sp, (int)id);
	}
	public void SetIconWo( Sprite sp)
	{
		CguiParent	icon = _childInfo[(int)eChild.icon].gui as CguiParent;
		CguiChangeSprite	category = icon.GetChild( 0) as CguiChangeSprite;
		category.SetSprite( 0, sp);
	}
	/// <summary>
	/// Picks the category sprite by its index, not by passing a Sprite.
	/// </summary>
	public void SetIcon( int type)
	{
		CguiParent	icon = _childInfo[(int)eChild.icon].gui as CguiParent;
		CguiChangeSprite	category = icon.GetChild( 0) as CguiChangeSprite;
		category.SetSprite( 0, type);
	}
	/// <summary>
	/// A stamp of -1 hides the stamp layer. Any other value is used as an index into _changeSprite,
	/// so it must be a valid index there.
	/// </summary>
	public void SetStamp( int stamp)
	{
		if( stamp == -1){
			_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.stamp), false);
		} else {
			_ae.SetLayerActive( ConvLayerIdx( (int)eLayer.stamp), true);
			_ae.SetLayerSprite( ConvLayerIdx( (int)eLayer.stamp), _changeSprite[stamp]);
		}
	}
	/// <summary>
	/// The text is split on '\n'. The loop bound (int)eFont.explain1+1 equals 2, so only explain1
	/// and explain2 are filled and any missing line is blanked. For example, "a\nb\nc" shows "a"
	/// and "b", and "a" alone shows "a" and an empty line. A null text clears both lines without
	/// resetting their size or anchor.
	/// </summary>
	public void SetExplain( string text)
	{
		if( text != null){
			string[] line = text.Split( '\n');

			for( int ii=0 ; ii<(int)eFont.explain1+1 ; ii++){
				CfontObject font = _fontCtrl.GetFontObject((int)eFont.explain1 + ii);

				if( font != null){
					font.SetFontSize( 14.0f);
					font.SetAnchor( eFontAnchor.ml);

					if( line.Length > ii){
						font.SetText( line[ii]);
					} else {
						font.SetText( string.Empty);
					}
				}
			}
		} else {
			CfontObject font = _fontCtrl.GetFontObject( (int)eFont.explain1);

			font.SetText( string.Empty);
			font = _fontCtrl.GetFontObject( (int)eFont.explain2);
			font.SetText( string.Empty);
		}
	}
	/// <summary>
	/// Any negative value blanks both the number and the '%' sign. A value of 75 shows "75" and
	/// "%".
	/// </summary>
	public void SetProgress( int progress)
	{
		CfontObject fontNum = _fontCtrl.GetFontObject( (int)eFont.progress);
		CfontObject fontPer = _fontCtrl.GetFontObject( (int)eFont.per);

		if(progress >= 0){
			fontNum.SetText( progress.ToString());
			fontPer.SetText( "%");
		} else {
			fontNum.SetText( string.Empty);
			fontPer.SetText( string.Empty);
		}
	}
	enum eSprite
	{
		receive,
		good,
	}

	/// <summary>
	/// A value of -1 hides the button. Any other value shows it, restarts its animation at time 0
	/// and selects that sprite index. The value is kept so that Open can hide the button again.
	/// </summary>
	public void SetBtnType( int btnType)
	{
		CguiChangeSprite btn = _childInfo[(int)eChild.btn].gui as CguiChangeSprite;

		if( btnType == -1){
			btn.Hide( true);
		} else {
			btn.Hide( false);

			btn.Play( 0, 0.0f);
			btn.SetSprite(0, btnType);
		}
		_btnType = btnType;
	}
	public void SetName( string text)
	{
		CfontObject font = _fontCtrl.GetFontObject( (int)eFont.name);
		font.SetFontSize( 18.0f);
		font.SetAnchor( eFontAnchor.ml);
		font.SetText( text);
	}

	/// <summary>
	/// The hides come after base.Open. A _type outside the two enum values hides neither icon.
	/// </summary>
	public override void Open(float time = 0.0f)
	{
		base.Open(time);

		CguiParent icon = _childInfo[(int)eChild.icon].gui as CguiParent;
		switch(_type){
		case (int)eType.category:
			icon.GetChild(1).Hide(true);
			break;
		case (int)eType.chara:
			icon.GetChild(0).Hide(true);
			break;
		}
		if(_btnType == -1){
			CguiChangeSprite btn = _childInfo[(int)eChild.btn].gui as CguiChangeSprite;
			btn.Hide(true);
		}
		_childInfo[(int)eChild.updateicn].gui.Hide(true);
	}

	//------------------------------------------------------------
	enum eChild
	{
		/// <summary>
		/// The member order gives each child's index in _childInfo.
		/// </summary>
		updateicn,
		icon,
		btn,
	}
	enum eFont
	{
		name,
		/// <summary>
		/// explain1 and explain2 must stay next to each other, because SetExplain reaches explain2
		/// as explain1 + 1.
		/// </summary>
		explain1,
		explain2,
		progress,
		per,
	}
	enum eLayer
	{
		stamp,
	}
	
	//------------------------------------------------------------
	int _type;
	/// <summary>
	/// Holds the last value given to SetBtnType. It starts at 0, so the button is not hidden on
	/// Open until SetBtnType(-1) has been called.
	/// </summary>
	int _btnType;
	readonly Color cOutLineColor = new Color( 0.0f/255.0f, 112.0f/255.0f, 190.0f/255.0f);//0070BE
	readonly Color cShadowColor = new Color( 0.0f/255.0f, 77.0f/255.0f, 114.0f/255.0f);//004D72
	
	//------------------------------------------------------------
	
	protected override void Begin()
	{
		base.Begin();

		CfontObject font;

		// The number is right-anchored, and the '%' text that follows gets the same outline and
		// shadow but keeps its default anchor.
		font = _fontCtrl.GetFontObject( (int)eFont.progress);
		font.SetOutline( true);
		font.SetOutlineColor( cOutLineColor);
		font.SetShadow( true);
		font.SetShadowColor( cShadowColor);
		font.SetAnchor( eFontAnchor.mr);
		font.SetFontSize( 18.0f);

		font = _fontCtrl.GetFontObject( (int)eFont.per);
		font.SetOutline( true);
		font.SetOutlineColor( cOutLineColor);
		font.SetShadow( true);
		font.SetShadowColor( cShadowColor);
		font.SetFontSize( 18.0f);


		// The name and both explanation lines get only a dark outline offset by (1,1), with no
		// shadow.
		font = _fontCtrl.GetFontObject( (int)eFont.name);
		font.SetOutline( true);
		font.SetOutlineOffset(new Vector2( 1.0f, 1.0f));
		font.SetOutlineColor( new Color( 0.0f/255.0f, 10.0f/255.0f, 63.0f/255.0f));

		font = _fontCtrl.GetFontObject( (int)eFont.explain1);
		font.SetOutline( true);
		font.SetOutlineOffset(new Vector2( 1.0f, 1.0f));
		font.SetOutlineColor( new Color( 0.0f/255.0f, 10.0f/255.0f, 63.0f/255.0f));
		
		font = _fontCtrl.GetFontObject( (int)eFont.explain2);
		font.SetOutline( true);
		font.SetOutlineOffset(new Vector2( 1.0f, 1.0f));
		font.SetOutlineColor( new Color( 0.0f/255.0f, 10.0f/255.0f, 63.0f/255.0f));

		CguiParent	icon = _childInfo[(int)eChild.icon].gui as CguiParent;
		CguiChangeSprite	chara = icon.GetChild(1) as CguiChangeSprite;
		// Vector3.one/0.7f enlarges the character sprite about 1.43 times in X and Y.
		chara.SetScaleXY(Vector3.one/0.7f);
	}
}
