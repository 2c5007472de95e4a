using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// フォント表示シーン制御.
/// </summary>
public class CfontObject : MonoBehaviour
{
	[SerializeField]
	private Text				_text = null;
	[SerializeField]
	private Shadow				_shadow = null;
	[SerializeField]
	private Outline				_outline = null;
	[SerializeField]
	private CfontAlphaReflection _reflection = null;
	[SerializeField]
	private Vector3				_offs = Vector3.zero;

	private Transform			_transform = null;

	private eFontAnchor			_anchor;

	/// <summary>
	/// アンカーテーブル.
	/// </summary>
	private TextAnchor[] _anchorTable = new TextAnchor[]
	{
		TextAnchor.UpperLeft,
		TextAnchor.UpperCenter,
		TextAnchor.UpperRight,
		TextAnchor.MiddleLeft,
		TextAnchor.MiddleCenter,
		TextAnchor.MiddleRight,
		TextAnchor.LowerLeft,
		TextAnchor.LowerCenter,
		TextAnchor.LowerRight,
	};

	private Color				_fontColor = Color.white;
	private Color				_parentColor = Color.white;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CfontObject()
	{
	}

	/// <summary>
	/// テキスト文字列の設定.
	/// </summary>
	public void SetText( string text )
	{
		_text.text = text;
	}

	/// <summary>
	/// テキスト文字列の取得.
	/// </summary>
	public string GetText()
	{
		return _text.text;
	}

	/// <summary>
	/// シャドウの使用フラグの設定.
	/// </summary>
	public void SetShadow( bool enable )
	{
		_shadow.enabled = enable;
	}

	/// <summary>
	/// シャドウのオフセットの設定.
	/// </summary>
	public void SetShadowOffset( Vector2 ofs )
	{
		_shadow.effectDistance = ofs;
	}

	/// <summary>
	/// シャドウカラーの設定.
	/// </summary>
	public void SetShadowColor( Color color )
	{
		_shadow.effectColor = color;
	}

	/// <summary>
	/// アウトラインの使用フラグの設定.
	/// </summary>
	public void SetOutline( bool enable )
	{
		_outline.enabled = enable;
	}

	/// <summary>
	/// アウトラインのオフセットの設定.
	/// </summary>
	public void SetOutlineOffset( Vector2 ofs )
	{
		_outline.effectDistance = ofs;
	}

	/// <summary>
	/// アウトラインカラーの設定.
	/// </summary>
	public void SetOutlineColor( Color color )
	{
		_outline.effectColor = color;
	}

	/// <summary>
	/// アルファの反射の設定.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetAlphaReflection( bool enable )
	{
		if( enable == true ){
			// Init runs only when the effect is being switched on, before it is enabled.
			_reflection.Init();
		}
		_reflection.enabled = enable;
	}

	/// <summary>
	/// カラーの設定.
	/// </summary>
	public void SetColor( Color color )
	{
		_fontColor = color;
		// The shown colour is always font colour times parent colour; each setter keeps the other
		// factor, so either can change on its own.
		_text.color = _fontColor * _parentColor;
	}

	/// <summary>
	/// カラーの取得.
	/// </summary>
	public Color GetColor()
	{
		return _text.color;
	}

	/// <summary>
	/// 親カラーの設定.
	/// </summary>
	public void SetParentColor( Color color )
	{
		_parentColor = color;
		_text.color = _fontColor * _parentColor;
	}

	/// <summary>
	/// アンカーの設定.
	/// </summary>
	public void SetAnchor( eFontAnchor anchor )
	{
		_anchor = anchor;
		// The enum value is used as an index into the nine-entry table, so eFontAnchor must follow
		// the same order and have no value beyond 8.
		_text.alignment = _anchorTable[ (int)_anchor ];
	}

	/// <summary>
	/// アンカーの取得.
	/// </summary>
	public eFontAnchor GetAnchor( eFontAnchor anchor )
	{
		// The argument is ignored; the last anchor passed to SetAnchor is returned.
		return _anchor;
	}

	/// <summary>
	/// 幅の取得.
	/// </summary>
	public float GetWidth()
	{
		return _text.preferredWidth;
	}

	/// <summary>
	/// フォントサイズの設定.
	/// </summary>
	public void SetFontSize( float fontSize )
	{
		// Fractional sizes are truncated, so 12.9 becomes 12.
		_text.fontSize = (int)fontSize;
	}

	/// <summary>
	/// フォントサイズの取得.
	/// </summary>
	public float GetFontSize()
	{
		return _text.fontSize;
	}

	/// <summary>
	/// 行送りの設定.
	/// </summary>
	public void SetLineSpacing( float lineSpace )
	{
		// The stored value is already scaled by 1.85, so GetLineSpacing does not return the value
		// that was passed in; 1 becomes 1.85.
		_text.lineSpacing = lineSpace * 1.85f;	// 実寸サイズ換算.
	}

	/// <summary>
	/// 行送りの取得.
	/// </summary>
	public float GetLineSpacing()
	{
		return _text.lineSpacing;
	}

	/// <summary>
	/// 非表示（フォントだけ）.
	/// </summary>
	public void Hide( bool hide )
	{
		// Switches this whole GameObject on or off, which includes any other components on it.
		gameObject.SetActive( !hide );
	}

	/// <summary>
	/// リッチ状態の設定.
	/// </summary>
	public void SetRich( bool rich )
	{
		_text.supportRichText = rich;
	}

	/// <summary>
	/// ジオメトリによる整列の設定.
	/// </summary>
	public void SetAlignByGeometry( bool enable )
	{
		_text.alignByGeometry = enable;
	}

	/// <summary>
	/// 起動時に呼ばれる処理.
	/// </summary>
	private void Awake()
	{
		if( _text != null ){
			// The colour starts at white so the first SetColor or SetParentColor product starts
			// from a known value.
			_text.color = Color.white;
			_transform = _text.gameObject.transform;
			// _offs is applied once here; changing it later has no effect on position.
			_transform.localPosition = _offs;
		}
	}

	/// <summary>
	/// 初回動作時に呼ばれる処理.
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	private void Update()
	{
	}

	/// <summary>
	/// 後更新処理.
	/// </summary>
	private void LateUpdate()
	{
	}
}
