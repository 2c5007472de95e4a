/*
 * Parses one banner record from a CdataStruct byte block at the record's address. The first three
 * int32 slots hold offsets to NUL-terminated UTF-8 strings, and four plain int32 values follow at
 * +12 to +24. Parse returns false when the address is negative or there is no data. BitConverter
 * reads the values in the machine's byte order.
 */
using UnityEngine;
using System.Text;
using System;

public class ZDS_TBannerList {

	public string disp_start;
	public string address;
	public string disp_end;
	public int fileID;
	public int bannerID;
	public int disp_enable;
	public int order;

	public ZDS_TBannerList()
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

		// disp_start
		length = 0;
		// An offset of 0 or less leaves the field null. Otherwise the string runs to the first
		// zero byte or to the end of the data, and a zero-length string also becomes null.
		offset = BitConverter.ToInt32( data, addr);
		disp_start = null;
		if( offset > 0){
			for( int ii=offset ; ii<data.Length ; ii++){
				if( data[ii] == (byte)0){
					break;
				}
				++length;
			}
			if( length > 0){
				disp_start = Encoding.UTF8.GetString( data, offset, length);
			}
		}
		
		// address
		length = 0;
		offset = BitConverter.ToInt32( data, addr + 4);
		address = null;
		if( offset > 0){
			for( int ii=offset ; ii<data.Length ; ii++){
				if( data[ii] == (byte)0){
					break;
				}
				++length;
			}
			if( length > 0){
				address = Encoding.UTF8.GetString( data, offset, length);
			}
		}
		
		// disp_end
		length = 0;
		offset = BitConverter.ToInt32( data, addr + 8);
		disp_end = null;
		if( offset > 0){
			for( int ii=offset ; ii<data.Length ; ii++){
				if( data[ii] == (byte)0){
					break;
				}
				++length;
			}
			if( length > 0){
				disp_end = Encoding.UTF8.GetString( data, offset, length);
			}
		}

		// These four values are stored directly in the record, not behind offsets.
		fileID = BitConverter.ToInt32( data, addr + 12);
		bannerID = BitConverter.ToInt32( data, addr + 16);
		disp_enable = BitConverter.ToInt32( data, addr + 20);
		order = BitConverter.ToInt32( data, addr + 24);
		return true;
	}
}
