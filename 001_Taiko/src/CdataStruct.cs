using System;

/// <summary>
/// A data table image as the ZDS_* parsers read it. It starts with three 32-bit ints in native
/// byte order: the record count, the record size and the offset of the first record. The records
/// follow, and the zero-terminated UTF-8 strings they point at by offset from the image's start.
/// </summary>
public class CdataStruct
{
	private const int c_headerSize = 12;

	private byte[]	_data;
	private int		_num;
	private int		_size;
	private int		_top;

	/// <summary>
	/// Reads the header of the image; an image too short for it holds no records.
	/// </summary>
	public CdataStruct(byte[] data)
	{
		_data = data;
		if (data != null && data.Length >= c_headerSize) {
			_num = BitConverter.ToInt32(data, 0);
			_size = BitConverter.ToInt32(data, 4);
			_top = BitConverter.ToInt32(data, 8);
		}
	}

	/// <summary>The whole image.</summary>
	public byte[] GetDataBytes()
	{
		return _data;
	}

	/// <summary>Number of records.</summary>
	public int GetDataNum()
	{
		return _num;
	}

	/// <summary>
	/// Offset of record index in the image, or -1 when there is no such record.
	/// </summary>
	public int GetDataAddr(int index)
	{
		if (index < 0 || index >= _num) {
			return -1;
		}
		int addr = _top + index * _size;
		if (_data == null || addr < 0 || addr + _size > _data.Length) {
			return -1;
		}
		return addr;
	}
}
