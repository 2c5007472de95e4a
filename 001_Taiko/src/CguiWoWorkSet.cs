/*
 * Shows a scrolling list of work entries through cPurNum reusable CguiWoWaku rows. CreateArray
 * sizes the _workInfo array, and the caller fills entries with SetWorkInfo, SetStudentID and
 * SetIcon. UpdateSet then opens the rows, returns the scroll to the top and redraws. Row ii always
 * shows data index GetOfsBtnIdx(Offset) + ii, and UpdateInfo copies one entry into one row. In
 * Run, button 0 of the lower child switches _change between title plus explain1 and name plus
 * explain2.
 */
using UnityEngine;

public class CguiWoWorkSet : CguiPcPurchasePt {
	//------------------------------------------------------------
	public enum eBtnType
	{
		change = 0,
		fix,
		get,
		taken,
	}

	/// <summary>
	/// Offset is reset before UpdateMenuIdx because the mapping from rows to data depends on it.
	/// </summary>
	public void UpdateSet()
	{
		for( int ii=0 ; ii<cPurNum ; ii++){
			_childInfo[(int)eChild.info + ii].gui.Open();
		}
		Offset = 0.0f;
		UpdateScroll( Offset, false);
		UpdateMenuIdx();
		UpdateSetInfo();
	}
	/// <summary>
	/// Returns 0 until CreateArray has run.
	/// </summary>
	public int GetInfoNum()
	{
		int	count = 0;
		
		if (_workInfo != null) {
			count = _workInfo.Length;
		}
		return count;
	}
	/// <summary>
	/// Takes the first row whose menu reports a push and turns that row into a data index by adding
	/// the scroll offset index. With an offset index of 3, a push on row 1 returns 4. Returns -1
	/// when no row was pushed.
	/// </summary>
	public override int GetPushBtn()
	{
		int btnIdx = -1;
		
		for (int ii=0; ii<cPurNum; ii++) {
			CguiWoWaku	btnWaku = _childInfo[ii+(int)eChild.info].gui as CguiWoWaku;
			int pushbtn = btnWaku.GetMenuCtrl().GetPushBtn();
			if (pushbtn != -1) {
				btnIdx = ii + GetOfsBtnIdx(Offset);
				break;
			}
		}
		return btnIdx;
	}
	/// <summary>
	/// This getter and the three after it read _workInfo.Length, so CreateArray must have run
	/// first. An index out of range returns a neutral value.
	/// </summary>
	public long GetWorkID( int btn)
	{
		if( btn < 0 || btn >= _workInfo.Length){
			return 0L;
		}
		return _workInfo[btn].workID;
	}

	public long GetStudentID( int btn)
	{
		if( btn < 0 || btn >= _workInfo.Length){
			return 0L;
		}
		return _workInfo[btn].studentID;
	}

	/// <summary>
	/// Returns -1 when out of range, the same value CguiWoWaku.SetBtnType treats as a hidden
	/// button.
	/// </summary>
	public int GetBtnType( int btn)
	{
		if( btn < 0 || btn >= _workInfo.Length){
			return -1;
		}

		return _workInfo[btn].btnType;
	}

	public bool GetBtnEnable( int btn)
	{
		if( btn < 0 || btn >= _workInfo.Length){
			return false;
		}

		return _workInfo[btn].btnActive;
	}

	/// <summary>
	/// Runs a linear search and returns the first matching entry. Returns -1 when nothing matches
	/// or no array exists.
	/// </summary>
	public int GetIdx( long workId)
	{
		int idx = -1;

		if( _workInfo != null){
			for( int ii=0 ; ii<_workInfo.Length ; ii++){
				if( _workInfo[ii].workID == workId){
					idx = ii;
					break;
				}
			} // for
		} // if
		return idx;
	}

	public void SetTitle(int title)
	{
		CguiChangeSprite	upper = _childInfo[(int)eChild.upper].gui as CguiChangeSprite;
		upper.SetSprite( 0, title);
	}
	/// <summary>
	/// Each row applies the type only on its next Open.
	/// </summary>
	public void SetType( int type)
	{
		for( int ii=0 ; ii<cPurNum ; ii++){
			CguiWoWaku btnWaku = _childInfo[(int)eChild.info + ii].gui as CguiWoWaku;
			btnWaku.SetType(type);
		}
	}
	/// <summary>
	/// Marks the entry inactive and records its stamp, then redraws the visible rows. The idx
	/// argument is a data index, not a row.
	/// </summary>
	public void Reward(int idx, int stamp)
	{
		_workInfo[idx].btnActive = false;
		_workInfo[idx].stamp = stamp;
		UpdateMenuIdx();
	}
	public int GetTabBtn()
	{
		return _childInfo[(int)eChild.upper].gui.GetMenuCtrl().GetPushBtn();
	}
	public void SetTabSelect(int idx)
	{
		CguiWoOver over = _childInfo[(int)eChild.upper].gui as CguiWoOver;
		
		over.SetTabSelect(idx);
	}

	public void SetTabUpdateIcn(int idx, bool enable)
	{
		CguiWoOver over = _childInfo[(int)eChild.upper].gui as CguiWoOver;
		
		over.SetTabUpdateIcn(idx, enable);
	}

	public void SetDisableIdx(int idx)
	{
		CguiWoOver over = _childInfo[(int)eChild.upper].gui as CguiWoOver;
		
		if(over != null)
			over.SetDisableIdx(idx);
	}
	public void ResetPos()
	{
		CguiWoOver over = _childInfo[(int)eChild.upper].gui as CguiWoOver;
		
		if(over != null)
			over.ResetPos();
	}

	/// <summary>
	/// Sets every field except studentID and icon, which SetStudentID and SetIcon handle. It does
	/// not redraw anything.
	/// </summary>
	public void SetWorkInfo( int idx, long id, string title, string name, string explain1, string explain2, int progress, int btnType, int stamp, bool btnActive)
	{
		_workInfo[idx].workID = id;
		_workInfo[idx].title = title;
		_workInfo[idx].name = name;
		_workInfo[idx].progress = progress;
		_workInfo[idx].btnType = btnType;
		_workInfo[idx].stamp = stamp;
		_workInfo[idx].explain1 = explain1;
		_workInfo[idx].explain2 = explain2;
		_workInfo[idx].btnActive = btnActive;
	}
	public void SetStudentID( int idx, long studentID)
	{
		_workInfo[idx].studentID = studentID;
	}
	public void SetIcon( int idx, Sprite sp)
	{
		// _update is raised only when the sprite reference actually changes.
		if( sp != _workInfo[idx].icon){
			_update = true;
		}
		_workInfo[idx].icon = sp;
	}

	public override void Open(float time = 0.0f)
	{
		base.Open(time);
		// Each opening starts in the title-plus-explain1 view.
		_change = 0;
	}
	
	//------------------------------------------------------------
	enum eChild
	{
		scrbar,
		upper,
		lower,
		/// <summary>
		/// info is the first of cPurNum row children that sit at consecutive indices.
		/// </summary>
		info,
	}

	//------------------------------------------------------------
	int _change;
	/// <summary>
	/// The entries are structs, so every write goes through _workInfo[idx] to change the stored
	/// element in place.
	/// </summary>
	sWorkInfo[]	_workInfo;
	struct sWorkInfo
	{
		public long workID;
		public long studentID;
		public string title;
		public string name;
		public string explain1;
		public string explain2;
		public int progress;
		public int btnType;
		public bool btnActive;
		public Sprite icon;
		public int stamp;
	};
	
	//------------------------------------------------------------
	
	protected void InitOpen()
	{
	}
	/// <summary>
	/// Without data, every row just takes the enabled value. With data, rows past the end are
	/// disabled, and the others are enabled only when enabled, btnActive and btnType &gt;= 0 all
	/// hold. For example, an entry with btnType -1 stays disabled.
	/// </summary>
	protected override void SetBtnEnabled( bool enabled)
	{
		for( int ii=0 ; ii<cPurNum ; ii++){
			CguiWoWaku	btnWaku = _childInfo[(int)eChild.info + ii].gui as CguiWoWaku;
			if( _workInfo == null){
				btnWaku.SetBtnEnabled( enabled);
			} else {
				int idx = GetOfsBtnIdx( Offset) + ii;
				if( idx >= _workInfo.Length || idx < 0){
					btnWaku.SetBtnEnabled( false);
				} else {
					btnWaku.SetBtnEnabled( enabled && _workInfo[idx].btnActive && _workInfo[idx].btnType >= 0);
				}
			}
		}
	}
	
	protected override void CreateArray( int num)
	{
		_workInfo = new sWorkInfo[ num];
	}

	/// <summary>
	/// The loop stops at the first row beyond the data, so rows past the end are not touched here.
	/// </summary>
	protected override void UpdateMenuIdx()
	{
		if (_workInfo == null) {
			return;
		}
		int ii;
		int ofsBtnIdx = GetOfsBtnIdx( Offset);
		
		for( ii=0 ; ii<cPurNum ; ii++){
			int btn = ofsBtnIdx + ii;
			if( btn >= _workInfo.Length){
				break;
			}
			UpdateInfo( ii, btn, 0);
		}
	}

	/// <summary>
	/// A negative idx leaves the row as it is. The first SetName is overwritten by the _change
	/// branch, and it stays only when _change is neither 0 nor 1.
	/// </summary>
	protected override void UpdateInfo( int ii, int idx, int move = 0)
	{
		CguiWoWaku	btnWaku;

		btnWaku = _childInfo[(int)eChild.info + ii].gui as CguiWoWaku;

		if (idx >= 0) {
			btnWaku.SetName( _workInfo[idx].name);
			btnWaku.SetStamp( _workInfo[idx].stamp);
			btnWaku.SetBtnType( _workInfo[idx].btnType);
			btnWaku.SetBtnActive( _workInfo[idx].btnActive);
			btnWaku.SetProgress( _workInfo[idx].progress);

			if(_change == 0){
				btnWaku.SetName( _workInfo[idx].title);
				btnWaku.SetExplain( _workInfo[idx].explain1);
			}else if(_change == 1){
				btnWaku.SetName( _workInfo[idx].name);
				btnWaku.SetExplain( _workInfo[idx].explain2);
			}
			// Both icon children get the same sprite, and Open shows only the one that matches the
			// row's type.
			btnWaku.SetIconTr( _workInfo[idx].icon, _workInfo[idx].studentID);
			btnWaku.SetIconWo( _workInfo[idx].icon);
		}
	}
	
	protected override void ChildSetting()
	{
		int ii;
		// Builds the list for SetChildInfoArray: the three fixed children, then the info entry
		// added once per row.
		System.Collections.Generic.List<CguiObject.sChild> childInfo = new System.Collections.Generic.List<CguiObject.sChild>();
		
		childInfo.Add( _childInfo[(int)eChild.scrbar]);
		childInfo.Add( _childInfo[(int)eChild.upper]);
		childInfo.Add( _childInfo[(int)eChild.lower]);
		for( ii=0 ; ii<cPurNum ; ii++){
			childInfo.Add( _childInfo[(int)eChild.info]);
		}	
		SetChildInfoArray( childInfo.ToArray());
	}

	protected override void FontSetting( int num)
	{

	}
		
	//------------------------------------------------------------
	
	protected override void Init()
	{
		base.Init();

		// With info at index 3 and m_dispObjRow set to 4, the scrolling children run from 3 to 8.
		m_startScrChildIdx = (int)eChild.info;
		m_endScrChildIdx = m_startScrChildIdx + m_dispObjRow + 1;
	}
	protected override void Run()
	{
		base.Run();
		// Each push of lower button 0 flips _change between 0 and 1 and then redraws, so the rows
		// swap their name and explanation text.
		if(_childInfo[(int)eChild.lower].gui.GetMenuCtrl().GetPushBtn() == 0){
			if(_change==0){
				_change = 1;
			} else if(_change==1){
				_change = 0;
			}
			UpdateMenuIdx();
		}
	}
}
