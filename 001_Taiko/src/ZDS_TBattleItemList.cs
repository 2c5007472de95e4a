/*
 * Parses one record from a CdataStruct byte block. The five int32 slots from +0 to +16 hold
 * offsets to NUL-terminated UTF-8 strings, and bitID is stored directly at +20. Each string is
 * read only when its offset is positive. It ends at the first zero byte or at the end of the data,
 * and an empty result stays null. Parse returns false when the address is negative or there is no
 * data.
 */
using UnityEngine;
using System.Text;
using System;

public class ZDS_TBattleItemList {
	public string tex_icon1;
	public string output;
	public string tex_icon2;
	public string tex_effect;
	public string tex_icon3;
	public int bitID;

	public ZDS_TBattleItemList()
	{
	}
	
	public bool Parse( CdataStruct ds, int index)
	{
		byte[] data = ds.GetDataBytes();
		int addr = ds.GetDataAddr( index);
		
		if (addr < 0 || data == null) {
			return false;
		}
		
		int offset, length;

		// Each field is set to null before it is read, so an object reused for another index does
		// not keep a string from an earlier record.
		tex_icon1 = null;
		offset = BitConverter.ToInt32( data, addr);
		if( offset > 0){
			length = 0;
			for( int ii=offset ; ii<data.Length ; ii++){
				if( data[ii] == (byte)0){
					break;
				}
				++length;
			}
			if( length > 0){
				tex_icon1 = Encoding.UTF8.GetString( data, offset, length);
			}
		}
		
		output = null;
		offset = BitConverter.ToInt32( data, addr + 4);
		if( offset > 0){
			length = 0;
			for( int ii=offset ; ii<data.Length ; ii++){
				if( data[ii] == (byte)0){
					break;
				}
				++length;
			}
			if( length > 0){
				output = Encoding.UTF8.GetString( data, offset, length);
			}
		}
		
		tex_icon2 = null;
		offset = BitConverter.ToInt32( data, addr + 8);
		if( offset > 0){
			length = 0;
			for( int ii=offset ; ii<data.Length ; ii++){
				if( data[ii] == (byte)0){
					break;
				}
				++length;
			}
			if( length > 0){
				tex_icon2 = Encoding.UTF8.GetString( data, offset, length);
			}
		}
		
		tex_effect = null;
		offset = BitConverter.ToInt32( data, addr + 12);
		if( offset > 0){
			length = 0;
			for( int ii=offset ; ii<data.Length ; ii++){
				if( data[ii] == (byte)0){
					break;
				}
				++length;
			}
			if( length > 0){
				tex_effect = Encoding.UTF8.GetString( data, offset, length);
			}
		}
		
		tex_icon3 = null;
		offset = BitConverter.ToInt32( data, addr + 16);
		if( offset > 0){
			length = 0;
			for( int ii=offset ; ii<data.Length ; ii++){
				if( data[ii] == (byte)0){
					break;
				}
				++length;
			}
			if( length > 0){
				tex_icon3 = Encoding.UTF8.GetString( data, offset, length);
			}
		}
		
		// This field is a plain value, not an offset.
		bitID = BitConverter.ToInt32( data, addr + 20);
		return true;
	}
}
