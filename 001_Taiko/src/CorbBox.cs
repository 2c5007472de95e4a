/*
 * Keeps orb entries in a single CsortBox instance that Initialize creates once and Terminate
 * destroys and releases; Instance returns null outside that span. Each CorbParam pairs a unique ID
 * with an orb ID. Entries are keyed by the ID passed to AddParam and ordered only by unique ID.
 */
using elrinex.entity;
using UnityEngine;

public class CorbParam
{
    private long _uniqueID;
    private long _orbID;

    public CorbParam()
    {
    }

    public long uniqueID
    {
        set { _uniqueID = value; }
        get { return _uniqueID; }
    }

    public long orbID
    {
        set { _orbID = value; }
        get { return _orbID; }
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

public class CorbBox : CsortBox<CorbParam>
{
    public enum eSort {
        non = -1,
        id,
    }

    private static CorbBox _orbBox;

    public CorbBox ()
    {
    }

    public static CorbBox Instance {
        get { return _orbBox; }
    }

    public static void Initialize()
    {
        // A repeat call while the instance exists does nothing, so Create runs once per cycle.
        if (_orbBox == null) {
            _orbBox = new CorbBox();
            _orbBox.Create();
        }
    }

    public static void Terminate()
    {
        if (_orbBox != null) {
            _orbBox.Destroy();
            _orbBox = null;
        }
    }

    public override void Create()
    {
        base.Create();
    }

    public override void AddParam(CorbParam param, long orbId)
    {
        base.AddParam(param, orbId);
    }

    public void FullOpen()
    {
    }

    protected override int CompareSort(CorbParam param1, CorbParam param2, int sortType)
    {
        // Any sort type besides id, including non, leaves the result at 0, so the two entries
        // compare as equal.
        int result = 0;
        
        //比較処理
        switch ( (eSort)sortType ) {
        case eSort.id:
            result = param1.uniqueID.CompareTo(param2.uniqueID);
            break;
        }

        return result;
    }

}
