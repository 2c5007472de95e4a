using System;

/// <summary>
/// A row of the file list: the Resources path that a file id names, and whether it is a prefab
/// (otherwise a sprite).
/// </summary>
[Serializable]
public class ZDS_TFileList
{
	public int					fileID;
	public string				path;
	public bool					prefab;
}
