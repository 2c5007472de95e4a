/*
 * Keeps decks in memory. Cunit pairs a character and a god by unique number, Cdeck groups four
 * units with a team name, and CdeckStatus holds a static list of decks indexed by deck number.
 * Setting charaNo or godNo also looks up and caches the matching parameter object, so cp and gp
 * follow the numbers unless assigned directly. Initialize must run before GetDeckCount or GetDeck,
 * which read that list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

////////////////////////////////////////////////////////////
// ユニット.
////////////////////////////////////////////////////////////
[Serializable]
public class Cunit
{
	// Uniqueキャラ番号.
	private long _charaNo;
	// Uniqueキャラパラメータ.
	private CcharaParam _cp;
	
	// Unique神番号.
	private long _godNo;
	// Unique神パラメータ.
	private CgodParam _gp;
	
	
	// ユニット初期化.
	public Cunit()
	{
		_charaNo = 0;
		_cp = null;
		_godNo = 0;
		_gp = null;
	}

	
	// Unique. キャラ番号取得.
	public long charaNo
	{
		get{ return _charaNo; }
		set
		{
			_charaNo = value;
			// The parameter is looked up again on every assignment; a direct cp assignment
			// bypasses this link.
			_cp = CcharaBox.Instance.GetParam( _charaNo );
		}
	}
	
	// Unique. 神番号取得.
	public long godNo
	{
		get{ return _godNo; }
		set
		{
			_godNo = value;
			_gp = CgodBox.Instance.GetParam( _godNo );
		}
	}
	
	// Unique. キャラパラメータ取得.
	public CcharaParam cp
	{
		get{ return _cp; }
		set{ _cp = value; }
	}
	
	// Unique. 神パラメータ取得.
	public CgodParam gp
	{
		get{ return _gp; }
		set{ _gp = value; }
	}
}

////////////////////////////////////////////////////////////
// デッキ.
////////////////////////////////////////////////////////////
[Serializable]
public class Cdeck
{
	// キャラと神.
	private Cunit[] _units;
	// パーティ名.
	private string _teamName;
	// Unique番号.
	private long _uniqueID;
	
	
	// デッキ初期化.
	public Cdeck()
	{
		// All four units are allocated up front, so units entries start non-null with number 0.
		_units = new Cunit[ 4 ];
		for( int idx=0; idx<_units.Length; idx++ ) {
			_units[ idx ] = new Cunit();
		}
	}

	
	// ユニット取得.
	public Cunit[] units
	{
		get{ return _units; }
	}
	
	// チーム名取得.
	public string teamName
	{
		get{ return _teamName; }
		set{ _teamName = value; }
	}
	
	// デッキUnique取得.
	public long uniqueID
	{
		get{ return _uniqueID; }
		set{ _uniqueID = value; }
	}

}

////////////////////////////////////////////////////////////
// デッキステータス.
////////////////////////////////////////////////////////////
public class CdeckStatus
{
	// 全てのデッキ.
	private static List<Cdeck> _decks;
	
	
	// 初期化.
	public static void Initialize( int deckMax ) {
		// Replaces any earlier list. Names are numbered from 1, so deckMax 3 gives suffixes 1, 2
		// and 3.
		_decks = new List<Cdeck>();
		
		for( int idx=0; idx<deckMax; idx++ ) {
			Cdeck deck = new Cdeck();
			deck.teamName = "チーム" + ( idx + 1 ).ToString();
			_decks.Add( deck );
		}
	}

	
	// デッキ数を取得.
	public static int GetDeckCount()
	{
		return _decks.Count;
	}

	// デッキ取得.
	public static Cdeck GetDeck( int deckNo ) {
		// There is no range check; an index outside 0 to Count-1 makes the List indexer throw
		// ArgumentOutOfRangeException.
		return _decks[ deckNo ];
	}
	
	// 編成デッキのHP計算.
	public static int GetDeckHp( CgodParam gp, CcharaParam cp
	                            , int[] godAbilityID, int[] charaAbilityID ) {
		// HP is the god's base plus the character's base, plus the hp-type bonus summed from each
		// ability ID array.
		return gp.hp + cp.hp +
			CabilityManager.GetTypeValue( CabilityManager.eType.hp, godAbilityID ) +		// 神の技法による増加値.
				CabilityManager.GetTypeValue( CabilityManager.eType.hp, charaAbilityID );		// キャラの技法による増加値.
	}
}
