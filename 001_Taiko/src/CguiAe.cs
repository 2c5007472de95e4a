using UnityEngine;

/// <summary>
/// GUIのアニメーション制御.
/// </summary>
public class CguiAe : CguiObject
{
	/// <summary>
	/// アニメ情報.
	/// </summary>
	[System.Serializable]
	public struct sAnimInfo
	{
		public bool		loop;
		public bool		reverse;
	};

	/// <summary>
	/// AE制御.
	/// </summary>
	[SerializeField]
	protected mt.ae.CmtAEController	_ae = null;

	/// <summary>
	/// アニメ情報.
	/// </summary>
	[SerializeField]
	protected sAnimInfo[]		_animInfo = null;

	/// <summary>
	/// ボタン用のレイヤーインデックス.
	/// </summary>
	[SerializeField]
	protected int[]				_layerIdx = null;

	/// <summary>
	/// フォント用の親レイヤーインデックス.
	/// </summary>
	[SerializeField]
	protected int[]				_fontParentLayerIdx = null;

	/// <summary>
	/// 差し替え用スプライト.
	/// </summary>
	[SerializeField]
	protected Sprite[]			_changeSprite = null;

	/// <summary>
	/// 開く時のアニメインデックス.
	/// </summary>
	[SerializeField]
	private int					_openIdx = -1;

	/// <summary>
	/// 閉じる時のアニメインデックス.
	/// </summary>
	[SerializeField]
	private int					_closeIdx = -1;


	private int					_playNo = -1;	// 再生No.

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CguiAe()
	{
	}

	/// <summary>
	/// マスターカラーの設定.
	/// </summary>
	public override void SetMasterColor( Color masterColor )
	{
		_ae.SetMasterColor( masterColor );
	}

	/// <summary>
	/// 開く.
	/// </summary>
	public override void Open( float time = 0f )
	{
		// The controller is made visible before the open animation plays; with no open index,
		// visibility is left as it is.
		if( _openIdx != -1 ){
			_ae.SetVisible( true );
			Play( _openIdx );
		}

		base.Open( time );
	}

	/// <summary>
	/// 閉じる.
	/// </summary>
	public override void Close()
	{
		if( _closeIdx != -1 ){
			Play( _closeIdx );
		}

		base.Close();
	}

	/// <summary>
	/// 再生.
	/// </summary>
	public override void Play( int playNo, float startTime = 0f )
	{
		// Indexes outside the controller's animation range are ignored and _playNo is kept.
		if( _ae == null ||
			playNo < 0 ||
			playNo >= _ae.GetAnimCount() ){
			return;
		}

		// With per-animation info present, _animInfo must hold an entry for every index up to
		// GetAnimCount, or the lookup goes out of range.
		if( _animInfo != null && _animInfo.Length > 0 ){
			_ae.Play( playNo, _animInfo[ playNo ].loop, startTime, 1f, _animInfo[ playNo ].reverse );
		}else{
			_ae.Play( playNo, false, startTime, 1f, false );
		}
		_playNo = playNo;
	}

	/// <summary>
	/// 再生.
	/// </summary>
	public override void Play( int playNo, bool loop, float startTime = 0f, bool reverse = false )
	{
		if( _ae == null ||
			playNo < 0 ||
			playNo >= _ae.GetAnimCount() ){
			return;
		}
		_ae.Play( playNo, loop, startTime, 1f, reverse );
		_playNo = playNo;
	}

	/// <summary>
	/// 再生No.の取得.
	/// </summary>
	public override int GetPlayNo()
	{
		return _playNo;
	}

	/// <summary>
	/// 再生中かどうかの取得.
	/// </summary>
	public override bool IsPlaying( int playNo = -1 )
	{
		if( _ae == null ||
            playNo >= _ae.GetAnimCount() ){
			return false;
		}

		bool isPlaying = false;

		if( playNo == -1 ){
			playNo = _playNo;
		}

		if( playNo != -1 ){
			// The controller reports a single playing state: it answers for the current animation only.
			isPlaying = playNo == _playNo && _ae.IsPlaying();
		}

		return isPlaying;
	}

	/// <summary>
	/// 再生フレームの取得.
	/// </summary>
	public override float GetPlayFrame()
	{
		float frame = 0f;

		if( _playNo != -1 ){
			frame = _ae.PlaybackPos;
		}

		return frame;
	}

	/// <summary>
	/// 非表示.
	/// </summary>
	public override void Hide( bool hide )
	{
		_ae.SetVisible( !hide );
	}

	/// <summary>
	/// ポーズの設定.
	/// </summary>
	public override void SetPause( bool pause )
	{
		base.SetPause( pause );
		_ae.Pause( _pause );
	}

	/// <summary>
	/// アニメ速度の設定.
	/// </summary>
	public override void SetAnimSpeed( float speed )
	{
		base.SetAnimSpeed( speed );
		_ae.SetTimeScale( speed );
	}

	/// <summary>
	/// 停止.
	/// </summary>
	public override void Stop()
	{
		_ae.Stop();
	}

	/// <summary>
	/// AE取得.
	/// </summary>
	public mt.ae.CmtAEController GetAe()
	{
		return _ae;
	}

	/// <summary>
	/// AEコントロールインデックスからレイヤーインデックスを取得する
	/// </summary>
	/// <param name="ctrlIdx">制御のindex.</param>
	/// <returns>レイヤーインデックス.</returns>
	public int GetLayerIdx( int ctrlIdx )
	{
		return ConvLayerIdx( ctrlIdx );
	}

	/// <summary>
	/// AEコントロールインデックスからレイヤーインデックスを取得する
	/// </summary>
	/// <param name="ctrlIdx">制御のindex.</param>
	/// <returns>レイヤーインデックス.</returns>
	protected int ConvLayerIdx( int ctrlIdx )
	{
		if( _layerIdx == null ||
			ctrlIdx < 0 ||
			ctrlIdx >= _layerIdx.Length ){
			return -1;
		}

		return _layerIdx[ ctrlIdx ];
	}

	/// <summary>
	/// AEの設定.
	/// </summary>
	public void SetAe( mt.ae.CmtAEController ae )
	{
		_ae = ae;
	}

	/// <summary>
	/// AEの取得.
	/// </summary>
	public mt.ae.CmtAEController GetAe( int aeNo )
	{
		return _ae;
	}

	/// <summary>
	/// 開く時のアニメインデックスの設定.
	/// </summary>
	public void SetOpenIndex( int openIdx )
	{
		_openIdx = openIdx;
	}

	/// <summary>
	/// 閉じる時のアニメインデックスの設定.
	/// </summary>
	public void SetCloseIndex( int closeIdx )
	{
		_closeIdx = closeIdx;
	}

	/// <summary>
	/// 逆再生フラグの取得.
	/// </summary>
	public bool IsReverse()
	{
		return false;
	}

	/// <summary>
	/// ループフラグの設定.
	/// </summary>
	public void SetLoop( bool[] loop )
	{
	}

	/// <summary>
	/// アニメ情報.
	/// </summary>
	public void SetAnimInfo( sAnimInfo[] animInfo )
	{
		_animInfo = animInfo;
	}

	/// <summary>
	/// 開く時のアニメインデックスの取得.
	/// </summary>
	public int GetOpenIndex()
	{
		return _openIdx;
	}

	/// <summary>
	/// 閉じる時のアニメインデックスの取得.
	/// </summary>
	public int GetCloseIndex()
	{
		return _closeIdx;
	}

	/// <summary>
	/// レイヤーインデックスの配列の設定.
	/// </summary>
	public void SetLayerIdxArray( int[] layerIdx )
	{
		_layerIdx = layerIdx;
	}

	/// <summary>
	/// フォント用の親レイヤーインデックスの配列の設定.
	/// </summary>
	public void SetFontParentLayerIdxArray( int[] layerIdx )
	{
		_fontParentLayerIdx = layerIdx;
	}

	/// <summary>
	/// 差し替え用スプライトの配列の設定.
	/// </summary>
	public void SetChangeSpriteArray( Sprite[] sp )
	{
		_changeSprite = sp;
	}

	/// <summary>
	/// 開き終わったかどうか.
	/// </summary>
	protected override bool IsOpenEnd()
	{
		bool isEnd = true;

		if( _ae == null ){
			return isEnd;
		}

		if( _openIdx != -1 )
		{
			if( _ae.Loop == false ){
				// Looping animations never finish, so only a non-looping open animation holds back
				// the end of the open state.
				if( _ae.IsPlaying() == true && _guiState == eGuiState.open ){
					isEnd = false;
				}
			}
		}

		if( isEnd == true ){
			// Children are checked only once this object's own animation is done.
			isEnd = base.IsOpenEnd();
		}

		return isEnd;
	}

	/// <summary>
	/// 閉じ終わったかどうか.
	/// </summary>
	protected override bool IsCloseEnd()
	{
		bool isEnd = true;

		if( _ae == null ){
			return isEnd;
		}

		if( _closeIdx != -1 )
		{
			if( _ae.Loop == false ){
				if( _ae.IsPlaying() == true && _guiState == eGuiState.close ){
					isEnd = false;
				}
			}
		}

		if( isEnd == true ){
			isEnd = base.IsCloseEnd();
		}

		return isEnd;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void Init()
	{
		// The controller is initialised before base.Init, which may instantiate children, and
		// before its layers are looked up for child parenting.
		_ae.Init( true );

		base.Init();

		_playNo = -1;

		// レイヤーの親を設定する.
		for( int i=0; i<_childInfo.Length; i++ ){
			mt.ae.CmtAELayer layer = _ae.GetLayer( _childInfo[ i ].affectLayerNo );
			CguiAe childGuiAe = _childInfo[ i ].gui as CguiAe;
			if( childGuiAe != null ){
				// Each CguiAe child's controller follows the layer named by affectLayerNo, so the
				// child's animation is placed relative to that layer.
				childGuiAe.GetAe().SetParentLayer( layer );
			}
		}
	}

	/// <summary>
	/// 遅い更新.
	/// </summary>
	protected override void LateRun()
	{
		// Runs after the base late update so the layer colours read are those of this frame.
		base.LateRun();

		if( _fontCtrl != null ){
			for( int i=0; i<_fontCtrl.GetFontCount(); i++ ){
				// Fonts that have no matching parent layer index are left with their current
				// parent colour.
				if( _fontParentLayerIdx == null || i >= _fontParentLayerIdx.Length ){
					break;
				}

				CfontObject font = _fontCtrl.GetFontObject( i );
				mt.ae.CmtAELayer parentLayer = _ae.GetLayer( _fontParentLayerIdx[ i ] );
				if( font != null && parentLayer != null ){
					// The font is tinted with the composited colour of its parent layer, so fades
					// on that layer also fade the text.
					font.SetParentColor( parentLayer.GetComposition().color );
				}
			}
		}
	}
}
