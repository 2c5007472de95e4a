/*
 * Lower frame of a paged list. It shows the page as now and max joined by a master text, and
 * enables the left and right arrows from that position. Open hides and disables both arrows and
 * the bulk button until SetPageIdx runs, and Begin sets the bulk and end buttons' sprites.
 */
using UnityEngine;

public class CguiPchFrmLower : CguiMenuBase {
	// ボタンのインデックス
	public enum eBtnIdx {
		arrow_r = 0,
		arrow_l,
		bulk,
		end,
		num,
	}

	/// <summary>
	/// Child indexes equal the button indexes of eBtnIdx.
	/// </summary>
	private enum eChild {
		arrow_r = (int)eBtnIdx.arrow_r,
		arrow_l = (int)eBtnIdx.arrow_l,
		bulk = (int)eBtnIdx.bulk,
		end = (int)eBtnIdx.end,
		num = (int)eBtnIdx.num,
	}


	private enum eEndBtnLayer {
		btn,
		num,
	}

	private enum eEndBtnSprite {
		end,
		bulk,

		num,
	}

	private enum eFont {
		page,

		num,
	}

	private int _now = 0;
	private int _max = 0;

	public void SetPageIdx(int now, int max){
		string text = now.ToString() + Cserver.GetMasterTextText(14) + max.ToString();
		SetFontText((int)eFont.page, text);

		_now = now;
		_max = max;
		UpdateArrow();
	}

	private void UpdateArrow(){
		bool right = true;
		bool left = true;
		bool max = false;
		//max（最大値）
		if((_now == 1) && (_max == 1)){
			max = true;
			right = false;
			left = false;
		}

		if(_now == 1){
			left = false;
		}

		if(_now == _max){
			right = false;
		}

		//アロー機能.
		CbuttonCtrl btn = _childInfo[(int)eChild.arrow_l].gui.GetButtonCtrl();
		if(btn != null){
			btn.SetBtnEnable(left);
		}

		btn = _childInfo[(int)eChild.arrow_r].gui.GetButtonCtrl();
		if(btn != null){
			btn.SetBtnEnable(right);
		}

		_childInfo[(int)eChild.arrow_l].gui.Hide(max);
		_childInfo[(int)eChild.arrow_r].gui.Hide(max);
	}


	private void SetFontText(int idx, string str){
		CfontObject font = _fontCtrl.GetFontObject(idx);
		font.SetText(str);
	}

	public override void Open(float time = 0.0f){
		base.Open(time);
		_childInfo[(int)eChild.arrow_l].gui.Hide(true);
		_childInfo[(int)eChild.arrow_l].gui.GetButtonCtrl().SetBtnEnable(false);
		_childInfo[(int)eChild.arrow_r].gui.Hide(true);
		_childInfo[(int)eChild.arrow_r].gui.GetButtonCtrl().SetBtnEnable(false);
		_childInfo[(int)eChild.bulk].gui.Hide(true);
		_childInfo[(int)eChild.bulk].gui.GetButtonCtrl().SetBtnEnable(false);
	}

	protected override void Begin(){
		base.Begin();

		CguiChangeSprite gui = (CguiChangeSprite)_childInfo[(int)eChild.bulk].gui;
		gui.SetSprite((int)eEndBtnLayer.btn, (int)eEndBtnSprite.bulk);

		gui = (CguiChangeSprite)_childInfo[(int)eChild.end].gui;
		gui.SetSprite((int)eEndBtnLayer.btn, (int)eEndBtnSprite.end);
	}
}
