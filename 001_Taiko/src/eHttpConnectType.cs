/// <summary>
/// 接続先の種類（LorvariaHttp.SetConnectType）
/// </summary>
public enum eHttpConnectType
{
	/// <summary>
	/// Members take default values in order, so MAIN is 0 and DEV_10 is 16.
	/// </summary>
	MAIN,
	LOCAL,
	TEST,
	EVA,
	QA,
	ADV,
	FORWARD,
	DEV_01,
	DEV_02,
	DEV_03,
	DEV_04,
	DEV_05,
	DEV_06,
	DEV_07,
	DEV_08,
	DEV_09,
	DEV_10,
}
