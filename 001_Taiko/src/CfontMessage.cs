using UnityEngine;

/// <summary>
/// ステートテキスト制御.
/// </summary>
public class CfontMessage : MonoBehaviour
{
	[SerializeField]
	protected CfontObject		_font = null;		// フォントオブジェクト.
	[SerializeField]
	protected string			_text = null;		// 文字列.
	[SerializeField]
	protected int				_intervalMS = 0;	// インターバル(ミリ秒).

	protected eState			_state = eState.None;	// ステート.
	protected int				_msCnt = 0;				// ミリ秒加算カウンタ.
	protected int				_lenCnt = 0;			// 文字長カウンタ.
	protected bool				_pause = false;			// ポーズフラグ.
	protected bool				_isLenUpdate = false;	// 文字長更新フラグ.

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CfontMessage()
	{
	}

	/// <summary>
	/// フォント情報の設定.
	/// </summary>
	public void SetFontObject( CfontObject fontObj )
	{
		_font = fontObj;
	}

	/// <summary>
	/// フォント情報の取得.
	/// </summary>
	public CfontObject GetFontObject()
	{
		return _font;
	}

	/// <summary>
	/// 文字列の設定.
	/// </summary>
	public void SetText( string text )
	{
		_text = text;
	}

	/// <summary>
	/// 文字列の取得.
	/// </summary>
	public string GetText()
	{
		return _text;
	}

	/// <summary>
	/// 更新間隔(ミリ秒)の設定.
	/// </summary>
	public void SetIntervalMS( int ms )
	{
		_intervalMS = ms;
	}

	/// <summary>
	/// 更新間隔(ミリ秒)の取得.
	/// </summary>
	public int GetIntervalMS()
	{
		return _intervalMS;
	}

	/// <summary>
	/// 起動時に呼ばれる処理.
	/// </summary>
	private void Awake()
	{
		Init();
	}

	/// <summary>
	/// 初回動作時に呼ばれる処理.
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// 破棄時に呼ばれる処理.
	/// </summary>
	private void OnDestroy()
	{
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	private void Update()
	{
		Run();
	}

	/// <summary>
	/// 後更新処理.
	/// </summary>
	private void LateUpdate()
	{
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected void Init()
	{
		_state = eState.None;	// ステート.
		_msCnt = 0;				// ミリ秒加算カウンタ.
		_lenCnt = 0;			// 文字長カウンタ.
		_pause = false;			// ポーズフラグ.
		_isLenUpdate = false;	// 文字長更新フラグ.
	}

	/// <summary>
	/// タグリスト.
	/// </summary>
	protected static string[] cTagStr = { "<b>", "</b>", "<i>", "</i>", "<size", "</size>", "<color", "</color>" };

	/// <summary>
	/// 実行処理.
	/// </summary>
	protected void Run()
	{
		// _isLenUpdate is cleared every frame, so IsLengthUpdate is true only during the frame in
		// which the count grew.
		float update = Ctime.GetUpdate();
		_isLenUpdate = false;

		switch( _state ){
			case eState.Calc:
				if( _pause == false ){
					// Frame time is truncated to whole milliseconds before being added, so at 60
					// fps about 16 ms is counted per frame and the fraction is lost.
					_msCnt += (int)(update * 1000f);

					int oldLenCnt = _lenCnt;
					// Characters shown so far are the whole intervals elapsed, e.g. 350 ms at a
					// 100 ms interval gives 3. An interval of zero or less is not guarded here, so
					// Play needs a positive _intervalMS.
					_lenCnt = _msCnt / _intervalMS;

					// The font text is only rewritten when the count grows, so frames that add no
					// character leave it untouched.
					if( _lenCnt > oldLenCnt ){
						_isLenUpdate = true;
						string txt = Clipping( _text, _lenCnt );
						if( _font != null ){
							_font.SetText( txt );
						}

						// Finishes once the clipped string has the full length, which only happens
						// after every visible character is let through.
						if( txt.Length >= _text.Length ){
							_state = eState.End;
						}
					}
				}
				break;
		}
	}

	/// <summary>
	/// タグなしで、一定文字数までクリッピング.
	/// タグ描画する場合は、<b> |4 最後の４文字は表示されます </b> で終わること.
	/// </summary>
	protected string Clipping( string text, int len )
	{
		string txt = text;
		int txtCnt = 0;
		int plen = 0;
		while( txtCnt < txt.Length ){	// テキストLOOP.
			string rest = txt.Substring( txtCnt );
			bool isTag = false;
			for( int i=0; i<cTagStr.Length; i++ ){	// タグチェック.
				if( rest.StartsWith( cTagStr[i] ) ){
					isTag = true;
					break;
				}
			}
			if( isTag ){	// タグ.
				// A tag with no closing '>' swallows the rest of the string.
				int tagCnt = rest.IndexOf( ">" ) + 1;
				if( tagCnt <= 0 ){
					tagCnt = rest.Length;
				}
				txtCnt += tagCnt;
			}else{	// 文字.
				// Searching from txtCnt + 1 makes a '<' that does not open a listed tag count as
				// one visible character.
				int srchCnt = txt.IndexOf( "<", txtCnt + 1 );
				if( srchCnt < 0 ){
					srchCnt = txt.Length;
				}

				if( plen < len ){	// マタギ可能.
					if( (len - plen) < (srchCnt - txtCnt) ){	// バッファー越え.
						int addCnt = len - plen;
						plen += addCnt;
						txtCnt += addCnt;
					}else{	// バッファー以下.
						int addCnt = srchCnt - txtCnt;
						plen += addCnt;
						txtCnt += addCnt;
					}
				}else{	// またげない.
					// Past the limit, the run of text up to the next '<' is removed and txtCnt
					// stays put, so the next pass lands on the tag that follows.
					txt = txt.Remove( txtCnt, srchCnt - txtCnt );
				}
			}
		}

		return txt;
	}

	/// <summary>
	/// 再生.
	/// </summary>
	public void Play()
	{
		// An empty or null text goes straight to the End state and sets the font text to empty.
		if( string.IsNullOrEmpty( _text ) == false ){
			_state = eState.Calc;
			_msCnt = 0;
			_lenCnt = 0;
			_pause = false;
			_isLenUpdate = false;
		}else{
			Skip();
		}
	}

	/// <summary>
	/// 飛ばし.
	/// </summary>
	public void Skip()
	{
		_state = eState.End;
		if( _font != null ){
			if( string.IsNullOrEmpty( _text ) == false ){
				_font.SetText( _text );
			}else{
				_font.SetText( string.Empty );
			}
		}
	}

	/// <summary>
	/// クリア.
	/// </summary>
	public void Clear()
	{
		_state = eState.None;
		if( _font != null ){
			_font.SetText( string.Empty );
		}
	}

	/// <summary>
	/// 再生中かどうかの取得.
	/// </summary>
	public bool IsPlaying()
	{
		return _state == eState.Calc;
	}

	/// <summary>
	/// 表示完了かどうかの取得.
	/// </summary>
	public bool IsEnd()
	{
		return _state == eState.End;
	}

	/// <summary>
	/// ポーズの設定.
	/// </summary>
	public bool Pause
	{
		set
		{
			_pause = value;
		}
		get
		{
			return _pause;
		}
	}

	/// <summary>
	/// 文字長が更新されたかどうかの取得.
	/// </summary>
	public bool IsLengthUpdate()
	{
		return _isLenUpdate;
	}

	/// 現在文字長の取得.
	public int GetNowLength()
	{
		return _lenCnt;
	}

	/// <summary>
	/// ステート.
	/// </summary>
	protected enum eState
	{
		None = 0,
		Calc,
		End,
	}
}
