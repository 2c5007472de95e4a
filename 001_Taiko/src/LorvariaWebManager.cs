using UnityEngine;
using Taiko;

/// <summary>
/// ゲームサーバー通信管理
/// </summary>
public class LorvariaWebManager : MonoBehaviour
{
	private static LorvariaWebManager _instance;

	/// <summary>
	/// シングルトンインスタンス（なければ生成）
	/// </summary>
	public static LorvariaWebManager Instance
	{
		get
		{
			if( _instance == null )
			{
				GameObject obj = new GameObject( "LorvariaWebManager" );
				DontDestroyOnLoad( obj );
				_instance = obj.AddComponent<LorvariaWebManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 公開ユーザーID
	/// </summary>
	public string GetPublicUserId()
	{
		return TaikoAuth.GetPublicUserId();
	}
}
