/*
 * Keeps the alpha byte of every color tag in a CfontObject's text equal to the font colour's
 * alpha. It rewrites the text whenever the alpha or the text changes, and does nothing until Init
 * is called.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class CfontAlphaReflection : MonoBehaviour {
	[SerializeField]
	private CfontObject _font;
	private Regex _regex;
	private float _preAlpha;
	private string _preText;
	private bool _initFlg;

	public void Init(){
		if(_initFlg == false){
			_initFlg = true;
			// アルファ値フィルタ用の正規表現
			string pattern = @"(<color=""?#[a-f0-9]{6})([a-f0-9]{2})?(""?>)";
			_regex = new Regex(pattern, RegexOptions.IgnoreCase);
			_preAlpha = 255;
			_preText = string.Empty;
		}
	}
	// Update is called once per frame
	void LateUpdate () {
		if(_initFlg == false){ return; }
		float alpha = _font.GetColor().a;
		string text = _font.GetText();
		if( Mathf.Approximately( alpha,_preAlpha) == false ||
		    text.Equals(_preText) == false ){
			UpdateAlpha(alpha);
			_preAlpha = alpha;
			_preText = text;
		}
	}
	private void UpdateAlpha(float alpha){
		// アルファ値更新
		string alphaHex = ConvToHex(alpha);
		// Keeps groups 1 and 3 and puts the new alpha between them, replacing any alpha byte that
		// was there before.
		string rep = "${1}" + alphaHex + "${3}";
		_font.SetText( _regex.Replace(_font.GetText(), rep));
	}
	private string ConvToHex(float alpha){
		// Truncates to a 0–255 byte and pads to two digits: alpha 0.5 gives 127, "7f", and 0.03
		// gives 7, "07".
		int a = (int)(alpha * 255);
		string hex = System.Convert.ToString(a,16);
		if(a < 16){
			hex = "0" + hex;
		}
		return hex;
	}
}
