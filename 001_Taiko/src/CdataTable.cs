using System;
using UnityEngine;

/// <summary>
/// The data that ships with the game (Resources/data/dataTable): the local texts and the file list
/// that names the resource of each file id.
/// </summary>
public class CdataTable
{
	/// <summary>
	/// A local text.
	/// </summary>
	[Serializable]
	private class sLocalText
	{
		public string			key;
		public string			text;
	}

	/// <summary>
	/// The data file's shape.
	/// </summary>
	[Serializable]
	private class sData
	{
		public ZDS_TFileList	fileList;
		public ZDS_TFileList[]	files;
		public sLocalText[]		localText;
	}

	private const string		cDataPath = "data/dataTable";

	private static CdataTable	_instance = null;
	private sData				_data = null;

	/// <summary>
	/// The table, read on first use.
	/// </summary>
	public static CdataTable Instance
	{
		get {
			if( _instance == null ){
				_instance = new CdataTable();
				_instance.Load();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Reads the data file again.
	/// </summary>
	public void Load()
	{
		TextAsset text = Resources.Load<TextAsset>( cDataPath );
		_data = JsonUtility.FromJson<sData>( text.text );
		if( _data == null ){
			_data = new sData();
		}
	}

	/// <summary>
	/// A local text, or "" when it has none.
	/// </summary>
	public string GetLocalText( eLocalTextList id )
	{
		string key = id.ToString();
		for( int i=0; i<_data.localText.Length; i++ ){
			if( _data.localText[ i ].key == key ){
				return _data.localText[ i ].text;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The row of the file list itself: the common files that must be on the device.
	/// </summary>
	public ZDS_TFileList GetFileListList()
	{
		return _data.fileList;
	}

	/// <summary>
	/// The row of a file id; an id the list does not name is a sprite at "file/&lt;id&gt;".
	/// </summary>
	public ZDS_TFileList GetFile( int fileID )
	{
		if( _data.fileList != null && _data.fileList.fileID == fileID ){
			return _data.fileList;
		}
		for( int i=0; i<_data.files.Length; i++ ){
			if( _data.files[ i ].fileID == fileID ){
				return _data.files[ i ];
			}
		}
		ZDS_TFileList file = new ZDS_TFileList();
		file.fileID = fileID;
		file.path = "file/" + fileID;
		return file;
	}
}
