/// <summary>
/// The upper frame, holding three tab buttons (money, item and other). Begin gives each tab its
/// label and sets the title layer sprite. SetSelectIdx marks one tab as selected and the rest as
/// idle, and it returns early when the index is unchanged. Init sets the stored index to -1, so the
/// first call always applies. SetUpdateIcon forwards a badge flag to one tab and ignores indices
/// outside 0 to 2.
/// </summary>
public class CguiTsFrmUpper : CguiMenuBase
{
	public void SetSelectIdx(int idx)
	{
		if (this._selectIdx == idx)
		{
			return;
		}
		this._selectIdx = idx;
		// An index outside 0 to 2 is still stored, and it leaves every tab idle.
		for (int i = 0; i < (int)eChild.tabNum; i++)
		{
			CguiTsBtnTab tab = this._childInfo[i].gui as CguiTsBtnTab;
			if (tab != null)
			{
				bool select = false;
				if (i == this._selectIdx)
				{
					select = true;
				}
				tab.SetSelect(select);
			}
		}
	}

	public void SetUpdateIcon(int idx, bool enable)
	{
		if (idx < 0 || idx >= (int)eChild.tabNum)
		{
			return;
		}
		CguiTsBtnTab tab = this._childInfo[idx].gui as CguiTsBtnTab;
		tab.SetUpdateIcon(enable);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
	}

	protected override void Init()
	{
		base.Init();
		this._selectIdx = -1;
	}

	protected override void Begin()
	{
		base.Begin();
		CguiTsBtnTab tab = this._childInfo[(int)eChild.money].gui as CguiTsBtnTab;
		tab.SetTabType(CguiTsBtnTab.eTabType.money);
		tab = (this._childInfo[(int)eChild.item].gui as CguiTsBtnTab);
		tab.SetTabType(CguiTsBtnTab.eTabType.item);
		tab = (this._childInfo[(int)eChild.other].gui as CguiTsBtnTab);
		tab.SetTabType(CguiTsBtnTab.eTabType.other);
		this._ae.SetLayerSprite(this.ConvLayerIdx((int)eLayer.title), this._changeSprite[(int)eTexture.title]);
	}

	private int _selectIdx;

	public new enum eBtnIdx
	{
		money,
		item,
		other,
		num
	}

	/// <summary>
	/// The tabs are children 0 to 2, and tabNum and num are both 3.
	/// </summary>
	private enum eChild
	{
		beginTab,
		money = 0,
		item,
		other,
		endTab,
		tabNum = 3,
		num = 3
	}

	private enum eLayer
	{
		title
	}

	private enum eTexture
	{
		title
	}
}
