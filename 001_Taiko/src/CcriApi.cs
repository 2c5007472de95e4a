/*
 * Loads three CRI prefabs from Resources at "system/…", keeps them across scene loads, and exposes
 * the CriAtom. Initialize creates the library initializer, then the error handler, then the atom
 * object, and marks each with DontDestroyOnLoad. Dispose destroys them in the opposite order and
 * nulls the fields. AtomInstance returns null before Initialize, after Dispose, or when the atom
 * prefab did not yield a GameObject.
 */
using UnityEngine;

/// <summary>
/// CRIAPIクラス
/// </summary>
public class CcriApi {
	/// <summary>
	/// CRIインスタンス
	/// </summary>
	private static CriAtom _criAtom = null;

	/// <summary>
	/// エラー処理
	/// </summary>
	private static CriWareErrorHandler _criWareErrorHandler = null;

	/// <summary>
	/// 初期化処理
	/// </summary>
	private static CriWareInitializer _criWareInitializer = null;

	/// <summary>
	/// 初期化
	/// </summary>
	public static void Initialize() {
		// The result of each Instantiate is cast with "as". When it is not a GameObject, the
		// matching field stays null and the next prefab is still tried.
		GameObject go = Object.Instantiate( Resources.Load( "system/CriWareLibraryInitializer" ) ) as GameObject;
		if( go != null ) {
			_criWareInitializer = go.GetComponent<CriWareInitializer>();
			_criWareInitializer.name = "CriWareLibraryInitializer";
			Object.DontDestroyOnLoad( _criWareInitializer.gameObject );
		}
		go = Object.Instantiate( Resources.Load( "system/CriWareErrorHandler" ) ) as GameObject;
		if( go != null ) {
			_criWareErrorHandler = go.GetComponent<CriWareErrorHandler>();
			_criWareErrorHandler.name = "CriWareErrorHandler";
			Object.DontDestroyOnLoad( _criWareErrorHandler.gameObject );
		}
		go = Object.Instantiate( Resources.Load( "system/CriAtom" ) ) as GameObject;
		if( go != null ) {
			_criAtom = go.GetComponent<CriAtom>();
			_criAtom.name = "CriAtom";
			Object.DontDestroyOnLoad( _criAtom.gameObject );
		}
	}

	/// <summary>
	/// 解放
	/// </summary>
	public static void Dispose() {
		// Atom goes first, then the error handler, then the initializer. Each null check lets
		// Dispose run twice, or after a partial Initialize.
		if( _criAtom != null ) {
			Object.Destroy( _criAtom.gameObject );
			_criAtom = null;
		}
		if( _criWareErrorHandler != null ) {
			Object.Destroy( _criWareErrorHandler.gameObject );
			_criWareErrorHandler = null;
		}
		if( _criWareInitializer != null ) {
			Object.Destroy( _criWareInitializer.gameObject );
			_criWareInitializer = null;
		}
	}

	/// <summary>
	/// インスタンスの取得
	/// </summary>
	public static CriAtom AtomInstance {
		get { return _criAtom; }
	}

}
