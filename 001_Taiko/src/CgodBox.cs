/*
 * Models each owned god and the box that lists them. CgodParam stores a god's raw stats and
 * derives effective values from them: it adds ability bonuses from CabilityManager and divides
 * attack by hit counts read from Cserver master data. CgodBox is a single CsortBox instance.
 * GodUpdateSort and GodUpdateSortDic rebuild the shared _sort list from _dic: they apply the
 * element and ability filters of a CsortState entry, then order the result with compareSort.
 * UpdateFilterNum counts matches for a set of flags without touching _sort. CompareSort, the
 * CsortBox override, is a separate ordering with its own tie-breaks.
 */
using System.Collections.Generic;
using elrinex.entity;
using UnityEngine;
using System;

[Serializable]
public class CgodParam
{
    private long _uniqueID;
    private int _godID;
    private uint _exp;

    private int _lv;
    private float _growthRate;
    private string _name;
    private string _kana;
    private int _elementID;
    private int _godRarityID;

    private int _hp;
    private int _mp;
    private int _durable;
    private int _energy;

    private int[] _element;
    private bool _reflect;
    private float _throwSpeed;

    private float _radius;

    /// <summary>
    /// This is the attack master ID whose hitNum divides the solo attack in godStr. _coopStrID does
    /// the same for godCoopStr.
    /// </summary>
    private int _strID;
    private int _coopStrID;
    /// <summary>
    /// Index 0 feeds godStr and index 1 feeds godCoopStr, so the array needs at least two entries
    /// before either getter is read.
    /// </summary>
    private int[] _str;
    private int _def;
    private int[] _critical;
    private int[] _criticalDeno;

    private int _skillID;
    private int _resIcon;
    private int _resGame;
    private int _resStatus;
    private int _resSkill;
    private int _chargeCharaID;

    private int _gemSlot;
    private int[] _gemID;
    /// <summary>
    /// These are ability master IDs. Every addAbility getter, ruiList and the SORT_RARER comparison
    /// read from this array.
    /// </summary>
    private int[] _abilityID;

    private int _over;
    private int _virtue;
    private bool _favo;

    public CgodParam()
    {
    }

    public long uniqueID
    {
        set { _uniqueID = value; }
        get { return _uniqueID; }
    }

    public int godID
    {
        set { _godID = value; }
        get { return _godID; }
    }

    public uint exp
    {
        set { _exp = value; }
        get { return _exp; }
    }

    public string name
    {
        set { _name = value; }
        get { return _name; }
    }

    public string kana
    {
        set { _kana = value; }
        get { return _kana; }
    }

    public int elementID
    {
        set { _elementID = value; }
        get { return _elementID; }
    }

    public int godRarityID
    {
        set { _godRarityID = value; }
        get { return _godRarityID; }
    }

    public int lv
    {
        set { _lv = value; }
        get { return _lv; }
    }

    public float growthRate
    {
        set { _growthRate = value; }
        get { return _growthRate; }
    }

    public int hp
    {
        set { _hp = value; }
        get { return _hp; }
    }

    public int mp
    {
        set { _mp = value; }
        get { return _mp; }
    }

    public int durable
    {
        set { _durable = value; }
        get { return _durable; }
    }

    public int energy
    {
        set { _energy = value; }
        get { return _energy; }
    }

    public int [] element
    {
        set { _element = value; }
        get { return _element; }
    }

    public bool reflect
    {
        set { _reflect = value; }
        get { return _reflect; }
    }

    public float throwSpeed
    {
        set { _throwSpeed = value; }
        get { return _throwSpeed; }
    }

    public float radius
    {
        set { _radius = value; }
        get { return _radius; }
    }

    public int strID
    {
        set { _strID = value; }
        get { return _strID; }
    }

    public int coopStrID
    {
        set { _coopStrID = value; }
        get { return _coopStrID; }
    }

    public int[] str
    {
        set { _str = value; }
        get { return _str; }
    }

    public int def
    {
        set { _def = value; }
        get { return _def; }
    }

    public int[] critical
    {
        set { _critical = value; }
        get { return _critical; }
    }

    public int[] criticalDeno
    {
        set { _criticalDeno = value; }
        get { return _criticalDeno; }
    }

    public int skillID
    {
        set { _skillID = value; }
        get { return _skillID; }
    }

    public int res_icon
    {
        set { _resIcon = value; }
        get { return _resIcon; }
    }

    public int res_game
    {
        set { _resGame = value; }
        get { return _resGame; }
    }

    public int res_status
    {
        set { _resStatus = value; }
        get { return _resStatus; }
    }

    public int res_skill
    {
        set { _resSkill = value; }
        get { return _resSkill; }
    }

    public int chargeCharaID
    {
        set { _chargeCharaID = value; }
        get { return _chargeCharaID; }
    }

    public int gemSlot
    {
        set { _gemSlot = value; }
        get { return _gemSlot; }
    }

    public int[] gemID
    {
        set { _gemID = value; }
        get { return _gemID; }
    }

    public int[] abilityID
    {
        set { _abilityID = value; }
        get { return _abilityID; }
    }

    public int over
    {
        set { _over = value; }
        get { return _over; }
    }

    public int virtue
    {
        set { _virtue = value; }
        get { return _virtue; }
    }

    public bool favo
    {
        set { _favo = value; }
        get { return _favo; }
    }

    /// <summary>
    /// Gives the solo attack per hit: base str[0] plus the str_shot ability bonus, scaled by 0.2,
    /// split over the attack's hit count, then truncated. Example: str[0] 1000, bonus 50 and hitNum
    /// 3 give 1050 * 0.2 / 3 = 70.
    /// </summary>
    public int godStr
    {
        get { 
            return (int)((_str [0] + addAbilityStr) * 0.2f / strHitNum);
         }
    }

    public int addAbilityStr
    {
        get { 
            return CabilityManager.GetTypeValue(CabilityManager.eType.str_shot, _abilityID); 
        }
    }

    /// <summary>
    /// The hit count is looked up from Cserver on each read, so every godStr access also costs a
    /// master lookup for _strID.
    /// </summary>
    public int strHitNum
    {
        get {
            AttackMasterData aMd = Cserver.GetMasterAttack(_strID);
            return aMd.hitNum;
        }
    }

    /// <summary>
    /// Gives the support attack per hit, with no 0.2 scale: (str[1] + str_support bonus) /
    /// coopStrHitNum, truncated. For example, 600 with bonus 0 over 2 hits gives 300.
    /// </summary>
    public int godCoopStr
    {
        get { return (int)((_str [1] + addAbilityCoopStr) * 1.0f / coopStrHitNum); }
    }

    public int addAbilityCoopStr
    {
        get { 
            return CabilityManager.GetTypeValue(CabilityManager.eType.str_support, _abilityID); 
        }
    }

    public int coopStrHitNum
    {
        get {
            AttackMasterData aMd = Cserver.GetMasterAttack(_coopStrID);
            return aMd.hitNum;
        }
    }

    /// <summary>
    /// Effective HP adds the hp ability bonus. SORT_HP in compare orders by raw hp, not by this
    /// sum.
    /// </summary>
    public int godHp
    {
        get { return _hp + addAbilityHp; }
    }

    public int addAbilityHp
    {
        get { 
            return CabilityManager.GetTypeValue(CabilityManager.eType.hp, _abilityID); 
        }
    }

    /// <summary>
    /// Effective defense adds the def ability bonus. SORT_DEF in compare uses raw def instead.
    /// </summary>
    public int godDef
    {
        get { return _def + addAbilityDef; }
    }

    public int addAbilityDef
    {
        get { 
            return CabilityManager.GetTypeValue(CabilityManager.eType.def, _abilityID); 
        }
    }

    public float godSpeed
    {
        get { return _throwSpeed + addAbilitySpeed; }
    }

    public float addAbilitySpeed
    {
        get { 
            return CabilityManager.GetTypeValue(CabilityManager.eType.speed, _abilityID); 
        }
    }

    /// <summary>
    /// The master data is fetched from Cserver on every access, not cached.
    /// </summary>
    public GodMasterData masterData
    {
        get { return Cserver.GetMasterGod(_godID); }
    }

    /// <summary>
    /// Collects value1 of every ability whose master type is 0, in _abilityID order. IDs with no
    /// master entry are skipped, and a null _abilityID yields an empty array. Example: abilities A
    /// (type 0, value1 5), B (type 2) and C (type 0, value1 9) give {5, 9}.
    /// </summary>
    public long[] ruiList
    {
        get {
            List<long> list = new List<long>();
            AbilityMasterData asMd;
            if (_abilityID != null) {
                for (int i = 0; i < _abilityID.Length; i ++) {
                    asMd = Cserver.GetMasterAbility(_abilityID [i]);
                    if (asMd != null) {
                        if (asMd.type == 0) {
                            list.Add(asMd.value1);
                        }
                    }
                }
            }
            return list.ToArray();
        }
    }
}

public class CgodBox : CsortBox<CgodParam>
{

    public enum eSort {
        non = -1,
        id,
        godID,
    }

    /// <summary>
    /// This is the shared instance; it is null before Initialize and after Terminate.
    /// </summary>
    private static CgodBox _godBox;
    
    public CgodBox ()
    {
    }

    public static CgodBox Instance {
        get { return _godBox; }
    }

    /// <summary>
    /// A second call while an instance exists does nothing, so Create runs once per
    /// Initialize/Terminate cycle.
    /// </summary>
    public static void Initialize()
    {
        if (_godBox == null) {
            _godBox = new CgodBox();
            _godBox.Create();
        }
    }

    public static void Terminate()
    {
        if (_godBox != null) {
            _godBox.Destroy();
            _godBox = null;
        }
    }

    public override void Create()
    {
        base.Create();
    }

    public override void AddParam(CgodParam param, long uniqueID)
    {
        // Bumps the inherited _uniqueCount before storing the entry. Nothing in this class lowers
        // it, so it counts additions rather than current entries.
        _uniqueCount++;
        base.AddParam(param, uniqueID);
    }

    /// <summary>
    /// Scans in the order _dic enumerates its keys and returns the first unique ID whose godID
    /// matches, or 0 when none does. With several copies of one god, which copy is returned depends
    /// on that order.
    /// </summary>
    public long CheckGod(int godID)
    {
        long uniqueID = 0;
        foreach( long id in _dic.Keys) {
            CgodParam param = GetParam(id);
            if (godID == param.godID) {
                uniqueID = id;
                break;
            }
        }
        return uniqueID;
    }

    /// <summary>
    /// The primary key comes from eSort in ascending order; an unknown type logs and falls through
    /// to the tie-breaks. Ties then go ascending by rarity star count, master orderNo, level and
    /// finally uniqueID. As a result, entries with different unique IDs never compare equal.
    /// </summary>
    protected override int CompareSort(CgodParam param1, CgodParam param2, int sortType)
    {
        int ret = 0;
        
        //比較処理
        switch ( (eSort)sortType ) {
        case eSort.id:
            ret = param1.uniqueID.CompareTo(param2.uniqueID);
            break;
        case eSort.godID:
            ret = param1.godID.CompareTo(param2.godID);
            break;
        default:
            Debug.Log("CgodBox.CompareSort() ソートの種類が不正");
            break;
        }

        if (ret == 0) {
            if (ret == 0) {
                RarityMasterData rMd1 = Cserver.GetMasterRarity(param1.godRarityID);
                RarityMasterData rMd2 = Cserver.GetMasterRarity(param2.godRarityID);
                ret = rMd1.starNum.CompareTo(rMd2.starNum);
                
                if (ret == 0) {
                    GodMasterData gMd1 = Cserver.GetMasterGod(param1.godID);
                    GodMasterData gMd2 = Cserver.GetMasterGod(param2.godID);
                    ret = gMd1.orderNo.CompareTo(gMd2.orderNo);
                }
                
                if (ret == 0) {
                    ret = param1.lv.CompareTo(param2.lv);
                    
                    if (ret == 0) {
                        ret = param1.uniqueID.CompareTo(param2.uniqueID);
                    }
                }
            }
        }


        return ret;
    }

    /// <summary>
    /// Filters and orders exactly as GodUpdateSort does, but reads the god_dictionary sort state,
    /// so the two states keep separate filter and sort settings.
    /// </summary>
    public void GodUpdateSortDic()
    {
        CsortParam sortParam = CsortState.GetParam(CsortState.eType.god_dictionary);
        
        _sort.Clear();
        
        foreach (CgodParam param in _dic.Values) {
            bool ele = false;
            bool abi = false;
            
            // Slot 0 of the element table acts as an all-elements switch. When it is set,
            // ElementCheck is skipped and every god passes the element test, while the ability
            // test below still applies.
            if (sortParam.filterEleTable[0] == true) {
                ele = true;
            } else {
                ele = CsortState.ElementCheck(param.elementID, sortParam.filterEleTable);
            }
            
            abi = CsortState.AbilityCheck(param.abilityID, sortParam.filterAbiTable);
            
            if (ele && abi) {
                _sort.Add(param);
            }
        }
        
        // List.Sort is not stable, so entries equal on every key compareSort checks may come out
        // in either order.
        _sort.Sort(
            (param1, param2) => { 
            return compareSort(param1, param2, sortParam.sortTable[sortParam.sortNo]);
        }
        );
    }

    /// <summary>
    /// Rebuilds _sort from scratch on each call. It clears the list, keeps the gods that pass the
    /// god_list element and ability filters, then orders them by the key that sortTable[sortNo]
    /// selects.
    /// </summary>
    public void GodUpdateSort()
    {
        CsortParam sortParam = CsortState.GetParam(CsortState.eType.god_list);

        _sort.Clear();

        foreach (CgodParam param in _dic.Values) {
            bool ele = false;
            bool abi = false;

            if (sortParam.filterEleTable[0] == true) {
                ele = true;
            } else {
                ele = CsortState.ElementCheck(param.elementID, sortParam.filterEleTable);
            }
            
            abi = CsortState.AbilityCheck(param.abilityID, sortParam.filterAbiTable);
            
            if (ele && abi) {
                _sort.Add(param);
            }
        }

        _sort.Sort(
            (param1, param2) => { 
                return compareSort(param1, param2, sortParam.sortTable[sortParam.sortNo]);
            }
        );
    }

    /// <summary>
    /// Counts how many gods would pass the given flags, using the same rules as GodUpdateSort but
    /// leaving _sort unchanged. This lets a hit count be shown before the filters are applied;
    /// eleFlags[0] set again passes every element.
    /// </summary>
    public int UpdateFilterNum(bool[] eleFlags, bool[] abiFlags)
    {
        int num = 0;
        
        foreach (CgodParam param in _dic.Values) {
            bool ele = false;
            bool abi = false;
            
            if (eleFlags[0] == true) {
                ele = true;
            } else {
                ele = CsortState.ElementCheck(param.elementID, eleFlags);
            }
            
            abi = CsortState.AbilityCheck(param.abilityID, abiFlags);
            
            if (ele && abi) {
                num++;
            }
        }

        return num;
    }
    
    /// <summary>
    /// Returns a signed difference or comparison for one key, where a negative value puts param1
    /// first. ID, SORT_RARELITY, element, rarer and orderNo run ascending. Star, str, coop str, hp,
    /// def, speed, lv and move type run descending because they subtract param1 from param2. An
    /// unmatched type returns 0.
    /// </summary>
    private int compare(CgodParam param1, CgodParam param2, int type)
    {
        int ret = 0;
        
        switch (type) {
        case CcommonDefine.SORT_ID:
            ret = (int)(param1.uniqueID - param2.uniqueID);
            break;
        case CcommonDefine.SORT_STAR:
            RarityMasterData rMd1 = Cserver.GetMasterRarity(param1.godRarityID);
            RarityMasterData rMd2 = Cserver.GetMasterRarity(param2.godRarityID);
            // A higher star count comes first; SORT_RARELITY below takes the same difference the
            // other way round.
            ret = rMd2.starNum - rMd1.starNum;
            break;
        case CcommonDefine.SORT_RARELITY:
            RarityMasterData rMd3 = Cserver.GetMasterRarity(param1.godRarityID);
            RarityMasterData rMd4 = Cserver.GetMasterRarity(param2.godRarityID);
            ret = rMd3.starNum - rMd4.starNum;
            break;
        case CcommonDefine.SORT_ELEMENT:
            ret = param1.elementID - param2.elementID;
            break;
        case CcommonDefine.SORT_STR:
            // Multiplying the per-hit value back by its hit count approximates total attack, less
            // truncation: godStr 70 over 3 hits ranks as 210. Larger totals come first.
            ret = param2.godStr * param2.strHitNum - param1.godStr * param1.strHitNum;
            break;
        case CcommonDefine.SORT_COOPSTR:
            ret = param2.godCoopStr * param2.coopStrHitNum - param1.godCoopStr * param1.coopStrHitNum;
            break;
        case CcommonDefine.SORT_HP:
            ret = param2.hp - param1.hp;
            break;
        case CcommonDefine.SORT_DEF:
            ret = param2.def - param1.def;
            break;
        case CcommonDefine.SORT_SPEED:
            // Compared, not subtracted, so speeds less than 1 apart still keep their order.
            ret = param2.throwSpeed.CompareTo(param1.throwSpeed);
            break;
        case CcommonDefine.SORT_RARER:
            AbilityMasterData asMd1 = null;
            AbilityMasterData asMd2 = null;
            int i;

            // Keeps param1's type-0 ability with the lowest master id; IDs without master data are
            // ignored. The loop below does the same for param2.
            for(i = 0; i < param1.abilityID.Length; i ++)
            {
                AbilityMasterData asMd = Cserver.GetMasterAbility(param1.abilityID[i]);
                
                if(asMd != null)
                {
                    if(asMd.type == 0)
                    {
                        if(asMd1 != null)
                        {
                            if(asMd1.id > asMd.id)
                            {
                                asMd1 = asMd;
                            }
                        }
                        else
                        {
                            asMd1 = asMd;
                        }
                    }
                }
            }
            
            for(i = 0; i < param2.abilityID.Length; i ++)
            {
                AbilityMasterData asMd = Cserver.GetMasterAbility(param2.abilityID[i]);
                
                if(asMd != null)
                {
                    if(asMd.type == 0)
                    {
                        if(asMd2 != null)
                        {
                            if(asMd2.id > asMd.id)
                            {
                                asMd2 = asMd;
                            }
                        }
                        else
                        {
                            asMd2 = asMd;
                        }
                    }
                }
            }
            
            // A god holding any type-0 ability sorts before one holding none. When both hold one,
            // the lower id comes first; when neither does, the key ties at 0.
            if(asMd1 != null &&
               asMd2 == null)
            {
                ret = -1;
                
            }
            else if(asMd1 == null &&
                    asMd2 != null)
            {
                ret = 1;
                
            }
            else if(asMd1 != null &&
                    asMd2 != null)
            {
                ret = (int)(asMd1.id - asMd2.id);
            }
            break;
        case CcommonDefine.SORT_LV:
            ret = param2.lv - param1.lv;
            break;
        case CcommonDefine.SORT_MOVETYPE:
            GodMasterData gMd4 = Cserver.GetMasterGod(param1.godID);
            GodMasterData gMd5 = Cserver.GetMasterGod(param2.godID);
            // A larger moveType comes first.
            ret = gMd5.moveType - gMd4.moveType;
            break;
        case CcommonDefine.SORT_ORDERNO:
            GodMasterData gMd6 = Cserver.GetMasterGod(param1.godID);
            GodMasterData gMd7 = Cserver.GetMasterGod(param2.godID);
            // Orders by ascending master orderNo; compareSort uses this as the final tie-break for
            // every key.
            ret = gMd6.orderNo - gMd7.orderNo;
            break;
        }
        
        return ret;
    }
    
    /// <summary>
    /// Chains up to four keys: the chosen one, a second and a third picked per key, and master
    /// orderNo last. Example for SORT_HP: higher hp first, then lower elementID, then more stars,
    /// then lower orderNo. SORT_ORDERNO adds no middle keys, so a tie on it simply repeats the
    /// orderNo comparison and stays 0.
    /// </summary>
    private int compareSort(CgodParam param1, CgodParam param2, int type)
    {
        int ret = 0;
        
        ret = compare(param1, param2, type);
        if (ret != 0) {
            return ret;
        }
        
        // Second key: stat, level, ID and rarity keys fall back to elementID. Element and attack
        // keys fall back to star count, descending.
        switch (type) {
        case CcommonDefine.SORT_ID:
        case CcommonDefine.SORT_STAR:
        case CcommonDefine.SORT_RARELITY:
        case CcommonDefine.SORT_HP:
        case CcommonDefine.SORT_DEF:
        case CcommonDefine.SORT_SPEED:
        case CcommonDefine.SORT_LV:
        case CcommonDefine.SORT_MOVETYPE:
            ret = compare(param1, param2, CcommonDefine.SORT_ELEMENT);

            break;
        case CcommonDefine.SORT_ELEMENT:
        case CcommonDefine.SORT_STR:
        case CcommonDefine.SORT_COOPSTR:
        case CcommonDefine.SORT_RARER:
            ret = compare(param1, param2, CcommonDefine.SORT_STAR);

            break;
        case CcommonDefine.SORT_ORDERNO:
            break;
        }
        
        //３番目にソートしていない分
        if (ret != 0) {
            return ret;
        }
        // Third key: level (descending) for the ID, rarity, element and attack keys, and star
        // count (descending) for hp, def, speed, lv and move type. SORT_LV therefore runs level,
        // element, stars, orderNo.
        switch (type) {
        case CcommonDefine.SORT_ID:
        case CcommonDefine.SORT_STAR:
        case CcommonDefine.SORT_RARELITY:
        case CcommonDefine.SORT_ELEMENT:
        case CcommonDefine.SORT_STR:
        case CcommonDefine.SORT_COOPSTR:
        case CcommonDefine.SORT_RARER:
            ret = compare(param1, param2, CcommonDefine.SORT_LV);
            break;
        case CcommonDefine.SORT_HP:
        case CcommonDefine.SORT_DEF:
        case CcommonDefine.SORT_SPEED:
        case CcommonDefine.SORT_LV:
        case CcommonDefine.SORT_MOVETYPE:
            ret = compare(param1, param2, CcommonDefine.SORT_STAR);
            break;
        }        
        
        if (ret != 0) {
            return ret;
        }
        ret = compare(param1, param2, CcommonDefine.SORT_ORDERNO);
        
        return ret;
    }
}
