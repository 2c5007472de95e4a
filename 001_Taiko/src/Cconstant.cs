/*
 * Holds the game's constants in one class: version values, screen and camera sizes, capacity
 * limits for game objects, battle tuning values, depth values for drawing layers, and settings
 * grouped under the names of the files that use them. A few values are derived from others here.
 * Changing a base value such as appearTime or layerGimmick therefore moves the values built on it
 * as well.
 */
using UnityEngine;

// 定数定義
public class Cconstant
{
	public const string	appVer			= "1.0.4";							// アプリバージョン
	public const string	limitTime		= "2030/07/31";						// 強制アップデート開始時間
	public const string multiVer		= "1";								// マルチのバージョン
	public const int	tutorialVer		= 1;								// チュートリアルバージョン
	public const int	saveVer			= 1;								// セーブバージョン
	public const int	gameVer			= 1;								// ゲームバージョン
	public const string serverName		= "-PROD";							// 本番サーバー

	// 共通
	public const float	frameRate		= 30.0f;							// フレームレート
	
	public const float	parcent			= 100.0f;							// パーセント
	public const float	parmil			= 1000.0f;							// パーミル
	/// <summary>
	/// The screen and camera sizes are both 640 by 1136, so both coordinate spaces have the same
	/// dimensions.
	/// </summary>
	public const float	screenWidth		= 640.0f;							// 画面幅
	public const float	screenHeight	= 1136.0f;							// 画面高さ
	public const float	worldWidth		= 640.0f;							// カメラ座標幅
	public const float	worldHeight		= 1136.0f;							// カメラ座標高さ
	
	/// <summary>
	/// Zero is reserved as the no-value marker for unique numbers and IDs, so a real unique number
	/// or ID must not be zero.
	/// </summary>
	public const long	invalidUniqueNo	= 0;								// 無効なユニーク番号
	public const int	invalidID		= 0;								// 無効なID
	/// <summary>
	/// 255 lies outside the valid cost range 0 to 99 set by costMax, so it can mark a missing cost
	/// without clashing with a real one.
	/// </summary>
	public const byte	invalidCost		= byte.MaxValue;					// 無効なコスト
	public const float	effectScale		= 50.0f;							// エフェクトの長さ
	public const int	nameMax			= 10;								// 10文字はいる名前
	public const int	deckNameMax		= 10;								// 10文字はいるデッキ名
	public const int	levelMax		= 100;								// レベル最大値
	public const int	comboMax		= 999;								// コンボ最大値
	public const byte	costMax			= 99;								// コスト最大値
	public const int	charaMax		= 3;								// キャラの最大数
	public const int	followMax		= 1;								// フォロワーの最大数
	public const int	unitMax			= 4;								// ユニットの最大数
	public const int	deckMax			= 10;								// デッキの最大数
	public const int	gemMax			= 10;								// 宝石装備最大数
	public const int	abilityMax		= 8;								// 特性装備最大数
	public const int	godMaxHp		= 18750;								// 女神最大HP
	public const int	godMaxDef		= 187;								// 女神最大防御力
	public const int	godMaxSpeed		= 5760;								// 女神最大速度
	public const int	godMaxStr		= 7500;								// 女神最大攻撃力
	public const int	enemyMax		= 64;								// 敵の最大数
	public const int	partnerMax		= 3;								// パートナーの最大数
	public const int	shotMax			= 256;								// ショットの最大数
	public const int	shotSeqMax		= 128;								// ショットシーケンスの最大数
	public const int	canMax			= 512;								// 缶の最大数
	public const int	markerMax		= 8;								// マーカーの最大数
	public const int	lockMax			= 24;								// ロックオンの最大数
	public const int	explosionMax	= 32;								// 炸裂の最大数
	public const int	gimmickMax		= 32;								// ギミックの最大数
	public const int	statusMax		= 52;								// ステータスの最大数
	public const int	battleItemMax	= 32;								// 戦闘アイテムの最大数
	public const int	costCountMax	= 32;								// コストカウントの最大数
	public const int	wallFireMax		= 64;								// 壁発火の最大数
	public const int	gionMax			= 64;								// GIONの最大数
	public const int	bgObjMax		= 16;								// 背景オブジェの最大数
	public const int	expectMax		= 32;								// 予測表示の最大数
	public const int	useItemMax		= 12;								// 戦闘時の使用アイテム最大数

	public const float	godRadius		= 50.0f;							// 女神の当たり判定半径

	public const float	battleItemRadius
										= 37.0f;							// アイテムの当たり判定半径
	public const float	gimmickRadius	= 80.0f;							// ギミックの存在半径
	public const float	moveSmoothSpeed	= 1000.0f;							// 移動座標の補完スピード
	public const float	laserSpeed		= 3000.0f;							// レーザーの止まる速度

	public const float	homingDeg		= 360.0f;							// ホーミングの補正
	public const float	appearTime		= 0.5f;								// 出現時間
	/// <summary>
	/// Derived from appearTime: 0.5 × 0.5 gives a 0.25 second delay, so changing appearTime changes
	/// this too.
	/// </summary>
	public const float	appearDelay		= appearTime * 0.5f;				// 出現遅延時間
	public const float	debuffIconInterval
										= 1.0f;								// デバフアイコンの切り替え時間
	public const float	dotInterval		= 0.25f;							// DoTのダメージレート
	public const float	useItemInterval	= 0.5f;								// 使用アイテムのカーソル移動の間隔

	public const int	gyroSamples 	= 30;								// ジャイロを計算するサンプル数
	public const float	gyroPow 		= 0.5f;								// スワイプの強さに比例して動かされる力
	
	public const float	effectOffs		= 300.0f;							// エフェクトオブジェクトのオフセット値
	
	// レイヤ
	public const float	layerGimmick	= -10.0f;							// ギミックレイヤ
	/// <summary>
	/// Each layer is a multiple of layerGimmick: enemy -100, boss -200, shot and item both -300,
	/// goddess -310. Changing layerGimmick rescales all of them together.
	/// </summary>
	public const float	layerEnemy		= layerGimmick * 10.0f;				// 敵レイヤ
	public const float	layerBoss		= layerGimmick * 20.0f;				// ボスレイヤ
	public const float	layerShot		= layerGimmick * 30.0f;				// ショットレイヤ
	public const float	layerItem		= layerGimmick * 30.0f;				// アイテムレイヤ
	public const float	layerGod		= layerGimmick * 31.0f;				// 女神レイヤ

	//Amazon
	public const string identityPoolId  			= "YOUR_IDENTITY_POOL_ID";
	public const string androidPlatformApplicationArn	=  "YOUR_ANDROID_PLATFORM_APPLICATION_ARN";
	public const string iOSPlatformApplicationArn		=  "YOUR_IOS_PLATFORM_APPLICATION_ARN";

	// Androidのプッシュ通知を受け取るためのキー
	public const string senderID		=  "YOUR_SENDER_ID";

	// 演出処理
	public const float	catapultTime	= 1.0f;								// 打ち出しの時間
	// Cdamage.cs
	public const float	areaXMin		= -315;								// 衝突範囲X最小
	/// <summary>
	/// The collision area runs from -315 to +315 in X, which is 630 wide. In Y it runs from -300 to
	/// +450, which is 750 tall. It is centred on X but reaches further on the positive Y side.
	/// </summary>
	public const float	areaXMax		= +315;								// 衝突範囲X最大
	public const float	areaYMin		= -300;								// 衝突範囲Y最小
	public const float	areaYMax		= +450;								// 衝突範囲Y最大
	/// <summary>
	/// The reduced display splits its range into 11 columns and 12 rows, 132 cells in all.
	/// </summary>
	public const int	sectionX		= 11;								// 縮尺表示の横
	public const int	sectionY		= 12;								// 縮尺表示の縦
	// Cplayer.cs
	public const float	pendulumTime	= 0.8f;								// 画面ブレの減衰時間
	public const float	pendulumDegreeMax
										= 900;								// 画面ブレの角度最大値
	public const float	pendulumMultiLength
										= 200;								// 画面ブレの射程で長さを調整
	public const float	pendulumLength	= 200;								// 画面ブレの長さ

	// Cgame.cs
	// 投げ方による射出角度の強さのし切り直し
	public const float	flickThrowAngle = 15.0f;							// 強い投げ方の角度

	// SkillCtrl.cs
	public const float	criticalDamageMulti
										= 1.5f;								// 会心時の威力倍率
	/// <summary>
	/// The multipliers scale a base value: a 100 damage hit becomes 150 on a critical and 200 under
	/// burst. Burst also scales speed and size by 1.5.
	/// </summary>
	public const float	burstDamageMulti
										= 2.0f;								// バースト時の威力倍率
	public const float	burstSpeedMulti	= 1.5f;								// バースト時の速度倍率
	public const float	burstSizeMulti	= 1.5f;								// バースト時の大きさ倍率
	/// <summary>
	/// Given as a fraction of maximum HP: with 1000 max HP this ratio gives 300.
	/// </summary>
	public const float	hpDangerRate	= 0.3f;								// HP危険域の割合
	public const float stopTime			= 0.5f;								// バーストスキル発動時
	public const float stopDelay		= 0.1f;								// バーストスキル発動時
	public const float cancelPower		= 0.7f;								// キャンセル力の制限
	public const float powerMaxTime		= 0.4f;		// パワーが最大になるまで

	// Cmulti
	public const float multiLimit		= 20;			//マルチ時み自動リタイアまでの制限時間	
}
