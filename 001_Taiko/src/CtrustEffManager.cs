/*
 * Spawns heart effects from a pool of 50 reusable objects and moves each one toward a shared
 * target every frame; the single scene-wide instance is exposed through Instance. Create turns a
 * trust gain into a heart count and spawns the hearts around a start point. Run updates every
 * pooled slot and recomputes _isEnd, which is true only after a frame in which no heart was
 * active.
 */
using UnityEngine;

/// <summary>
/// 返礼画面で使用するハートエフェクト管理
/// </summary>
public class CtrustEffManager : CguiPool
{
	////////////////////////////////
	// 定数定義
	////////////////////////////////

	const int c_heartNum	= 50;		//画面上に表示できる最大数
	const float c_offset	= 50f;		//発生位置のブレ

	////////////////////////////////
	// 変数宣言
	////////////////////////////////

	private static CtrustEffManager _trustEffMgr; 	//インスタンス

	bool _isEnd;
	Vector3 _endPos;	//ハートが飛んでいく位置

	////////////////////////////////////////////////////////////////
	// アクセサ
	////////////////////////////////////////////////////////////////

	/// <summary>
	/// インスタンスの取得
	/// </summary>
	public static CtrustEffManager Instance {
		get{ return CtrustEffManager._trustEffMgr; }
	}

	////////////////////////////////////////////////////////////////
	// メソッド
	////////////////////////////////////////////////////////////////

	public bool IsEnd()
	{
		return _isEnd;
	}

	/// <summary>
	/// ハートエフェクトを生成する
	/// </summary>
	/// <param name="startPos">生成位置</param>
	/// <param name="endPos">進行位置</param>
	/// <param name="trustUpVal">信頼度アップ量</param>
	public void Create(Vector3 startPos, Vector3 endPos,int trustUpVal)
	{
		int i;

		//ハートの数を信頼度アップ量によって決定
		int heartNum = trustUpVal / 5;

		// 数が0であり、trustUpValが0出ない場合はNum=1にする
		if( trustUpVal > 0 && heartNum == 0 )
		{
			// There is one heart per 5 points by integer division: 23 gives 4, 3 gives 0 and is
			// raised to 1 here, and 0 or less spawns none.
			heartNum = 1;
		}

		float radius = c_offset;
		float delay = 0f;

		//ハートを飛ばしていく位置
		_endPos = endPos;
		// All hearts share this target, set 15 lower on Y than the given end position. A later
		// Create replaces it for hearts still in flight.
		_endPos.y -= 15f;

		if( heartNum <= 1 )
		{
			radius = 0f;
		}
		else
		{
			// A single heart spawns exactly at startPos. More hearts spread within 50 × (1 + 2 ×
			// Clerp.Lerp(count, 100)) of it.
			radius *= ( 1 + 2 * Clerp.Lerp( heartNum, 100f ) );
		}
		for (i = 0; i < heartNum; i++)
		{
			//生成
			CreateHeart(startPos, radius, delay);
		}
	}

	//ハートを生成する
	void CreateHeart(Vector3 occur, float offs, float delay)
	{
		int idx = ActiveObject(0);
		// When ActiveObject returns -1 the heart is skipped, so hearts beyond the available slots
		// are dropped without notice.
		if (idx != -1) {
			_isEnd = false;

			CguiCrTrustHeart gui = _gui[idx] as CguiCrTrustHeart;
			if (gui != null) {
				occur = CgameUtility.VecRandomPos(occur, 0f, offs);
				gui.Born(occur, delay);
				Open(idx, false);
			}
		}
	}
	void UpdateHeart(int guiNo)
	{
		if(_gui[guiNo] == null || !_obj[guiNo].active){
			return;
		}

		_isEnd = false; 

		CguiCrTrustHeart heart = _gui[guiNo] as CguiCrTrustHeart;

		// Throw is called every frame with a fresh random value between 0 and 0.5, so the heart's
		// movement varies from frame to frame.
		if (heart != null) {
			//---ランダム処理ここから---
			//移動速度を、少しランダムにしてエフェクトをキレイに

			Vector3 endPos = _endPos;
			
			//コレくらいが限界
			float vRange = Random.Range(0f, 0.5f);
			//---ランダム処理ここまで---
			
			//行き先を決める
			heart.Throw(endPos, vRange,0.5f);
			heart.SetEndPos(endPos);

			//座標移動
			if( heart.IsEnd() )
			{
				// When the heart reports it has arrived, sound number 97 plays and its slot is
				// closed for reuse.
				int soundNo = 97;
				CsoundManagerCri.Instance.Play( soundNo, false, 0f, 8, 0, 5 );
				Close(guiNo,false);
			}
		}
	}

	////////////////////////////////
	// 仮装関数
	////////////////////////////////

	protected override void Init()
	{
		if (CtrustEffManager._trustEffMgr != null) {
			// 本クラスはシーン上にただ１つ存在する前提なので、複数作らないようにチェックしています
			Debug.LogWarning("CtrustEffManagerは複数作成できません");
			// A second instance returns before base.Init, so it never builds a pool and Instance
			// keeps pointing at the first instance.
			return;
		}
		CtrustEffManager._trustEffMgr = this;

		base.Init();

		// オブジェクトのプール
		InitObjectPool(c_heartNum, -700, -700, false, false);
		for (int i = 0; i < c_heartNum; i++) {
			CreateObject(i, 0,0);
		}
	}

	protected override void Term()
	{
		if (CtrustEffManager._trustEffMgr == this) CtrustEffManager._trustEffMgr = null;
		base.Term();
	}
	
	protected override void Run()
	{
		base.Run();

		// Assumed ended before the loop; any active heart in UpdateHeart sets it back to false.
		_isEnd = true;

		for(int i=0; i<_gui.Length; i++){
			UpdateHeart(i);
		}

	}
}
