/*
 * Reads a three-int32 record at the given address: groupID at +0, bitID at +4 and num at +8. It
 * returns false when the address is negative or there is no data.
 */
using UnityEngine;
using System;

public class ZDS_TBattleItemBox {

	public int groupID;
	public int bitID;
	public int num;

	public ZDS_TBattleItemBox()
	{
	}
	
	public bool Parse( CdataStruct ds, int index)
	{
		byte[] data = ds.GetDataBytes();
		int addr = ds.GetDataAddr( index);
		
		if (addr < 0 || data == null) {
			return false;
		}

		groupID = BitConverter.ToInt32( data, addr);
		bitID = BitConverter.ToInt32( data, addr + 4);
		num = BitConverter.ToInt32( data, addr + 8);
		return true;
	}
}
