using System;
using System.Collections.Generic;
using elrinex.entity;

namespace elrinex.response
{
	/// <summary>
	/// Answer of the master-data requests: the index, one table, the maintenance message or the host url. Each table request fills the list named after its table.
	/// </summary>
	[Serializable]
	public class MasterDataResponse : ResponseBase
	{
		public List<IndexData> masterData;								// the index (master data index request)
		public string message;											// maintenance message
		public string url;												// host url
		public List<AbilityMasterData> abilityMasterData;
		public List<AreaBannerMasterData> areaBannerMasterData;
		public List<AreaTopMasterData> areaTopMasterData;
		public List<AttackMasterData> attackMasterData;
		public List<CostumeMasterData> costumeMasterData;
		public List<ElementMasterData> elementMasterData;
		public List<ErrorCodeMasterData> errorCodeMasterData;
		public List<GachaMasterData> gachaMasterData;
		public List<GiftMasterData> giftMasterData;
		public List<GodMasterData> godMasterData;
		public List<GodOverMasterData> godOverMasterData;
		public List<ItemMasterData> itemMasterData;
		public List<KindMasterData> kindMasterData;
		public List<OrbMasterData> orbMasterData;
		public List<PurchaseMasterData> purchaseMasterData;
		public List<RarityMasterData> rarityMasterData;
		public List<ShopMasterData> shopMasterData;
		public List<StudentLevelMasterData> studentLevelMasterData;
		public List<StudentMasterData> studentMasterData;
		public List<StudentProfileMasterData> studentProfileMasterData;
		public List<TextMasterData> textMasterData;
		public List<UrlMasterData> urlMasterData;
		public List<WorkMasterData> workMasterData;
	}
}
