using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A queue of entries, each a set of file ids, of which the ones from the current entry on are
/// kept loaded through CresourceManager: as many as the load number, wrapping round with repeat.
/// </summary>
public class CloadManager
{
	private static CloadManager	_instance = null;

	private List<int[]>			_entry = new List<int[]>();
	private List<bool>			_loaded = new List<bool>();
	private int					_loadNum = 0;
	private bool				_unloadOut = false;
	private int					_current = 0;
	private bool				_start = false;
	private bool				_repeat = false;

	/// <summary>
	/// The manager, made on first use.
	/// </summary>
	public static CloadManager Instance
	{
		get {
			if( _instance == null ){
				_instance = new CloadManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Adds an entry of file ids at the end of the queue.
	/// </summary>
	public void AddFileID( params int[] fileID )
	{
		_entry.Add( fileID );
		_loaded.Add( false );
		Refresh();
	}

	/// <summary>
	/// Sets how many entries from the current one are kept loaded; with unloadOut, entries outside
	/// them are let go.
	/// </summary>
	public void InitSetLoadNum( int num, bool unloadOut = false )
	{
		_loadNum = num;
		_unloadOut = unloadOut;
		Refresh();
	}

	/// <summary>
	/// Starts loading.
	/// </summary>
	public void StartLoad()
	{
		_start = true;
		Refresh();
	}

	/// <summary>
	/// Stops loading; what is loaded stays.
	/// </summary>
	public void Stop()
	{
		_start = false;
	}

	/// <summary>
	/// Sets the current entry.
	/// </summary>
	public void SetCurrent( int current )
	{
		if( _current == current ){
			return;
		}
		_current = current;
		Refresh();
	}

	/// <summary>
	/// Sets whether the loaded entries wrap round past the end of the queue.
	/// </summary>
	public void SetRepeat( bool repeat )
	{
		_repeat = repeat;
		Refresh();
	}

	/// <summary>
	/// A loaded file of an entry, or null.
	/// </summary>
	public Object GetAsset( int entry, int no = 0 )
	{
		if( entry < 0 || entry >= _entry.Count || !_loaded[ entry ] || no < 0 || no >= _entry[ entry ].Length ){
			return null;
		}
		return CresourceManager.Instance.GetAsset( _entry[ entry ][ no ] );
	}

	/// <summary>
	/// Lets go of every loaded file and empties the queue.
	/// </summary>
	public void Unload()
	{
		for( int i=0; i<_entry.Count; i++ ){
			UnloadEntry( i );
		}
		_entry.Clear();
		_loaded.Clear();
	}

	/// <summary>
	/// Empties the queue and the settings.
	/// </summary>
	public void Clear()
	{
		Unload();
		_loadNum = 0;
		_unloadOut = false;
		_current = 0;
		_start = false;
		_repeat = false;
	}

	/// <summary>
	/// Loads the entries from the current one on, and lets go of the others when asked to.
	/// </summary>
	private void Refresh()
	{
		if( !_start || _entry.Count == 0 ){
			return;
		}
		bool[] inside = new bool[ _entry.Count ];
		for( int i=0; i<_loadNum && i<_entry.Count; i++ ){
			int entry = _current + i;
			if( _repeat ){
				entry = ((entry % _entry.Count) + _entry.Count) % _entry.Count;
			}
			if( entry >= 0 && entry < _entry.Count ){
				inside[ entry ] = true;
			}
		}
		for( int i=0; i<_entry.Count; i++ ){
			if( inside[ i ] && !_loaded[ i ] ){
				for( int j=0; j<_entry[ i ].Length; j++ ){
					CresourceManager.Instance.Load( _entry[ i ][ j ], true );
				}
				_loaded[ i ] = true;
			}else if( !inside[ i ] && _unloadOut ){
				UnloadEntry( i );
			}
		}
	}

	private void UnloadEntry( int entry )
	{
		if( !_loaded[ entry ] ){
			return;
		}
		for( int j=0; j<_entry[ entry ].Length; j++ ){
			CresourceManager.Instance.Unload( _entry[ entry ][ j ] );
		}
		_loaded[ entry ] = false;
	}
}
