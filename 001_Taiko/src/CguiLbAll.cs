/*
 * Shows a grid of up to 30 bonus cells, each a CguiLbItem, together with a completion overlay, a
 * next overlay and a background. InitSetBonus stores the cell count and runs Open. Open lays out
 * the first _bonusNum cells five per row and hides the rest. SetBonus fills a cell with an item or
 * a character.
 */
using System.Collections.Generic;
using UnityEngine;

public class CguiLbAll : CguiAe
{
	private enum eOrigin
	{
		comp,
		bg,
		item,
		next
	}

	private enum eChild
	{
		comp,
		bg,
		next,
		item
	}

	private int _bonusNum;
	private const int cItemMax = 30;
	private const int cRow = 5;
	private const int cColumn = 5;
	private const float cOfsX = 118f;
	/// <summary>
	/// Row spacing, chosen again by Open on each call depending on the bonus count.
	/// </summary>
	private float cOfsY = 118f;

	/// <summary>
	/// Stores the count before Open runs, because Open uses it to lay out and hide the cells.
	/// </summary>
	public void InitSetBonus(int num)
	{
		this._bonusNum = num;
		this.Open(0f);
	}

	public void SetBonus(int idx, CguiLbItem.eType type, CguiLbItem.eStamp stamp, Sprite sp, int val, int day, int id, eItemCategory category)
	{
        // Indices of 30 or more are ignored, in both overloads.
        if (idx >= CguiLbAll.cItemMax)
        {
            return;
        }
		CguiLbItem item = (this._childInfo[(int)eChild.item + idx].gui as CguiLbItem);
		item.SetType(type);
		item.SetStamp(stamp);
		item.SetItem(val, sp, id, category);
		item.SetDay(day);
	}

	public void SetBonus(int idx, CguiLbItem.eType type, CguiLbItem.eStamp stamp, Sprite sp, Sprite ele, int star, int day, int id, bool costume = false)
	{
        if (idx >= CguiLbAll.cItemMax)
        {
            return;
        }
		CguiLbItem item = (this._childInfo[(int)eChild.item + idx].gui as CguiLbItem);
		item.SetType(type);
		item.SetStamp(stamp);
		item.SetGod(star, sp, ele, id, costume);
		item.SetDay(day);
	}

	public void SetStamp(Sprite sp)
	{
		for (int i = 0; i < CguiLbAll.cItemMax; i++)
		{
			CguiLbItem item = (this._childInfo[(int)eChild.item + i].gui as CguiLbItem);
			item.SetStampTex(sp);
		}
	}

	public void SetBG(Sprite sp)
	{
		CguiChangeSprite bg = (this._childInfo[(int)eChild.bg].gui as CguiChangeSprite);
		bg.SetSprite(0, sp);
	}

	public void PlayStamp(int idx)
	{
        // Negative indices are ignored.
        if (idx < 0)
        {
            return;
        }
		CguiLbItem item = (this._childInfo[(int)eChild.item + idx].gui as CguiLbItem);
		item.PlayStamp();
	}

	public void PlayComplete()
	{
		this._childInfo[(int)eChild.comp].gui.Hide(false);
		this._childInfo[(int)eChild.comp].gui.Play(0);
		// Shows the completion overlay and plays its animation with sound 1036.
		CsoundManagerCri.Instance.Play(1036, false, 0f, 8, 0, 5);
	}

	public void PlayNext()
	{
		this._childInfo[(int)eChild.next].gui.Hide(false);
		this._childInfo[(int)eChild.next].gui.Open(0f);
	}

	public void EndNext()
	{
		this._childInfo[(int)eChild.next].gui.Hide(true);
		this._childInfo[(int)eChild.comp].gui.Hide(true);
	}

	public override void Open(float time = 0f)
	{
		base.Open(time);
		float scale = 0f;
		// More than 25 cells uses tighter rows of 108 at a scale of 0.75; otherwise rows are 118
		// at 0.95.
		if (this._bonusNum > 25)
		{
			this.cOfsY = 108f;
			scale = 0.75f;
		}
		else
		{
			this.cOfsY = 118f;
			scale = 0.95f;
		}
		int dispIdx = 0;
		for (int i = 0; i < CguiLbAll.cItemMax; i++)
		{
			if (i < this._bonusNum)
			{
				// Cell d goes to x = 118 * (d % 5), y = -cOfsY * floor(d / 5) + 40, z = -i. With
				// 20 cells, d = 7 sits at (236, -78).
				Vector3 pos = new Vector3(118f * ((float)dispIdx % 5f), -this.cOfsY * Mathf.Floor((float)dispIdx / 5f) + 40f, (float)i * -1f);
				this._childInfo[(int)eChild.item + i].gui.SetPosition(pos);
				this._childInfo[(int)eChild.item + i].gui.SetScaleXY(new Vector3(scale, scale));
				dispIdx++;
			}
			else
			{
				this._childInfo[(int)eChild.item + i].gui.Hide(true);
			}
		}
		this._childInfo[(int)eChild.comp].gui.Hide(true);
		this._childInfo[(int)eChild.next].gui.Hide(true);
	}

	protected override void Init()
	{
		// The child list follows eChild rather than eOrigin: comp, bg and next come first, then 30
		// copies of the item template, so the items form a contiguous run starting at index 3.
		List<CguiObject.sChild> list = new List<CguiObject.sChild>();
		list.Add(this._childInfo[(int)eOrigin.comp]);
		list.Add(this._childInfo[(int)eOrigin.bg]);
		list.Add(this._childInfo[(int)eOrigin.next]);
		for (int i = 0; i < CguiLbAll.cItemMax; i++)
		{
			list.Add(this._childInfo[(int)eOrigin.item]);
		}
		base.SetChildInfoArray(list.ToArray());
		base.Init();
	}

	protected override void Begin()
	{
		base.Begin();
		this._childInfo[(int)eChild.comp].gui.SetPosition(new Vector3(0f, 0f, -10f));
	}
}
