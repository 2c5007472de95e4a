/// <summary>
/// The game's flows (screens), switched through the flow manager. A flow's prefab is
/// flow/&lt;name&gt;.
/// </summary>
public enum eFlowList
{
	non = -1,
	init_load,
	splash,
	download,
	title,
	home,
	gacha,
	gacha_list,
	gacha_anim,
	gacha_result,
	ikesu_top,
	ikesu,
	ikesu_event,
	deck_edit,
	god_box,
	chara_box,
	item_box,
	item_menu,
	mix,
	training_top,
	training_strong,
	training_skill,
	training_evolve,
	training_limit,
	training_offering,
	training_virtue,
	debug,
}
