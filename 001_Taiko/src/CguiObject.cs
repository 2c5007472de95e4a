/*
 * Base for GUI nodes arranged as a tree through _childInfo. Event system, master color, open,
 * close, pause, speed, layer enable, disable and clear are passed down to every child. A state
 * machine runs non → open → idle → close → non and is advanced by CheckState, which is called from
 * Open, Close and each Run. Open or close is finished only when the overridable IsOpenEnd or
 * IsCloseEnd agrees and every active child also reports that it is done. Init finds the sibling
 * controllers and may clone child prefabs; Begin hides nodes that were never opened and hooks the
 * button states to Wait, Select and Fix.
 */
using mt.ui;
using System;
using UnityEngine;

/// <summary>
/// GUIとして扱えるオブジェクトの基底クラス.
/// </summary>
public class CguiObject : Ctransform
{

	/// <summary>
	/// 子.
	/// </summary>
	[Serializable]
	public struct sChild
	{
		/// <summary>
		/// When _instance is set, the child is cloned under parent, and posZ replaces the clone's
		/// z. affectLayerNo is not read here; subclasses such as CguiAe read it.
		/// </summary>
		public Transform			parent;
		public CguiObject			gui;
		public int					affectLayerNo;
		public float				posZ;
	};

	/// <summary>
	/// 閉じるための情報.
	/// </summary>
	[Serializable]
	public struct sClose
	{
		/// <summary>
		/// When enabled, Run closes an idle node once time reaches delay. Time is counted in scaled
		/// seconds, does not advance while paused, and is reset to 0 when the node enters idle.
		/// </summary>
		public bool					enable;					// 有効無効.
		public float				delay;					// 遅延.
		[HideInInspector]
		public float				time;					// 時間計測.
	};

	/// <summary>
	/// GUIのタイプ.
	/// </summary>
	[SerializeField]
	private eGuiType			_guiType;					// eGuiType.
	/// <summary>
	/// インスタンシングフラグ.
	/// </summary>
	[SerializeField]
	private bool				_instance = false;			// trueだと、子がインスタンシングされる.
	/// <summary>
	/// 子の情報.
	/// </summary>
	[SerializeField]
	protected sChild[]			_childInfo = null;
	/// <summary>
	/// 表示の按分.
	/// </summary>
	[SerializeField]
	protected float				_depth = 0f;
	/// <summary>
	/// マスターカラー.
	/// </summary>
	protected Color 			_masterColor;
	/// <summary>
	/// 閉じる情報.
	/// </summary>
	[SerializeField]
	protected sClose			_close;
	/// <summary>
	/// SE用ID.
	/// </summary>
	[SerializeField]
	private int[]				_seID = null;

	/// <summary>
	/// 状態.
	/// </summary>
	protected eGuiState			_guiState = eGuiState.non;
	/// <summary>
	/// ポーズ.
	/// </summary>
	protected bool				_pause = false;
	/// <summary>
	/// アニメ速度.
	/// </summary>
	protected float				_animSpeed;
	/// <summary>
	/// レイヤーの有効.
	/// </summary>
	protected bool				_layerEnabled;
	/// <summary>
	/// 無効.
	/// </summary>
	protected bool				_disable = false;
	/// <summary>
	/// 終了で非表示かどうか.
	/// </summary>
	private bool				_hideOnEnd;

	/// <summary>
	/// イベントシステム.
	/// </summary>
	protected CmtUIEventSystem	_eventSystem = null;
	/// <summary>
	/// フォント制御.
	/// </summary>
	protected CfontCtrl			_fontCtrl = null;
	/// <summary>
	/// メニュー制御.
	/// </summary>
	protected CmenuCtrl			_menuCtrl = null;
	/// <summary>
	/// ボタン制御.
	/// </summary>
	protected CbuttonCtrl		_buttonCtrl = null;
	/// <summary>
	/// アニメーター.
	/// </summary>
	protected Canimator			_animator = null;

	/// <summary>
	/// ボタンのアニメーション用アニメ番号.
	/// </summary>
	protected enum eBtnAnimIdx
	{
		/// <summary>
		/// Wait, Select and Fix pass these numbers to Play as animation numbers.
		/// </summary>
		wait	= 0,
		select	= 1,
		fix		= 2,
	}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CguiObject()
	{
	}

	/// <summary>
	/// 終了で非表示かどうかの設定.
	/// </summary>
	public void SetHideOnEnd( bool hideOnEnd )
	{
		_hideOnEnd = hideOnEnd;
	}

	/// <summary>
	/// イベントシステムの設定.
	/// </summary>
	public virtual void SetEventSystem( CmtUIEventSystem eventSystem )
	{
		_eventSystem = eventSystem;
		if( _buttonCtrl != null ){
			_buttonCtrl.SetEventSystem( eventSystem );
		}
		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.SetEventSystem( eventSystem );
			}
		}
	}

	/// <summary>
	/// マスターカラーの設定.
	/// </summary>
	public virtual void SetMasterColor( Color masterColor )
	{
		_masterColor = masterColor;

		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.SetMasterColor( masterColor );
			}
		}
	}

	/// <summary>
	/// 開く.
	/// </summary>
	public virtual void Open( float time = 0f )
	{
		// Children are opened before this node's state is set. CheckState may then reach idle
		// within the same call if nothing is animating, which plays sound 1 and then sound 2.
		gameObject.SetActive( true );
		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.Open( time );
			}
		}
		_guiState = eGuiState.open;
		PlaySound( 1 );

		CheckState();
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	public virtual void Close()
	{
		// Close does not hide the object; CheckState does that when closing ends and _hideOnEnd is
		// true.
		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.Close();
			}
		}
		_guiState = eGuiState.close;
		PlaySound( 3 );

		CheckState();
	}

	/// <summary>
	/// 再生.
	/// </summary>
	public virtual void Play( int playNo, float startTime = 0f )
	{
		// In the base class only playNo reaches the animator; startTime, loop and reverse are
		// ignored.
		if( _animator != null ){
			_animator.Play( playNo );
		}
	}

	/// <summary>
	/// 再生.
	/// </summary>
	public virtual void Play( int playNo, bool loop, float startTime = 0f, bool reverse = false )
	{
		if( _animator != null ){
			_animator.Play( playNo );
		}
	}

	/// <summary>
	/// 再生No.の取得.
	/// </summary>
	public virtual int GetPlayNo()
	{
		// -1 means there is no animator or no current motion.
		int playNo = -1;

		if( _animator != null ){
			CanimatorMotion motion = _animator.GetMotion();
			if( motion != null ){
				playNo = motion.state;
			}
		}

		return playNo;
	}

	/// <summary>
	/// 再生中かどうかの取得.
	/// </summary>
	public virtual bool IsPlaying( int playNo = -1 )
	{
		// The base version ignores playNo and reports whether the current motion is playing.
		bool isPlaying = false;

		if( _animator != null ){
			CanimatorMotion motion = _animator.GetMotion();
			if( motion != null ){
				isPlaying = motion.playing;
			}
		}

		return isPlaying;
	}

	/// <summary>
	/// 再生フレームの取得.
	/// </summary>
	public virtual float GetPlayFrame()
	{
		float frame = 0f;

		if( _animator != null ){
			CanimatorMotion motion = _animator.GetMotion();
			if( motion != null ){
				// Motion time in seconds is turned into frames at 30 per second; for example, 2.0
				// seconds gives 60.
				frame = motion.time * 30f;	// 標準60fpsの半分で再生すると想定.
			}
		}

		return frame;
	}

	/// <summary>
	/// 停止.
	/// </summary>
	public virtual void Stop()
	{
		if( _animator != null ){
		}
	}

	/// <summary>
	/// 非表示.
	/// </summary>
	public virtual void Hide( bool hide )
	{
	}

	/// <summary>
	/// ポーズの設定.
	/// </summary>
	public virtual void SetPause( bool pause )
	{
		_pause = pause;

		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.SetPause( pause );
			}
		}
		if( _animator != null ){
			_animator.SetPause( pause );
		}
	}

	/// <summary>
	/// アニメ速度の設定.
	/// </summary>
	public virtual void SetAnimSpeed( float animSpeed )
	{
		_animSpeed = animSpeed;

		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.SetAnimSpeed( animSpeed );
			}
		}
		if( _animator != null ){
			_animator.SetAnimSpeed( animSpeed );
		}
	}

	/// <summary>
	/// レイヤー有効の設定.
	/// </summary>
	public void SetLayerEnabled( bool layerEnabled )
	{
		_layerEnabled = layerEnabled;

		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.SetLayerEnabled( _layerEnabled );
			}
		}

		if( _buttonCtrl != null ){
			_buttonCtrl.SetLayerEnable( layerEnabled );
		}
	}

	/// <summary>
	/// 無効の設定.
	/// </summary>
	public void SetDisable( bool disable )
	{
		_disable = disable;

		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.SetDisable( _disable );
			}
		}

		if( _buttonCtrl != null ){
			_buttonCtrl.SetBtnEnable( !_disable );
		}
	}

	/// <summary>
	/// 音再生.
	/// </summary>
	public void PlaySound( int index )
	{
		// A null table, an out-of-range index or an entry of -1 plays nothing. The indices used
		// here are 0 for closed, 1 for open, 2 for opened and 3 for close.
		if( _seID == null ||
			index < 0 ||
			index >= _seID.Length ||
			_seID[ index ] == -1 ){
			return;
		}

		CsoundManager se = CsoundManagerCri.Instance;
		se.Play( _seID[ index ], false, 0f, 8, 0, 5 );
	}

	/// <summary>
	/// 状態の取得.
	/// </summary>
	public eGuiState GetState()
	{
		return _guiState;
	}

	/// <summary>
	/// GUIタイプの設定.
	/// </summary>
	public void SetGuiType( eGuiType guiType )
	{
		_guiType = guiType;
	}

	/// <summary>
	/// GUIタイプの取得.
	/// </summary>
	public eGuiType GetGuiType()
	{
		return _guiType;
	}

	/// <summary>
	/// インスタンシングフラグの設定.
	/// </summary>
	public void SetInstance( bool instance )
	{
		_instance = instance;
	}

	/// <summary>
	/// 子情報の配列の設定.
	/// </summary>
	public void SetChildInfoArray( sChild[] childrenInfo )
	{
		_childInfo = childrenInfo;
	}

	/// <summary>
	/// 子情報数の取得.
	/// </summary>
	public int GetChildInfoCount()
	{
		int cnt = 0;
		if( _childInfo != null ){
			cnt = _childInfo.Length;
		}
		return cnt;
	}

	/// <summary>
	/// 子情報の取得.
	/// </summary>
	public sChild GetChildInfo( int childNo )
	{
		if( _childInfo != null &&
			childNo >= 0 &&
			childNo >= _childInfo.Length ){
		}
		return _childInfo[ childNo ];
	}

	/// <summary>
	/// 子情報の配列の取得.
	/// </summary>
	public sChild[] ChildInfoArray
	{
		get { return _childInfo; }
	}

	/// <summary>
	/// 子の奥行き位置の設定.
	/// </summary>
	public void SetChildPosZ( int childNo, float posZ )
	{
		if( _childInfo == null ||
			childNo < 0 ||
			childNo >= _childInfo.Length ){
			return;
		}

		// The array element is written by index, so the struct field changes in place.
		_childInfo[ childNo ].posZ = posZ;
	}

	/// <summary>
	/// 子の影響を受けるレイヤー番号の設定.
	/// </summary>
	public void SetChildAffectNo( int childNo, int layerNo )
	{
		if( _childInfo == null ||
			childNo < 0 ||
			childNo >= _childInfo.Length ){
			return;
		}

		_childInfo[ childNo ].affectLayerNo = layerNo;
	}

	/// <summary>
	/// 閉じる判定の設定.
	/// </summary>
	public void SetClose( sClose close )
	{
		_close = close;
	}

	/// <summary>
	/// 深度の設定.
	/// </summary>
	public void SetDepth( float depth )
	{
		_depth = depth;
	}

	/// <summary>
	/// 深度の取得.
	/// </summary>
	public float GetDepth()
	{
		return _depth;
	}

	/// <summary>
	/// SEのIDの設定.
	/// </summary>
	public void SetSEID( int[] seID )
	{
		_seID = seID;
	}

	/// <summary>
	/// メニュー制御の取得.
	/// </summary>
	public CmenuCtrl GetMenuCtrl()
	{
		return _menuCtrl;
	}

	/// <summary>
	/// ボタン制御の取得.
	/// </summary>
	public CbuttonCtrl GetButtonCtrl()
	{
		return _buttonCtrl;
	}

	/// <summary>
	/// クリア.
	/// </summary>
	protected virtual void Clear()
	{
		// CheckState calls this when closing finishes, before the object may be hidden.
		if( _buttonCtrl != null ){
			_buttonCtrl.Clear();
		}

		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				_childInfo[ i ].gui.Clear();
			}
		}
	}


	/// <summary>
	/// 開き終わったかどうか.
	/// </summary>
	protected virtual bool IsOpenEnd()
	{
		bool isEnd = true;

		// Inactive children are skipped, so a hidden child cannot keep its parent from finishing.
		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				// 開いた状態でアニメ再生中であれば、開き終わっていない.
				if( _childInfo[ i ].gui.gameObject.activeInHierarchy &&
					_childInfo[ i ].gui.IsOpenEnd() == false ){
					isEnd = false;
					break;
				}
			}
		}

		return isEnd;
	}

	/// <summary>
	/// 閉じ終わったかどうか.
	/// </summary>
	protected virtual bool IsCloseEnd()
	{
		bool isEnd = true;

		if( _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				// 閉じた状態でアニメ再生中であれば、閉じ終わっていない.
				if( _childInfo[ i ].gui.gameObject.activeInHierarchy &&
					_childInfo[ i ].gui.IsCloseEnd() == false ){
					isEnd = false;
					break;
				}
			}
		}

		return isEnd;
	}

	/// <summary>
	/// 状態の確認.
	/// </summary>
	protected void CheckState()
	{
		switch( _guiState )
		{
			case eGuiState.non:
				break;
			case eGuiState.open:
				// Resetting the close timer here makes the auto-close delay count from the moment
				// the node turns idle.
				if( IsOpenEnd() == true )
				{
					_close.time = 0f;
					_guiState = eGuiState.idle;
					PlaySound( 2 );
				}
				break;
			case eGuiState.idle:
				break;
			case eGuiState.close:
				if( IsCloseEnd() == true )
				{
					// Finished closing: clear the buttons and children, hide the object if
					// _hideOnEnd is set, return to non, and play sound 0.
					Clear();
					if( _hideOnEnd ){
						gameObject.SetActive( false );
					}
					_guiState = eGuiState.non;
					PlaySound( 0 );
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// ウエイト.
	/// </summary>
	public virtual void Wait()
	{
		Play( (int)eBtnAnimIdx.wait );
	}

	/// <summary>
	/// 選択.
	/// </summary>
	public virtual void Select()
	{
		Play( (int)eBtnAnimIdx.select );
	}

	/// <summary>
	/// 確定.
	/// </summary>
	public virtual void Fix()
	{
		Play( (int)eBtnAnimIdx.fix );
	}

	/// <summary>
	/// 確定終了.
	/// </summary>
	public virtual bool IsFixEnd()
	{
		// The fix is treated as ended once the fix animation stops playing. The base IsPlaying
		// ignores the number and checks whatever motion is current.
		return !IsPlaying( (int)eBtnAnimIdx.fix );
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void Init()
	{
		base.Init();

		_guiState = eGuiState.non;
		_pause = false;
		_layerEnabled = true;
		_disable = false;
		_hideOnEnd = true;

		_animSpeed = 1f;

		// The controllers are taken from this same GameObject, and any of them may be absent. The
		// code that uses them checks for null.
		_fontCtrl = gameObject.GetComponent<CfontCtrl>();
		_menuCtrl = gameObject.GetComponent<CmenuCtrl>();
		_buttonCtrl = gameObject.GetComponent<CbuttonCtrl>();
		_animator = gameObject.GetComponent<Canimator>();

		// 子のインスタンシング.
		if( _instance == true && _childInfo != null ){
			for( int i=0; i<_childInfo.Length; i++ ){
				if( _childInfo[ i ].gui == null ||
					_childInfo[ i ].parent == null ){
					// Entries without a prefab or a parent are left uncloned.
					continue;
				}

				// The name is saved and restored because Instantiate gives the copy a changed
				// name.
				string name = _childInfo[ i ].gui.name;
				// The array entry is replaced by the clone, so all later propagation goes to the
				// clone, not to the prefab.
				_childInfo[ i ].gui = GameObject.Instantiate( _childInfo[ i ].gui );
				_childInfo[ i ].gui.name = name;
				_childInfo[ i ].gui.SetHideOnEnd( false );
				Vector3 pos = _childInfo[ i ].gui.GetPosition();
				pos.z = _childInfo[ i ].posZ;
				_childInfo[ i ].gui.SetPosition( pos );
				_childInfo[ i ].gui.UpdateTransform();
				// SetParent with false keeps the local values just set, including posZ as the
				// local z.
				_childInfo[ i ].gui.transform.SetParent( _childInfo[ i ].parent, false );
			}
		}
	}

	/// <summary>
	/// 開始.
	/// </summary>
	protected override void Begin()
	{
		base.Begin();

		// A node that has not been opened by the time Begin runs starts hidden.
		if( _guiState == eGuiState.non ){
			gameObject.SetActive( false );
		}

		if( _buttonCtrl != null ){
			// These calls register this node's Wait, Select, Fix and IsFixEnd methods with the
			// button controller for the matching button states.
			_buttonCtrl.SetStartAnim( eButtonState.wait, Wait );
			_buttonCtrl.SetStartAnim( eButtonState.select, Select );
			_buttonCtrl.SetStartAnim( eButtonState.fix, Fix );
			_buttonCtrl.SetIsEndAnim( eButtonState.fix, IsFixEnd );
		}
	}

	/// <summary>
	/// 実行処理.
	/// </summary>
	protected override void Run()
	{
		base.Run();

		// Polling every frame is how open and close reach their end states once animations finish.
		CheckState();

		if( _guiState == eGuiState.non ){
			return;
		}

		// Elapsed time is scaled by the animation speed and is zero while paused. For example, a
		// 0.016 s frame at speed 0.5 adds 0.008 to the close timer.
		float update = Ctime.GetUpdate() * _animSpeed;

		if( _pause == true ){
			update = 0f;
		}

		// Auto-close fires only while idle with nothing playing. The check runs before this
		// frame's time is added.
		if( _close.enable == true && IsPlaying() == false && _guiState == eGuiState.idle )
		{
			if( _close.time >= _close.delay ){
				Close();
			}
		}
		_close.time += update;
	}
}
