/*
 * Loads assets from Resources, either at once or through a queue that runs one asynchronous load
 * at a time. Cfile holds each request's name, type, state and result. CfileManager.Update removes
 * the finished head of the queue together with every cancelled entry, then starts the next head's
 * coroutine, so at most one load starts per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ファイルの Resources ロード管理
public enum eFileState{
	non = 0,	// リクエストしてない
	load,		// リクエスト中
	success,	// ロード終了
	failure,	// ロード失敗
}
public enum eFileType{
	non = 0,
	sprite,
}
public class Cfile {
	private eFileState _state;
	private string _filename;
	private eFileType _fileType;
	private UnityEngine.Object _asset;
	private bool _cancel;
	private ResourceRequest _request;
	private Coroutine _coroutine;
	public Cfile(){
		_state = eFileState.non;
		_filename = string.Empty;
		_fileType = eFileType.non;
		_asset = null;
	}
	public eFileState GetState(){ return _state; }
	public UnityEngine.Object asset{ get{ return _asset; } }
	public Coroutine coroutine{ set{ _coroutine = value; } get{ return _coroutine; } }
	public bool cancel{ 
		set{ 
			_cancel = value; 
		} 
		get{ 
			return _cancel; 
		} 
	}
	public void Unload(){
		if(_asset != null){
			Resources.UnloadAsset(_asset);
			_asset = null;
		}
	}
	public void Load( string filepath, eFileType fileType, bool async ){
		_filename = filepath;
		_fileType = fileType;
		_state = eFileState.non;
		// The async path only records the name and type and leaves the state at non, which is what
		// Update looks for before starting LoadAsyncCoroutine.
		if(async == false){
			switch(_fileType){
			case eFileType.sprite:
				_asset = Resources.Load<Sprite>(_filename);
				break;
			default:
				_asset = Resources.Load(_filename);
				break;
			}
			if(_asset != null){
				_state = eFileState.success;
			}else{
				_state = eFileState.failure;
			}
		}else{
		}
	}
	public IEnumerator LoadAsyncCoroutine(){
		if(_filename == null){
			yield break;
		}
		_state = eFileState.load;
		switch(_fileType){
		case eFileType.sprite:
			_request = Resources.LoadAsync( _filename, typeof(Sprite) );
			break;
		default:
			_request = Resources.LoadAsync( _filename );
			break;
		}
		yield return _request;
		// A missing asset yields a null asset and the failure state.
		_asset = _request.asset;
		if(_asset != null){
			_state = eFileState.success;
		}else{
			_state = eFileState.failure;
		}
		yield return null;
	}
}
public class CfileManager : MonoBehaviour {
	private List<Cfile> _list;
	void Awake() {
		_list = new List<Cfile>();
	}
	void Start () {
	
	}
	void Update () {
		if(_list.Count > 0){
			eFileState state = _list[0].GetState();
			// A cancelled head is not skipped: it is removed only after its load finishes, and
			// cancelled entries behind it are dropped at the same time.
			if(state != eFileState.non && state != eFileState.load){
				_list[0].coroutine = null;
				_list.RemoveAt(0);
				for(int i=_list.Count-1; i>=0; i-- ){
					if(_list[i].cancel == true){
						_list.RemoveAt(i);
					}
				}
			}
			if(_list.Count > 0){
				state = _list[0].GetState();
				if(state == eFileState.non){
					_list[0].coroutine = StartCoroutine( _list[0].LoadAsyncCoroutine() );
				}
			}
		}
	}
	public Cfile Load(string filename,eFileType fileType,bool async){
		Cfile file = new Cfile();
		file.Load(filename,fileType,async);
		// Synchronous loads finish before returning and are never queued, so IsEnd does not wait
		// for them.
		if(async == true){
			_list.Add(file);
		}
		return file;
	}
	public bool IsEnd(){
		return (_list.Count == 0);
	}
	public void Cancel( Cfile file ){
		for(int i=0; i<_list.Count; i++){
			if(_list[i] == file){
				_list[i].cancel = true;
				break;
			}
		}
	}
	/// <summary>
	/// Looks only at the queue, so it returns false once the file has been removed.
	/// </summary>
	public bool IsCancel( Cfile file ){
		bool cancel = false;
		for(int i=0; i<_list.Count; i++){
			if(_list[i] == file && _list[i].cancel == true){
				cancel = true;
				break;
			}
		}
		return cancel;
	}
	public void Cancel(){
		for(int i=0; i<_list.Count; i++){
			_list[i].cancel = true;
		}
	}
	public bool IsCancel(){
		bool cancel = false;
		for(int i=0; i<_list.Count; i++){
			if(_list[i].cancel == true){
				cancel = true;
				break;
			}
		}
		return cancel;
	}
}
