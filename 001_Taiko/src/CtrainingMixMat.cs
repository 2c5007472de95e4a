/*
 * Holds one material entry: its display name, item and element ids, icon, held and used counts, a
 * value and an order number, as plain get/set properties with no checks.
 */
using UnityEngine;

// 既に持っている素材と個数をまとめるクラス.
public class CtrainingMixMat {
    private string _name;
    private long _itemId;
    private long _elementID;
    private Sprite _icon;
    private int _haveCnt;
    private int _useCnt;
    private int _value;
    private int _orderNo;

    // プロパティ.
    public string name { get { return _name; } set { _name = value; } }
    public long itemId { get { return _itemId; } set { _itemId = value; } }
    public long elementID { get { return _elementID; } set { _elementID = value; } }
    public Sprite icon { get { return _icon; } set { _icon = value; } }
    public int haveCnt { get { return _haveCnt; } set { _haveCnt = value; } }
    public int useCnt { get { return _useCnt; } set { _useCnt = value; } }
    public int value { get { return _value; } set { _value = value; } }
    public int orderNo { get { return _orderNo; } set { _orderNo = value; } }
}
