using UnityEngine;

/// <summary>
/// カスタムGUIのスプライト用.
/// </summary>
public class CguiSprite : CguiObject
{
	/// <summary>
	/// スプライト描画用.
	/// </summary>
	[SerializeField]
	protected SpriteRenderer[]	_sr = null;

	protected Ctransform[]		_transform = null;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CguiSprite()
	{
	}

	/// <summary>
	/// 非表示.
	/// </summary>
	public override void Hide( bool hide )
	{
		// _sr must be set and all its entries non-null for this to work.
		for( int i=0; i<_sr.Length; i++ ){
			_sr[ i ].gameObject.SetActive( !hide );
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void Init()
	{
		base.Init();

		// Each slot in _transform matches the same index in _sr and is null where the sprite is
		// null or has no Ctransform.
		if( _sr != null && _sr.Length > 0 ){
			_transform = new Ctransform[ _sr.Length ];
			for( int i=0; i<_sr.Length; i++ ){
				if( _sr[ i ] != null ){
					_transform[ i ] = _sr[ i ].gameObject.GetComponent<Ctransform>();
				}
			}
		}
	}

	/// <summary>
	/// 終了.
	/// </summary>
	protected override void Term()
	{
		base.Term();
		_sr = null;
		_transform = null;
	}
}
