/*
 * Drives a purchase tab button. The tab type picks the label sprite, and the selection state picks
 * the select or idle sprite for both button layers, with the second layer shown only when
 * selected. An update icon can be shown or hidden. Selection and icon state are kept in fields so
 * that Open can apply them again after the base class opens.
 */
using UnityEngine;

public class CguiPchBtnTab : CguiAe {
	private enum eChild {
		updIcn,
		tab,
		num,
	};

	public enum eTabType {
		money,
		item,
		other,

		num,
	}

	private enum eTabLayer {
		btn01,
		btn02,
		txt,

		num,
	}

	private enum eTabSprite {
		btn_select,
		btn_idle,
		txt_money,
		txt_item,
		txt_other,
	}


	private bool _select;
	private bool _iconEnable;

	public void SetTabType(CguiPchBtnTab.eTabType type){
		CguiChangeSprite gui = (CguiChangeSprite)_childInfo[(int)eChild.tab].gui;

		int si = 0;
		switch(type){
		case CguiPchBtnTab.eTabType.money:
			si = (int)eTabSprite.txt_money;
			break;
		case CguiPchBtnTab.eTabType.item:
			si = (int)eTabSprite.txt_item;
			break;
		case CguiPchBtnTab.eTabType.other:
			si = (int)eTabSprite.txt_other;
			break;
		}
		gui.SetSprite((int)eTabLayer.txt, si);
	}

	public void SetSelect(bool select){
		_select = select;
		CguiChangeSprite gui = (CguiChangeSprite)_childInfo[(int)eChild.tab].gui;

		// si stays 0, the btn_select sprite, when the tab is selected.
		int si = 0;
		if(_select == false){
			si = (int)eTabSprite.btn_idle;
		}
		gui.SetSprite((int)eTabLayer.btn01, si);
		gui.SetSprite((int)eTabLayer.btn02, si);

		gui.SetLayerActive((int)eTabLayer.btn02, _select);
	}


	public void SetUpdateIcon(bool enable){
		_iconEnable = enable;
		_childInfo[(int)eChild.updIcn].gui.Hide(!_iconEnable);
	}

	public override void Open(float time = 0.0f){
		base.Open(time);
		CguiChangeSprite gui = (CguiChangeSprite)_childInfo[(int)eChild.tab].gui;
		gui.SetLayerActive((int)eTabLayer.btn02, _select);
		_childInfo[(int)eChild.updIcn].gui.Hide(!_iconEnable);
	}
}
