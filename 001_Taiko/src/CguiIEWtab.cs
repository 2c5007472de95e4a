/*
 * Draws one tab button with a text label. SetSprite switches between the selected and unselected
 * looks: button texture, second layer, and label outline colour. Begin sets the label style once.
 */
using UnityEngine;

public class CguiIEWtab : CguiAe
{
	private enum eChild
	{
		tab = 0,
	};
	
	private enum eLayer
	{
		btn1 = 0,
		btn2,
	};

	private enum eTexture
	{
		btn_on = 0,
		btn_off,
	};

	private enum eFont
	{
		tab = 0,
	};

	public CguiIEWtab() :
		base()
	{}

	public void SetStr(string str)
	{
		CguiChangeSprite gui = _childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		CfontObject font = gui.GetFontObject((int)eFont.tab);
		font.SetText(str);
	}
	
	public void SetSprite(bool select)
	{
		CguiChangeSprite gui = _childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		CfontObject font = gui.GetFontObject((int)eFont.tab);
		Color32 col;
		// Only the selected state replays Open; the unselected state just swaps the texture and
		// hides the second layer.
		if (select)
		{
			col = new Color32(0, 10, 64, 255);
			gui.SetSprite((int)eLayer.btn1 , (int)eTexture.btn_on);
			gui.SetLayerActive((int)eLayer.btn2, true);
			gui.Open();
		}
		else
		{
			col = new Color32(75, 75, 75, 255);
			gui.SetSprite((int)eLayer.btn1 , (int)eTexture.btn_off);
			gui.SetLayerActive((int)eLayer.btn2, false);
		}
		font.SetOutlineColor(col);
	}

	protected override void Begin()
	{
		base.Begin();

		CguiChangeSprite gui = _childInfo[(int)eChild.tab].gui as CguiChangeSprite;
		CfontObject font = gui.GetFontObject((int)eFont.tab);
		font.SetFontSize(15f);
		font.SetColor(Color.white);
		font.SetAnchor(eFontAnchor.mc);
		font.SetOutline(true);
		font.SetOutlineOffset(new Vector2(1f, 1f));
	}
}
