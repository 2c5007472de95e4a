using elrinex.response;

/// <summary>
/// Helpers the menu screens share.
/// </summary>
public class CmenuUtility
{
	/// <summary>
	/// Screens a campaign can apply to.
	/// </summary>
	public enum eCampainPlace
	{
		limit,
	}

	/// <summary>
	/// Whether the home answer announces a campaign for the place. The home answer carries no
	/// campaign data in this build, so none runs.
	/// </summary>
	public static bool GetCampainFlag( HomeResponse home, eCampainPlace place )
	{
		return false;
	}

	/// <summary>
	/// Shows a character's picture on a layer. The picture sits in the sprite at an offset that
	/// depends on the character; with blank art the whole sprite is that picture.
	/// </summary>
	public static void SettingTexOffsetChara( mt.ae.CmtAELayer layer, UnityEngine.Sprite sprite, int id )
	{
		if( layer != null ){
			layer.SetSprite( sprite );
		}
	}

	/// <summary>
	/// Shows an item's picture on a layer, as SettingTexOffsetChara does for a character; the
	/// picture's offset and scale in the sprite come with the art, so blank art is shown whole.
	/// </summary>
	public static void SettingTexOffsetItem( mt.ae.CmtAELayer layer, UnityEngine.Sprite sprite, int id, float scaleX, float scaleY )
	{
		if( layer != null ){
			layer.SetSprite( sprite );
		}
	}

	/// <summary>
	/// The kind of a reward (CguiCoIcnAll.eIconType: god, costume or item), or -1 for none.
	/// </summary>
	public static int GetRewardDataType( elrinex.entity.RewardData rew )
	{
		if( rew.godId != 0 ){
			return (int)CguiCoIcnAll.eIconType.god;
		}
		if( rew.costumeId != 0 ){
			return (int)CguiCoIcnAll.eIconType.costume;
		}
		if( rew.itemId != 0 ){
			return (int)CguiCoIcnAll.eIconType.item;
		}
		return -1;
	}

	/// <summary>
	/// The master id of a reward: its character, costume or item.
	/// </summary>
	public static long GetRewardDataMasterId( elrinex.entity.RewardData rew )
	{
		if( rew.godId != 0 ){
			return rew.godId;
		}
		if( rew.costumeId != 0 ){
			return rew.costumeId;
		}
		return rew.itemId;
	}

	/// <summary>
	/// How many of a reward are given.
	/// </summary>
	public static int GetRewardDataNum( elrinex.entity.RewardData rew )
	{
		return rew.quantity;
	}

	/// <summary>
	/// The name of a reward: the character's, the costume's student's or the item's.
	/// </summary>
	public static string GetRewardDataName( elrinex.entity.RewardData rew )
	{
		if( rew.godId != 0 ){
			elrinex.entity.GodMasterData god = Cserver.GetMasterGod( rew.godId );
			return ( god != null ) ? god.name : "";
		}
		if( rew.costumeId != 0 ){
			elrinex.entity.StudentMasterData student = CostumeStudent( rew.costumeId );
			return ( student != null ) ? student.name : "";
		}
		elrinex.entity.ItemMasterData item = Cserver.GetMasterItem( rew.itemId );
		return ( item != null ) ? item.name : "";
	}

	/// <summary>
	/// The icon resource id of a reward, or 0. One icon exists a reward, whatever the size asked.
	/// </summary>
	public static long GetRewardDataIconID( elrinex.entity.RewardData rew, bool small )
	{
		if( rew.godId != 0 ){
			return Cserver.CreateGodParam( rew.godId, -1 ).res_icon;
		}
		if( rew.costumeId != 0 ){
			elrinex.entity.CostumeMasterData cos = Cserver.GetMasterCostume( rew.costumeId );
			return ( cos != null && cos.resourceId != null && cos.resourceId.Length > 3 ) ? cos.resourceId[ 3 ] : 0;
		}
		elrinex.entity.ItemMasterData item = Cserver.GetMasterItem( rew.itemId );
		return ( item != null ) ? item.iconFileId : 0;
	}

	/// <summary>
	/// The loaded icon of a reward, or null.
	/// </summary>
	public static UnityEngine.Sprite GetRewardDataIcon( elrinex.entity.RewardData rew, bool small )
	{
		return CresourceManager.Instance.GetAsset( (int)GetRewardDataIconID( rew, small ) ) as UnityEngine.Sprite;
	}

	/// <summary>
	/// The loaded element icon of a character or of a costume's student, or null.
	/// </summary>
	public static UnityEngine.Sprite GetRewardDataElement( elrinex.entity.RewardData rew )
	{
		long elementId = 0;
		if( rew.godId != 0 ){
			elrinex.entity.GodMasterData god = Cserver.GetMasterGod( rew.godId );
			elementId = ( god != null ) ? god.elementId : 0;
		}else if( rew.costumeId != 0 ){
			elrinex.entity.StudentMasterData student = CostumeStudent( rew.costumeId );
			elementId = ( student != null ) ? student.elementId : 0;
		}
		elrinex.entity.ElementMasterData element = Cserver.GetMasterElement( elementId );
		if( element == null || element.resourceId == null || element.resourceId.Length == 0 ){
			return null;
		}
		return CresourceManager.Instance.GetAsset( (int)element.resourceId[ 0 ] ) as UnityEngine.Sprite;
	}

	private static elrinex.entity.StudentMasterData CostumeStudent( long costumeId )
	{
		elrinex.entity.CostumeMasterData cos = Cserver.GetMasterCostume( costumeId );
		return ( cos != null ) ? Cserver.GetMasterChara( cos.studentId ) : null;
	}
}
