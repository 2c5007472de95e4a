/*
 * One battle's outcome, sent under the "result" key by RequestAreaResult and its MH and MG forms;
 * since it is no string, bool, array or IConvertible, JsonUtility writes it whole.
 */
using System;

namespace LorvariaWeb
{
	/// <summary>
	/// 戦場の結果（RequestAreaResultで送る）
	/// </summary>
	[Serializable]
	public class LorvariaWebAreaResult
	{
		public long userPlayId;			// プレイID
		public int finishType;			// 終了種別
		public long playTime;			// プレイ時間
		public int silverCan;
		public int goldCan;
		public int rainbowCan;
		public int partsCrashCan;
		public int bossPartsCrashCan;
		public int bossGoldCan;
		public int bossRainbowCan;
		public int rareGoldCan;
		public int rareRainbowCan;
		public int rarePartsCrashCan;
		public long[] missionId;		// 達成したミッション
		public bool bossFoundFlag;		// ボスを見つけたか
	}
}
