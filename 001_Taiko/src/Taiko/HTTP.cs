/*
 * Sends JSON POST requests through UnityWebRequest and reports each result to callbacks. Post
 * serialises a flat dictionary to JSON, encodes the ASCII bytes with the static encoder and starts
 * WaitForRequest on a lazily created HTTPSingleton object. That coroutine applies the static
 * headers, waits up to TimeOut seconds of real time, wraps the outcome in a Request and decodes
 * the body before calling onError or onSuccess. The encoder and decoder are static and shared by
 * every request, so SetEncoder and SetDecoder must run before the first Post, since Post invokes
 * both delegates directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Taiko
{
    /// <summary>
    /// Derives from MonoBehaviour so the static Post can run its coroutine on the shared instance.
    /// </summary>
    public class HTTP : MonoBehaviour
    {
        /// <summary>
        /// Privateコンストラクタ
        /// </summary>
        HTTP() { }

        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static HTTP instance;
        /// <summary>
        /// HTTPインスタンス（生成されていなければ新規作成）
        /// </summary>
        private static HTTP Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed component as null, so a
                // destroyed singleton is replaced by a new HTTPSingleton object on next access.
                if (instance == null)
                {
                    GameObject g = new GameObject("HTTPSingleton");
                    instance = g.AddComponent<HTTP>();
                }

                return instance;
            }
        }

        /// <summary>
        /// Both delegates map bytes to bytes: Post applies the encoder to the request body, and the
        /// coroutine applies the decoder to response bodies.
        /// </summary>
        public delegate byte[] ParamDecode(byte[] targetData);
        public delegate byte[] ParamEncode(byte[] targetData);

        /// <summary>
        /// エンコーダ
        /// </summary>
        private static ParamEncode encoder;
        /// <summary>
        /// デコーダ
        /// </summary>
        private static ParamDecode decoder;

        /// <summary>
        /// エンコーダを設定
        /// </summary>
        public static void SetEncoder(ParamEncode e)
        {
            encoder = e;
        }
        /// <summary>
        /// デコーダを設定
        /// </summary>
        public static void SetDecoder(ParamDecode d)
        {
            decoder = d;
        }

        /// <summary>
        /// リクエスト結果
        /// </summary>
        public class Request
        {
            /// <summary>
            /// レスポンスコード
            /// </summary>
            private long _responseCode = 0;
            /// <summary>
            /// データ
            /// </summary>
            private byte[] _data;
            /// <summary>
            /// エラーフラグ
            /// </summary>
            private bool _isError = true;
            /// <summary>
            /// テキストデータ
            /// </summary>
            private string _text = string.Empty;
            /// <summary>
            /// エラーメッセージ
            /// </summary>
            private string _error = string.Empty;

            /// <summary>
            /// レスポンスコード
            /// </summary>
            public long responseCode
            {
                get
                {
                    return _responseCode;
                }
            }

            /// <summary>
            /// エラーフラグ
            /// </summary>
            public bool isError
            {
                get
                {
                    return _isError;
                }
            }

            /// <summary>
            /// テキストデータ
            /// </summary>
            public string text
            {
                get
                {
                    return _text;
                }
                set
                {
                    _text = value;
                }
            }

            /// <summary>
            /// データ
            /// </summary>
            public byte[] data
            {
                get
                {
                    return _data;
                }
                set
                {
                    _data = value;
                }
            }

            /// <summary>
            /// エラーメッセージ
            /// </summary>
            public string error
            {
                get
                {
                    return _error;
                }
            }

            /// <summary>
            /// リクエスト結果クラス
            /// </summary>
            /// <param name="req"></param>
            public Request(UnityWebRequest req)
            {
                // Reads every result field before WaitForRequest disposes the UnityWebRequest.
                this._responseCode = req.responseCode;
                this._isError = req.isError;
                this._text = req.downloadHandler.text;
                this._data = req.downloadHandler.data;
                this._error = req.error;
                Debug.Log("_text" + this._text);
                Debug.Log("_data" + this._data);
                Debug.Log("_error" + this._error);
                Debug.Log("_responseCode" + this._responseCode);
            }

            /// <summary>
            /// お決まりのパターン
            /// </summary>
            public enum Type
            {
                TimeOut,
            }

            /// <summary>
            /// タイムアウトなどによる返却値を作成
            /// </summary>
            /// <param name="type"></param>
            public Request(Request.Type type)
            {
                // Only TimeOut is handled; it mimics an HTTP 408 with null data, so the error path
                // skips decoding and the text stays empty.
                switch (type)
                {
                    case Request.Type.TimeOut:
                        this._responseCode = 408;
                        this._isError = true;
                        this._text = string.Empty;
                        this._data = null;
                        this._error = "Time Out";
                        break;
                }
            }
        }

        /// <summary>
        /// タイムアウト時間
        /// </summary>
        private static float _timeOut = 10f;

        /// <summary>
        /// タイムアウト時間を設定する
        /// </summary>
        public static float TimeOut
        {
            // Read once when a request starts waiting, so a change affects only requests whose
            // coroutine starts afterwards.
            get
            {
                return _timeOut;
            }
            set
            {
                _timeOut = value;
            }
        }

        /// <summary>
        /// ヘッダ
        /// </summary>
        private static Dictionary<String, string> _header = new Dictionary<string, string>()
    {   { "Accept", "application/json" },
        { "Content-type", "application/octet-stream;application/json" },};

        /// <summary>
        /// リクエストヘッダ
        /// </summary>
        public static Dictionary<string, string> RequestHeader
        {
            // The setter replaces the whole dictionary; each request iterates whichever dictionary
            // is current when its coroutine starts.
            get
            {
                return _header;
            }
            set
            {
                _header = value;
            }
        }

        /// <summary>
        /// Postリクエスト
        /// </summary>
        /// <param name="url">リクエストURL</param>
        /// <param name="postParams">パラメータ</param>
        /// <param name="onSuccess">リクエスト成功com</param>
        /// <param name="onError">リクエストエラーcom</param>
        public static Request Post(string url, Dictionary<string, object> postParams, Action<Request> onSuccess, Action<Request> onError = null)
        {
            Debug.Log("url::" + url);
            var www = new UnityWebRequest(url);
            www.method = "POST";
            // The JSON is turned into bytes with ASCII, so any non-ASCII character in a key or
            // value becomes a question mark before encoding.
            byte[] targetData = System.Text.Encoding.ASCII.GetBytes(ConvertJson(postParams));

            byte[] encodetargetData = encoder(targetData);

            // The decoder runs on the encoded bytes only so the round trip can be logged; its
            // result is not sent.
            byte[] decodetargetData = decoder(encodetargetData);

            string targetDataText = System.Text.Encoding.ASCII.GetString(targetData);
            string encodetargetDataText = System.Text.Encoding.ASCII.GetString(encodetargetData);
            string decodetargetDataText = System.Text.Encoding.ASCII.GetString(decodetargetData);

            Debug.Log("targetDatatext::" + targetDataText);
            Debug.Log("targetData::" + targetData);
            Debug.Log("encodeTargetData::" + encodetargetData.Length);
            Debug.Log("encodetext::" + encodetargetDataText);
            Debug.Log("decodetext::" + decodetargetDataText);

            // Only the encoded bytes are uploaded.
            www.uploadHandler = new UploadHandlerRaw(encodetargetData);
            www.downloadHandler = new DownloadHandlerBuffer();
            Instance.StartCoroutine(Instance.WaitForRequest(www, onSuccess, onError));
            // Always returns null; callers get the response only through onSuccess or onError.
            return null;
        }

        /// <summary>
        /// リクエストのコルーチン<br/>
        /// 失敗/タイムアウト時はonError/onSuccessを呼ぶ
        /// </summary>
        /// <param name="www"></param>
        /// <param name="onSuccess"></param>
        /// <param name="onError"></param>
        private IEnumerator WaitForRequest(UnityWebRequest www, Action<Request> onSuccess, Action<Request> onError)
        {
            // Headers are set inside the coroutine before Send, from the dictionary current at
            // that moment.
            foreach (var header in RequestHeader)
            {
                www.SetRequestHeader(header.Key, header.Value);
            }

            www.Send();

            // タイムアウトするまで待つ
            var endTime = Time.realtimeSinceStartup + TimeOut;
            // Yields once per frame; realtimeSinceStartup is unaffected by Time.timeScale, so with
            // TimeOut 10 and a start at 5.0 s, a request still running at 15.0 s is aborted.
            while (!www.isDone && Time.realtimeSinceStartup < endTime)
            {
                yield return null;
            }

            Request ret;
            if (!www.isDone)
            {
                www.Abort();
                // A timed-out request is turned into the synthetic 408 result.
                ret = new Request(Request.Type.TimeOut);
            }
            else
            {
                ret = new Request(www);
            }

            // Any code other than 200 counts as failure even without a transport error, so a 201
            // or 204 response goes to onError.
            if (ret.isError || www.responseCode != 200)
            {
                Debug.Log("UnityWebRequest isError!" + ret.text.Length);
                Debug.Log("UnityWebRequest isError!" + ret.error);
                byte[] decodeError = null;
                // Only a non-empty body is decoded; otherwise ret.text keeps the raw downloaded
                // text, or stays empty after a timeout.
                if (ret.data != null && ret.data.Length > 0)
                {
                    decodeError = decoder(ret.data);
                }
                if (decodeError != null)
                {
                    ret.data = decodeError;
                    // Decoded error bodies are read as UTF-8, whereas request bodies were built as
                    // ASCII.
                    ret.text = System.Text.Encoding.UTF8.GetString(decodeError);
                    Debug.Log("UnityWebRequest decodeData" + ret.text);
                }

                // onError is optional, and without it a failure is visible only in the logs.
                if (onError != null)
                {
                    onError(ret);
                }
            }
            else
            {
                Debug.Log("UnityWebRequest OK!" + ret.text);
                // On success the decoder always runs and replaces both data and text; onSuccess is
                // invoked without a null check, so callers must supply it.
                byte[] decodeData = decoder(ret.data);
                ret.data = decodeData;
                ret.text = System.Text.Encoding.UTF8.GetString(decodeData);
                onSuccess(ret);
            }
            // Disposed after the callback has run; the callbacks get only the Request built from
            // it, never the UnityWebRequest.
            www.Dispose();
        }

        /// <summary>
        /// Writes a flat JSON object: strings and chars are quoted and escaped, booleans are written
        /// as true or false, and every other value with the invariant culture's ToString. A null
        /// value throws at GetType.
        /// </summary>
        private static string ConvertJson(IDictionary dict)
        {
            StringBuilder builder = new StringBuilder();
            bool              first = true;
            builder.Append('{');
            // Pairs follow the dictionary's key order, and first suppresses the comma before the
            // opening pair, so a=1 (int) and b="x" give {"a":1,"b":"x"}.
            foreach (var key in dict.Keys)
            {
                if (!first)
                    builder.Append(",");
                builder.Append('"' + EscapeJsonString(key.ToString()) + '"');
                builder.Append(":");
                // The type check is exact; beyond strings, chars and bools, a float 1.5 is written
                // as 1.5 even where the device locale uses a comma as the decimal separator.
                if (dict[key].GetType() == typeof(string) || dict[key].GetType() == typeof(char))
                {
                    builder.Append('"' + EscapeJsonString(dict[key].ToString()) + '"');
                }
                else if (dict[key] is bool)
                    builder.Append((bool)dict[key] ? "true" : "false");
                else
                    builder.Append(System.Convert.ToString(dict[key], System.Globalization.CultureInfo.InvariantCulture));
                first = false;
            }
            builder.Append('}');
            Debug.Log("ConvertJson;;" + builder.ToString());
            return builder.ToString();
        }

        private static string EscapeJsonString(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
