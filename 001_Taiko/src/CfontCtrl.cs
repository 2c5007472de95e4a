/*
 * Places one instance of a font prefab under each dummy object and hands out their CfontObject
 * components by index. Creation happens only once: Awake does it when a prefab is already
 * assigned, and later CreateFont calls are ignored.
 */
using UnityEngine;

public class CfontCtrl : MonoBehaviour {
	[SerializeField]
	private GameObject _fontPrefab;
	[SerializeField]
	private GameObject[] _dummy;
	private CfontObject[] _font;
	private bool _createEnd;
	public void SetFontPrefab(GameObject fontPrefab){
		_fontPrefab = fontPrefab;
	}
	public void SetDummyArray(GameObject[] dummy){
		_dummy = dummy;
	}
	public void	CreateFont(GameObject fontPrefab){
		if(fontPrefab == null || _createEnd == true){ return; }
		// Set even when there are no dummies; in that case no fonts exist and GetFontCount returns
		// 0.
		_createEnd = true;
		_fontPrefab = fontPrefab;
		if(_dummy != null && _dummy.Length > 0 ){
			_font = new CfontObject[_dummy.Length];
			for(int i=0; i<_dummy.Length; i++ ){
				GameObject go = Instantiate<GameObject>(fontPrefab);
				go.transform.SetParent( _dummy[i].transform,false );
				_font[i] = go.GetComponent<CfontObject>();
			}
		}
	}
	public int GetFontCount(){
		int count = 0;
		if(_font != null){
			count = _font.Length;
		}
		return count;
	}
	public CfontObject	GetFontObject( int fontNo ){
		if(_font == null || fontNo < 0 || fontNo >= _font.Length ){
			return null;
		}
		return _font[fontNo];
	}
	public void Init(){
		if( _fontPrefab != null ){
			CreateFont(_fontPrefab);
		}
	}
	void Awake(){
		Init();
	}
	// Use this for initialization
	void Start () {
	}
	void OnDestroy () {

	}
	void Update () {
		
	}
	void LateUpdate(){
	}
}
