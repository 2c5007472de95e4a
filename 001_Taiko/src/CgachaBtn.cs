using elrinex.entity;

/// <summary>
/// One buy button of a gacha: how it pays, what it costs and how many it draws.
/// </summary>
public class CgachaBtn
{
	private Cgacha.ePayType _type = Cgacha.ePayType.non;
	private int _lotCnt;
	private int _buyCnt;
	private long _cost;
	private long _itemID;
	private int _publicity;
	private bool _soldOut;
	private bool _xFlag;

	public Cgacha.ePayType type		{ get { return _type; } set { _type = value; } }
	/// <summary>Draws in one buy.</summary>
	public int lotCnt				{ get { return _lotCnt; } set { _lotCnt = value; } }
	/// <summary>Buy count sent to the server.</summary>
	public int buyCnt				{ get { return _buyCnt; } set { _buyCnt = value; } }
	/// <summary>Price of the whole buy.</summary>
	public long cost				{ get { return _cost; } set { _cost = value; } }
	/// <summary>Item paid with (ItemMasterData id), for item payments.</summary>
	public long itemID				{ get { return _itemID; } set { _itemID = value; } }
	/// <summary>Publicity mark shown on the button.</summary>
	public int publicity			{ get { return _publicity; } set { _publicity = value; } }
	public bool soldOut				{ get { return _soldOut; } set { _soldOut = value; } }
	public bool Xflag				{ get { return _xFlag; } set { _xFlag = value; } }

	/// <summary>
	/// The buttons of a gacha on sale: one per draw count of its master row (itemNum), each paid
	/// the master's way at its price a draw.
	/// </summary>
	public static CgachaBtn[] CreateGachaBtnData( GachaRecieveData data )
	{
		GachaMasterData master = data.gachaMasterData;
		int[] itemNum = master.itemNum != null ? master.itemNum : new int[ 0 ];
		CgachaBtn[] btn = new CgachaBtn[ itemNum.Length ];

		for( int i = 0; i < itemNum.Length; i++ ){
			btn[ i ] = new CgachaBtn();
			btn[ i ].type = ConvPayType( master.payType );
			btn[ i ].lotCnt = itemNum[ i ];
			btn[ i ].buyCnt = itemNum[ i ];
			btn[ i ].cost = (long)master.price * itemNum[ i ];
			btn[ i ].itemID = master.useItemId;
			btn[ i ].publicity = ( master.publicity != null && i < master.publicity.Length ) ? master.publicity[ i ] : 0;
			// An item payment is sold out when the player holds fewer items than it costs.
			if( btn[ i ].type == Cgacha.ePayType.item ){
				CitemParam item = CitemBox.Instance.GetParam( master.useItemId );
				btn[ i ].soldOut = item == null || item.count < btn[ i ].cost;
			}
		}
		return btn;
	}

	/// <summary>
	/// The server's pay type (Cserver.PAY_TYPE) as the screen's.
	/// </summary>
	private static Cgacha.ePayType ConvPayType( int payType )
	{
		switch( payType ){
		case Cserver.PAY_TYPE.FREE:			return Cgacha.ePayType.free;
		case Cserver.PAY_TYPE.DIAMOND:		return Cgacha.ePayType.dia;
		case Cserver.PAY_TYPE.MONEY:		return Cgacha.ePayType.money;
		case Cserver.PAY_TYPE.HELP_POINT:	return Cgacha.ePayType.helpPoint;
		case Cserver.PAY_TYPE.ITEM:			return Cgacha.ePayType.item;
		}
		return Cgacha.ePayType.non;
	}
}
