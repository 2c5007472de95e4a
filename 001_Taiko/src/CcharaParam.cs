/*
 * Holds one character's data as plain get/set properties, plus computed stats that add ability
 * bonuses to the base values. Each of charaStr, charaCoopStr, charaHp and charaDef sums the stored
 * base value and a bonus from CabilityManager.GetTypeValue for the matching type and _abilityID.
 * The sum is recomputed on every read.
 */
using UnityEngine;
using System;

// キャラパラメータ
[System.Serializable]
public class CcharaParam
{
    /// <summary>
    /// Read as the sort key for CcharaBox's id order, stored as the selected box entry, and
    /// compared against deck unit charaNo to mark characters in use.
    /// </summary>
    private long _uniqueID;
    /// <summary>
    /// Matched by CcharaBox.CheckChara, and passed with the level to the GUI row.
    /// </summary>
    private int _charaID;
    private string _name;           // ananymous use.
    private string _kana;           // ananymous use.
    private uint _exp;
    private int _lv;
    private int _costumeID;
    private long _userCostumeID;
    private int _hp;
    /// <summary>
    /// charaStr reads index 0 and charaCoopStr reads index 1, so the array needs two elements
    /// before either is read.
    /// </summary>
    private int[] _str;             //!<0:shot 1:coop
    private int _def;
    /// <summary>
    /// Looked up in the element master to pick the element icon file.
    /// </summary>
    private int _elementID;
    private int[] _element;
    private int _trust;             //!<パートナーの親密度を追加
    private int _res_game;
    /// <summary>
    /// Loaded as the character icon sprite in the box.
    /// </summary>
    private int _res_icon;
    private int _res_status;
    private int _res_cutin;
    private int _res_training;
    private int _res_name;
    private int _res_frame;         //!<ふち取りリソース
    private int _motivation;        //!<モチベーション
    private bool _favorite;
    private long _giftId;           //!<贈り物ID
    /// <summary>
    /// DateTime is a struct; until set, it holds DateTime.MinValue.
    /// </summary>
    private DateTime _giftendEffectTime;   //!<贈り物の有効終了日
    /// <summary>
    /// Passed unchanged to GetTypeValue by all four bonus properties.
    /// </summary>
    private int[] _abilityID;
    /// <summary>
    /// Fields keep their defaults here: arrays and strings start null, and numbers start at 0.
    /// </summary>
    public CcharaParam()
    {

    }

    public long uniqueID
    {
        get { return _uniqueID; } set { _uniqueID = value; }
    }

    public int charaID
    {
        get { return _charaID; }
        set { _charaID = value; }
    }

    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string kana
    {
        get { return _kana; }
        set { _kana = value; }
    }

    public uint exp
    {
        get { return _exp; } set { _exp = value; }
    }

    public int lv
    {
        get { return _lv; }
        set { _lv = value; }
    }

    public int costumeID
    {
        get { return _costumeID; }
        set { _costumeID = value; }
    }

    /// <summary>
    /// コスチュームのユニークID
    /// </summary>
    public long userCostumeID
    {
        get { return _userCostumeID; }
        set { _userCostumeID = value; }
    }

    public int hp
    {
        get { return _hp; } set { _hp = value; }
    }

    public int[] str
    {
        get { return _str; } set { _str = value; }
    }

    public int def
    {
        get { return _def; }
        set { _def = value; }
    }

    public int elementID
    {
        get { return _elementID; } set { _elementID = value; }
    }

    public int[] element
    {
        get { return _element; } set { _element = value; }
    }

    public int trust
    {
        get { return _trust; }
        set { _trust = value; }
    }

    public int res_game
    {
        get { return _res_game; } set { _res_game = value; }
    }

    public int res_icon
    {
        get { return _res_icon; }
        set { _res_icon = value; }
    }

    public int res_status
    {
        get { return _res_status; } set { _res_status = value; }
    }

    public int res_cutin
    {
        get { return _res_cutin; } set { _res_cutin = value; }
    }

    public int res_training
    {
        get { return _res_training; } set { _res_training = value; }
    }

    public int res_name
    {
        get { return _res_name; } set { _res_name = value; }
    }

    public int res_frame
    {
        get { return _res_frame; } set { _res_frame = value; }
    }

    public int motivation
    {
        get { return _motivation; } set { _motivation = value; }
    }

    public bool favorite
    {
        get { return _favorite; }
        set { _favorite = value; }
    }

    public long giftID
    {
        get { return _giftId; } set { _giftId = value; }
    }

    public DateTime giftendEffectTime
    {
        get { return _giftendEffectTime; } set { _giftendEffectTime = value; }
    }

    public int[] abilityID
    {
        get { return _abilityID; } set { _abilityID = value; }
    }

    /// <summary>
    /// キャラの攻撃力 + スキル加算分
    /// </summary>
    public int charaStr
    {
        get
        {
            // For example, with _str = {120, 80} and a str_shot bonus of 15, this returns 135.
            return _str[0] + addAbilityStr;
        }
    }

    /// <summary>
    /// スキル加算分
    /// </summary>
    public int addAbilityStr
    {
        get
        {
            return CabilityManager.GetTypeValue(CabilityManager.eType.str_shot, _abilityID);
        }
    }

    /// <summary>
    /// キャラの支援攻撃力 + スキル加算分
    /// </summary>
    public int charaCoopStr
    {
        get
        {
            // Uses the support bonus type, str_support, not str_shot.
            return _str[1] + addAbilityCoopStr;
        }
    }

    /// <summary>
    /// スキル加算分
    /// </summary>
    public int addAbilityCoopStr
    {
        get
        {
            return CabilityManager.GetTypeValue(CabilityManager.eType.str_support, _abilityID);
        }
    }

    /// <summary>
    /// キャラのHP + スキル加算分
    /// </summary>
    public int charaHp
    {
        get
        {
            return _hp + addAbilityHp;
        }
    }

    /// <summary>
    /// スキル加算分
    /// </summary>
    public int addAbilityHp
    {
        get
        {
            return CabilityManager.GetTypeValue(CabilityManager.eType.hp, _abilityID);
        }
    }

    /// <summary>
    /// キャラの被ダメージ減少率 + スキル加算分
    /// </summary>
    public int charaDef
    {
        get
        {
            // Adds the def bonus to the stored value directly, with no scaling here.
            return _def + addAbilityDef;
        }
    }

    /// <summary>
    /// スキル加算分
    /// </summary>
    public int addAbilityDef
    {
        get
        {
            return CabilityManager.GetTypeValue(CabilityManager.eType.def, _abilityID);
        }
    }

}
