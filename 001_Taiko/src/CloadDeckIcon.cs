using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the icons that a deck list shows (each unit's character and god icons, their element,
/// attack and kind icons) and fills the deck list with the decks' names, points and units. Each
/// flow keeps the list of files it asked for and gives them back on UnloadDeckIcon.
/// </summary>
public class CloadDeckIcon
{
	private static Dictionary<eFlowList, List<int>>	_loaded = new Dictionary<eFlowList, List<int>>();
	private static eFlowList						_lastFlow = eFlowList.non;

	/// <summary>
	/// Whether the deck picked in the tutorial is shown first to be confirmed: in the tutorial,
	/// once a helper character has been picked.
	/// </summary>
	public static bool IsExceptionPrevConfirm()
	{
		CuserData user = CuserStatus.GetUserData();
		return user != null && user.tutorialID != 0 && CmenuStatus.SelectHelperCp != null;
	}

	/// <summary>
	/// Asks for the icons of the decks: only the deck in CgameStatus.deckNo (onlySelect), or every
	/// other deck.
	/// </summary>
	public static void LoadDeckIcon( eFlowList flow, bool onlySelect )
	{
		_lastFlow = flow;
		int deckMax = CdeckStatus.GetDeckCount();
		for( int deckIdx=0; deckIdx<deckMax; deckIdx++ ){
			if( onlySelect != ( deckIdx == CgameStatus.deckNo ) ){
				continue;
			}
			Cdeck deck = CdeckStatus.GetDeck( deckIdx );
			for( int unitIdx=0; unitIdx<deck.units.Length; unitIdx++ ){
				Cunit unit = deck.units[ unitIdx ];
				if( unit == null ){
					continue;
				}
				if( unit.cp != null ){
					LoadDeckIconChara( unit.cp, true );
				}
				if( unit.gp != null ){
					LoadGod( flow, unit.gp );
				}
			}
		}
	}

	/// <summary>
	/// Asks for one character's icon and its element icon, for the flow that loaded last.
	/// </summary>
	public static void LoadDeckIconChara( CcharaParam cp, bool async )
	{
		Load( _lastFlow, cp.res_icon, async );
		ElementMasterIcon( _lastFlow, cp.elementID, async );
	}

	/// <summary>
	/// Gives back one character's icon and its element icon.
	/// </summary>
	public static void UnloadDeckIconChara( CcharaParam cp )
	{
		if( cp == null ){
			return;
		}
		Unload( _lastFlow, cp.res_icon );
		elrinex.entity.ElementMasterData element = Cserver.GetMasterElement( cp.elementID );
		if( element != null && element.resourceId != null && element.resourceId.Length > 0 ){
			Unload( _lastFlow, (int)element.resourceId[ 0 ] );
		}
	}

	/// <summary>
	/// Gives back every file the flow asked for.
	/// </summary>
	public static void UnloadDeckIcon( eFlowList flow )
	{
		List<int> list;
		if( !_loaded.TryGetValue( flow, out list ) ){
			return;
		}
		foreach( int fileID in list ){
			CresourceManager.Instance.Unload( fileID );
		}
		_loaded.Remove( flow );
	}

	/// <summary>
	/// Fills the deck list with every deck (decks, or the player's decks when null), each under its
	/// name (names, or the deck's team name when null), and marks the main deck. In the tutorial
	/// confirm mode the list has one deck: the one in CgameStatus.deckNo.
	/// </summary>
	public static void SettingAllDeckInfo( eFlowList flow, CguiDsDspAll gui, Cdeck[] decks, string[] names )
	{
		bool exception = IsExceptionPrevConfirm();
		int deckMax = decks != null ? decks.Length : ( exception ? 1 : CdeckStatus.GetDeckCount() );
		gui.SetDeckNum( deckMax );
		for( int guiIdx=0; guiIdx<deckMax; guiIdx++ ){
			Cdeck deck = decks != null ? decks[ guiIdx ] : CdeckStatus.GetDeck( exception ? CgameStatus.deckNo : guiIdx );
			SetDeck( gui, guiIdx, deck, names != null && guiIdx < names.Length ? names[ guiIdx ] : deck.teamName );
		}
		int mainIdx = CuserStatus.GetUserData().mainDeck;
		if( exception ){
			mainIdx = mainIdx == CgameStatus.deckNo ? 0 : -1;
		}
		gui.SetDeckMain( mainIdx );
	}

	/// <summary>
	/// Shows a deck again on its list slot after it has changed: its names and points, with its
	/// icons cleared so that the flow fills them in again.
	/// </summary>
	public static void SettingDeckInfo( eFlowList flow, CguiDsDspAll gui, int deckIdx, int guiIdx, float time )
	{
		Cdeck deck = CdeckStatus.GetDeck( deckIdx );
		SetDeck( gui, guiIdx, deck, deck.teamName );
		for( int unitIdx=0; unitIdx<deck.units.Length; unitIdx++ ){
			gui.SetDeckCharaTex( guiIdx, unitIdx, null );
			gui.SetDeckGodTex( guiIdx, unitIdx, null );
			gui.SetCharaElementSpr( guiIdx, unitIdx, null );
			gui.SetGodElementSpr( guiIdx, unitIdx, null );
			gui.SetAtkMainIcon( guiIdx, unitIdx, null );
			gui.SetAtkSubIcon( guiIdx, unitIdx, null );
			gui.SetGodRuiIcon( guiIdx, unitIdx, null );
		}
	}

	private static void SetDeck( CguiDsDspAll gui, int guiIdx, Cdeck deck, string name )
	{
		string[] charaName = new string[ 3 ];
		string[] godName = new string[ 3 ];
		int point = 0;
		for( int i=0; i<3 && i<deck.units.Length; i++ ){
			Cunit unit = deck.units[ i ];
			if( unit == null ){
				continue;
			}
			charaName[ i ] = unit.cp != null ? unit.cp.name : null;
			godName[ i ] = unit.gp != null ? unit.gp.name : null;
			if( unit.cp != null && unit.gp != null ){
				point += CdeckStatus.GetDeckHp( unit.gp, unit.cp, unit.gp.abilityID, unit.cp.abilityID );
			}
		}
		gui.SetDeckInfo( guiIdx, name, point, charaName, godName );
	}

	private static void LoadGod( eFlowList flow, CgodParam gp )
	{
		Load( flow, gp.res_icon, true );
		ElementMasterIcon( flow, gp.elementID, true );
		AttackIcon( flow, gp.strID );
		AttackIcon( flow, gp.coopStrID );
		for( int i=0; gp.ruiList != null && i<gp.ruiList.Length; i++ ){
			elrinex.entity.KindMasterData kind = Cserver.GetMasterKind( gp.ruiList[ i ] );
			if( kind != null && kind.iconFileId != null && kind.iconFileId.Length >= 2 ){
				Load( flow, (int)kind.iconFileId[ 1 ], true );
			}
		}
	}

	private static void ElementMasterIcon( eFlowList flow, int elementID, bool async )
	{
		elrinex.entity.ElementMasterData element = Cserver.GetMasterElement( elementID );
		if( element != null && element.resourceId != null && element.resourceId.Length > 0 ){
			Load( flow, (int)element.resourceId[ 0 ], async );
		}
	}

	private static void AttackIcon( eFlowList flow, int strID )
	{
		elrinex.entity.AttackMasterData attack = Cserver.GetMasterAttack( strID );
		if( attack != null && attack.gameResourceId != 0 ){
			Load( flow, (int)attack.gameResourceId, true );
		}
	}

	private static void Load( eFlowList flow, int fileID, bool async )
	{
		List<int> list;
		if( !_loaded.TryGetValue( flow, out list ) ){
			list = new List<int>();
			_loaded[ flow ] = list;
		}
		CresourceManager.Instance.Load( fileID, async );
		list.Add( fileID );
	}

	private static void Unload( eFlowList flow, int fileID )
	{
		List<int> list;
		if( _loaded.TryGetValue( flow, out list ) && list.Remove( fileID ) ){
			CresourceManager.Instance.Unload( fileID );
		}
	}
}
