/*
 * Holds gift entries in a single CsortBox instance. Initialize creates the instance and calls
 * Create on it once, and Instance hands it out. Terminate destroys the instance and clears the
 * reference, so a later Initialize builds a fresh one. Each CgiftParam carries a unique ID, a gift
 * ID and a count, and sorting compares entries by unique ID.
 */
using elrinex.entity;
using UnityEngine;
using System;

public class CgiftParam
{
    private long _uniqueID;
    private int _giftID;
    private int _count;

    public CgiftParam()
    {
    }

    public long uniqueID
    {
        set { _uniqueID = value; }
        get { return _uniqueID; }
    }

    public int giftID
    {
        set { _giftID = value; }
        get { return _giftID; }
    }

    public int count
    {
        set { _count = value; }
        get { return _count; }
    }

    public static bool IsParam(long id)
    {
        return false;
    }

    public static GiftData GetParam(long id)
    {
        return null;
    }

    public static void AddParam(long id, GiftData data)
    {
    }
}

public class CgiftBox : CsortBox<CgiftParam>
{
    public enum eType {
        key = 1,
        greadSuccess,
        rare,
        rainbow
    }

    public enum eSort {
        non = -1,
        id,
    }

    /// <summary>
    /// This is null until Initialize runs and again after Terminate, so Instance returns null
    /// outside that span.
    /// </summary>
    private static CgiftBox _giftBox;

    public CgiftBox ()
    {
    }

    public static CgiftBox Instance {
        get { return _giftBox; }
    }

    public static void Initialize()
    {
        if (_giftBox == null) {
            _giftBox = new CgiftBox();
            _giftBox.Create();
        }
    }

    public static void Terminate()
    {
        if (_giftBox != null) {
            _giftBox.Destroy();
            _giftBox = null;
        }
    }

    public override void Create()
    {
        base.Create();
    }

    public override void AddParam(CgiftParam param, long giftId)
    {
        base.AddParam(param, giftId);
    }

    public void FullOpen()
    {
    }

    protected override int CompareSort(CgiftParam param1, CgiftParam param2, int sortType)
    {
        // The result stays 0 for any sort type other than id, including non, so such entries
        // compare as equal.
        int ret = 0;
        
        //比較処理
        switch ( (eSort)sortType ) {
        case eSort.id:
            ret = param1.uniqueID.CompareTo(param2.uniqueID);
            break;
        }

        return ret;
    }

}
