using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads files by file id from Resources, as the data table's file list names them, and keeps them
/// while they are asked for: each Load is matched by an Unload.
/// </summary>
public class CresourceManager
{
	/// <summary>
	/// A file asked for.
	/// </summary>
	private class sFile
	{
		public ResourceRequest	request;
		public int				refCount;
		public bool				cancel;
	}

	private static CresourceManager	_instance = null;
	private Dictionary<int, sFile>	_file = new Dictionary<int, sFile>();

	/// <summary>
	/// The manager, made on first use.
	/// </summary>
	public static CresourceManager Instance
	{
		get {
			if( _instance == null ){
				_instance = new CresourceManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Starts loading a file, or counts one more use of it.
	/// </summary>
	public void Load( int fileID, bool async = false, bool stay = false, int priority = -1 )
	{
		sFile file;
		if( _file.TryGetValue( fileID, out file ) && !file.cancel ){
			file.refCount++;
			return;
		}
		ZDS_TFileList row = CdataTable.Instance.GetFile( fileID );
		file = new sFile();
		file.refCount = 1;
		file.request = Resources.LoadAsync( row.path, row.prefab ? typeof(GameObject) : typeof(Sprite) );
		_file[ fileID ] = file;
	}

	/// <summary>
	/// Counts one use of a file less, or, with all, every use; a file no longer used is let go.
	/// </summary>
	public void Unload( int fileID, bool all = false )
	{
		sFile file;
		if( !_file.TryGetValue( fileID, out file ) ){
			return;
		}
		file.refCount = all ? 0 : file.refCount - 1;
		if( file.refCount <= 0 ){
			_file.Remove( fileID );
		}
	}

	/// <summary>
	/// A loaded file, or null while it loads or when it was not asked for.
	/// </summary>
	public Object GetAsset( int fileID )
	{
		sFile file;
		if( !_file.TryGetValue( fileID, out file ) || file.cancel || !file.request.isDone ){
			return null;
		}
		return file.request.asset;
	}

	/// <summary>
	/// Whether a file is ready. With download set, a file that is not loading counts as ready when
	/// it is on the device, which every file of this build is; without, only its loading counts.
	/// </summary>
	public bool IsEnd( int fileID, bool download = true )
	{
		sFile file;
		if( !_file.TryGetValue( fileID, out file ) || file.cancel ){
			return true;
		}
		return file.request.isDone;
	}

	/// <summary>
	/// Whether every file asked for has loaded.
	/// </summary>
	public bool IsEnd( bool download )
	{
		foreach( sFile file in _file.Values ){
			if( !file.cancel && !file.request.isDone ){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Stops loading a file; it is let go.
	/// </summary>
	public void Cancel( int fileID )
	{
		sFile file;
		if( _file.TryGetValue( fileID, out file ) ){
			file.cancel = true;
			file.refCount = 0;
		}
	}

	/// <summary>
	/// Whether the loading of a file was stopped.
	/// </summary>
	public bool IsCancel( int fileID )
	{
		sFile file;
		return _file.TryGetValue( fileID, out file ) && file.cancel;
	}

	/// <summary>
	/// Reads the version data of the files on the device again: the file list.
	/// </summary>
	public void LoadVersionData()
	{
		CdataTable.Instance.Load();
	}
}
