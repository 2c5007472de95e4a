/// <summary>
/// The texts that ship with the game rather than come from the server (CdataTable.GetLocalText).
/// </summary>
public enum eLocalTextList
{
	connecting,
	corporation,
	maintenance,
	official_url,
	limit_over,
	push_regster_error,
	go_init_load,
	go_contract,
	go_contract_update,
	data_reload_check,
	data_reloading,
	data_reload_comp,
	data_reload_latest,
	dlg_id_empty,
	dlg_pass_empty,
	dlg_id_same,
	dlg_inheriting_comp,
}
