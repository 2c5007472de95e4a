using UnityEngine;

/// <summary>
/// A scrolled list: the children from m_startScrChildIdx to m_endScrChildIdx are the rows on show,
/// recycled as the list scrolls, m_dispObjColumn objects to a row. Offset is how far the list is
/// scrolled; the pad given by SetScrollPad drags and flicks it.
/// </summary>
public class CguiScrollBase : CguiAe
{
	/// <summary>
	/// Whether rows follow one another down or across.
	/// </summary>
	public enum eScrollType
	{
		vertical,
		horizontal,
	}

	/// <summary>
	/// The size of each object; the scroll goes by these sizes.
	/// </summary>
	protected struct sObjectInfo
	{
		public Vector2			size;
	}

	/// <summary>
	/// Speed, in pixels a second, of a flick at full power, and the share of it kept each second.
	/// </summary>
	private const float			cFlickSpeed = 3000f;
	private const float			cFlickKeep = 0.05f;

	protected eScrollType		m_objScrType = eScrollType.vertical;
	protected int				m_dispObjColumn = 1;		// Objects to a row.
	protected int				m_dispObjRow = 1;			// Rows on show.
	protected int				m_startScrChildIdx = 0;		// First row child.
	protected int				m_endScrChildIdx = 0;		// Last row child.
	protected bool				m_duplicateChild = false;	// The row children are copies of one.
	protected Vector2			m_objSize = Vector2.one;	// Size of an object.
	protected Vector3			m_initObjPos = Vector3.zero;	// Position of the first row.
	protected int				m_scrStartDragOfsX = 0;		// Drag that starts a scroll, across.
	protected int				m_scrStartDragOfsY = 0;		// Drag that starts a scroll, down.
	protected int				m_startSetBtn = 0;			// Rows kept above the first row on show.
	protected float				m_ofsScrEnd = 0f;			// Scroll allowed past the end.
	protected CbuttonCtrl		m_pad = null;				// The pad that drags the list.

	protected sObjectInfo[]		_objectInfo = new sObjectInfo[ 0 ];

	private CguiScrollBarBase	_scrollBar = null;
	private int					_objNum = 0;
	private float				_offset = 0f;
	private float				_velocity = 0f;
	private bool				_drag = false;
	private bool				_dragStart = false;
	private Vector2				_dragPos;
	private float				_dragOffset;
	private float				_autoScrTime = -1f;
	private float				_idleTime = 0f;
	private int					_topIdx = int.MinValue;

	/// <summary>
	/// How far the list is scrolled.
	/// </summary>
	public float Offset
	{
		get { return _offset; }
		set { _offset = value; }
	}

	/// <summary>
	/// The number of objects in the list.
	/// </summary>
	public int ObjNum
	{
		get { return _objNum; }
	}

	/// <summary>
	/// Sets the number of objects, each of the standard size.
	/// </summary>
	public virtual void InitSetObjectNum( int num )
	{
		_objNum = num;
		_objectInfo = new sObjectInfo[ num ];
		for( int i=0; i<num; i++ ){
			_objectInfo[ i ].size = m_objSize;
		}
		_velocity = 0f;
		_topIdx = int.MinValue;
	}

	/// <summary>
	/// Sets the pad that drags the list.
	/// </summary>
	public void SetScrollPad( CbuttonCtrl pad )
	{
		m_pad = pad;
	}

	/// <summary>
	/// Whether the list is moving: dragged, flicked or scrolling by itself.
	/// </summary>
	public bool IsScroll()
	{
		return _drag || _velocity != 0f;
	}

	/// <summary>
	/// Sets the bar that shows the scroll.
	/// </summary>
	protected void SetScrollBar( CguiObject scrollBar )
	{
		_scrollBar = scrollBar as CguiScrollBarBase;
	}

	/// <summary>
	/// Sets the seconds without a touch after which the list scrolls on by itself; below 0, never.
	/// </summary>
	protected void SetAutoScrTime( float time )
	{
		_autoScrTime = time;
		_idleTime = 0f;
	}

	/// <summary>
	/// The number of the first object of the row at the top for an offset; rows kept above the
	/// first row on show come before it.
	/// </summary>
	protected int GetOfsBtnIdx( float offset )
	{
		int row = 0;
		float pos = 0f;
		if( offset < 0f ){
			row = Mathf.FloorToInt( offset / RowSize( 0 ) );
		}else{
			while( row < RowNum() && pos + RowSize( row ) <= offset ){
				pos += RowSize( row );
				row++;
			}
			if( row >= RowNum() ){
				row += Mathf.FloorToInt( (offset - pos) / RowSize( row ) );
			}
		}
		return (row - m_startSetBtn) * m_dispObjColumn;
	}

	/// <summary>
	/// The offset that brings the row of an object to the top.
	/// </summary>
	protected float GetHeightToIndexInfo( int idx )
	{
		float offset = 0f;
		int row = idx / Mathf.Max( 1, m_dispObjColumn );
		for( int i=0; i<row && i<RowNum(); i++ ){
			offset += RowSize( i );
		}
		return Mathf.Clamp( offset, 0f, MaxOffset() );
	}

	/// <summary>
	/// Places the rows for the offset, and shows the objects that are in the list.
	/// </summary>
	protected void UpdateSetInfo()
	{
		UpdateScroll( _offset, true );
	}

	/// <summary>
	/// Scrolls to an offset within the list's range and places the rows; with menu set, the rows'
	/// contents are renewed when the row at the top changes.
	/// </summary>
	protected void UpdateScroll( float offset, bool menu )
	{
		_offset = Mathf.Clamp( offset, 0f, MaxOffset() );

		int top = GetOfsBtnIdx( _offset );
		float rowStart = 0f;
		for( int i=0; i<top / Mathf.Max( 1, m_dispObjColumn ) + m_startSetBtn && i<RowNum(); i++ ){
			rowStart += RowSize( i );
		}
		float frac = _offset - rowStart;
		Vector3 ofsVec = m_initObjPos;
		if( m_objScrType == eScrollType.vertical ){
			ofsVec.y += frac;
		}else{
			ofsVec.x -= frac;
		}

		for( int childIdx=m_startScrChildIdx; childIdx<=m_endScrChildIdx && childIdx<_childInfo.Length; childIdx++ ){
			int slot = childIdx - m_startScrChildIdx;
			int row = slot / m_dispObjColumn - m_startSetBtn;
			int column = slot % m_dispObjColumn;
			CguiObject gui = _childInfo[ childIdx ].gui;
			Vector3 pos = ofsVec;
			if( m_objScrType == eScrollType.vertical ){
				pos.x += column * m_objSize.x;
				pos.y -= row * m_objSize.y;
			}else{
				pos.x += row * m_objSize.x;
				pos.y -= column * m_objSize.y;
			}
			gui.SetPositionXY( pos );
			UpdateChildColor( childIdx, ofsVec );

			int idx = top + slot;
			bool disp = idx >= 0 && idx < _objNum;
			if( disp != gui.gameObject.activeSelf ){
				UpdateChildDisp( childIdx, disp );
			}
		}

		if( _scrollBar != null ){
			float max = MaxOffset();
			_scrollBar.SetScrollRate( max > 0f ? _offset / max : 0f, IsScroll() );
		}

		if( top != _topIdx ){
			_topIdx = top;
			if( menu ){
				UpdateMenuIdx();
			}
		}
	}

	/// <summary>
	/// Renews the rows' contents for the objects now at the top.
	/// </summary>
	protected virtual void UpdateMenuIdx()
	{
	}

	/// <summary>
	/// Shows or hides a row child.
	/// </summary>
	protected virtual void UpdateChildDisp( int childIdx, bool isDisp )
	{
		_childInfo[ childIdx ].gui.gameObject.SetActive( isDisp );
	}

	/// <summary>
	/// Sets a row child's colour for the scroll: ofsVec is the first row's position.
	/// </summary>
	protected virtual void UpdateChildColor( int childIdx, Vector3 ofsVec )
	{
	}

	/// <summary>
	/// Called when a drag starts to move the list.
	/// </summary>
	protected virtual void CalcStartMove()
	{
	}

	protected override void Run()
	{
		base.Run();

		float delta = Ctime.GetUpdate();
		float offset = _offset;
		bool touched = UpdatePad( ref offset );

		if( !_drag && _velocity != 0f ){
			offset += _velocity * delta;
			_velocity *= Mathf.Pow( cFlickKeep, delta );
			if( Mathf.Abs( _velocity ) < 1f || offset <= 0f || offset >= MaxOffset() ){
				_velocity = 0f;
			}
		}

		_idleTime = touched ? 0f : _idleTime + delta;
		if( _autoScrTime >= 0f && _idleTime >= _autoScrTime && !_drag && offset < MaxOffset() ){
			// Scrolls on by one row a second.
			offset += RowSize( 0 ) * delta;
		}

		UpdateScroll( offset, true );
	}

	/// <summary>
	/// Follows the pad: a drag past the start distance moves the list, a release flicks it. True
	/// while the pad is touched.
	/// </summary>
	private bool UpdatePad( ref float offset )
	{
		if( m_pad == null ){
			_drag = false;
			return false;
		}
		bool vertical = m_objScrType == eScrollType.vertical;
		if( m_pad.ChangeButtonState( eButtonState.select ) ){
			_dragStart = true;
			_dragPos = m_pad.GetTouchPosition();
			_dragOffset = _offset;
			_velocity = 0f;
		}
		if( m_pad.GetButtonState() == eButtonState.select ){
			Vector2 move = m_pad.GetTouchPosition() - _dragPos;
			if( !_drag && _dragStart &&
				(vertical ? Mathf.Abs( move.y ) >= m_scrStartDragOfsY : Mathf.Abs( move.x ) >= m_scrStartDragOfsX) &&
				move != Vector2.zero ){
				_drag = true;
				CalcStartMove();
			}
			if( _drag ){
				offset = _dragOffset + (vertical ? move.y : -move.x);
			}
			return true;
		}
		if( _dragStart ){
			_dragStart = false;
			_drag = false;
			Vector2 dir = m_pad.GetDir();
			_velocity = (vertical ? dir.y : -dir.x) * m_pad.GetPow() * cFlickSpeed;
		}
		return false;
	}

	/// <summary>
	/// The number of rows of objects.
	/// </summary>
	private int RowNum()
	{
		int column = Mathf.Max( 1, m_dispObjColumn );
		return (_objNum + column - 1) / column;
	}

	/// <summary>
	/// The size of a row along the scroll: that of its first object, or the standard size.
	/// </summary>
	private float RowSize( int row )
	{
		Vector2 size = m_objSize;
		int idx = row * Mathf.Max( 1, m_dispObjColumn );
		if( idx >= 0 && idx < _objectInfo.Length ){
			size = _objectInfo[ idx ].size;
		}
		float length = m_objScrType == eScrollType.vertical ? size.y : size.x;
		return length > 0f ? length : 1f;
	}

	/// <summary>
	/// The furthest the list scrolls: the rows that do not fit, and the allowance past the end.
	/// </summary>
	private float MaxOffset()
	{
		float length = 0f;
		for( int i=0; i<RowNum(); i++ ){
			length += RowSize( i );
		}
		float shown = m_dispObjRow * RowSize( 0 );
		return Mathf.Max( 0f, length - shown ) + (length > shown ? m_ofsScrEnd : 0f);
	}
}
