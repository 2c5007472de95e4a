using UnityEngine;

/// <summary>
/// The object of the first scene: it sets up what the game expects before any flow runs, then
/// starts the flow manager at init_load. The game server's URLs are the ones that the start has
/// given LorvariaHttp.
/// </summary>
public class Cboot : MonoBehaviour
{
	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
		CuserStatus.Initialize();
		CgameSaveData.Load();
		CcriApi.Initialize();
		CeffectManager.Initialize( "system/effectManager" );
		CiapManager.Initialize( "system/iapManager" );
		CpurchaseView.Initialize( "system/purchaseView" );
		CmainMenu.Initialize( "system/mainMenu" );
		CgodBox.Initialize();
		CcharaBox.Initialize();
		CcostumeBox.Initialize();
		CorbBox.Initialize();
		CgiftBox.Initialize();
		CitemBox.Initialize();
		Debug.Log( "Cboot: game server at " + LorvariaHttp.GetHostUrl() + " through " + LorvariaWebManager.Instance.name );
		CflowManager.Initialize( "system/flowManager" ).ChangeFlow( eFlowList.init_load );
	}
}
