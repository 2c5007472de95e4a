// Stand-in for Unity's web layer (UnityEngine.Networking and WWW), handing on to HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	/// <summary>
	/// A request's body passes through plain byte arrays. UnityWebRequest.Send routes the URL
	/// through the StandInWeb host table, sends it with one shared HttpClient on a worker task and
	/// sets isDone when that task ends. WWW wraps one such request, which it starts in its
	/// constructor.
	/// </summary>
	public class UploadHandler
	{
		public byte[] data { get; protected set; }
	}
	public class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw( byte[] data ){ this.data = data; }
	}
	public class DownloadHandler
	{
		public byte[] data { get; internal set; }
		public string text { get { return data == null ? "" : System.Text.Encoding.UTF8.GetString( data ); } }
	}
	public class DownloadHandlerBuffer : DownloadHandler { }

	public class UnityWebRequest : IDisposable
	{
		internal static readonly HttpClient Client = new HttpClient();
		private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
		private CancellationTokenSource _cancel;
		private AsyncOperation _operation;
		private volatile bool _isDone;

		public UnityWebRequest( string url ){ this.url = url; method = "GET"; }
		public UnityWebRequest( string url, string method ){ this.url = url; this.method = method; }

		public string url { get; set; }
		public string method { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public bool isDone { get { return _isDone; } }
		/// <summary>A network failure, not an HTTP error status (Unity 5's meaning).</summary>
		public bool isError { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }

		public void SetRequestHeader( string name, string value ){ _headers[ name ] = value; }

		public AsyncOperation Send()
		{
			_operation = new WebOperation( this );
			_cancel = new CancellationTokenSource();
			HttpRequestMessage request = new HttpRequestMessage( new HttpMethod( method ), StandInWeb.Route( url ) );
			if( uploadHandler != null && uploadHandler.data != null ){
				request.Content = new ByteArrayContent( uploadHandler.data );
			}
			foreach( var h in _headers ){
				if( !request.Headers.TryAddWithoutValidation( h.Key, h.Value ) && request.Content != null ){
					request.Content.Headers.TryAddWithoutValidation( h.Key, h.Value );
				}
			}
			System.Threading.Interlocked.Increment( ref StandInWeb.InFlight );
			Task.Run( async () => {
				try {
					HttpResponseMessage response = await Client.SendAsync( request, _cancel.Token );
					responseCode = (long)response.StatusCode;
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					if( downloadHandler != null ) downloadHandler.data = body;
				} catch( Exception e ){
					isError = true;
					error = e is OperationCanceledException ? "Request aborted" : "Cannot connect to destination host";
					responseCode = 0;
				}
				_isDone = true;
				System.Threading.Interlocked.Decrement( ref StandInWeb.InFlight );
			} );
			return _operation;
		}

		public void Abort()
		{
			if( _cancel != null ) _cancel.Cancel();
		}

		public void Dispose(){ Abort(); }

		private sealed class WebOperation : AsyncOperation
		{
			private readonly UnityWebRequest _request;
			public WebOperation( UnityWebRequest request ){ _request = request; }
			public override bool isDone { get { return _request.isDone; } }
		}
	}

	/// <summary>
	/// STAND-IN ONLY. A hosts-like table: a request to a named host goes to another base URL
	/// (the server stand-in on 127.0.0.1), so no fixed address named in the game is called.
	/// </summary>
	public static class StandInWeb
	{
		public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
		/// <summary>Requests sent and not yet answered.</summary>
		public static int InFlight;

		public static string Route( string url )
		{
			Uri uri = new Uri( url );
			string target;
			if( !Hosts.TryGetValue( uri.Host, out target ) ) return url;
			return target.TrimEnd( '/' ) + uri.PathAndQuery;
		}
	}
}

namespace UnityEngine
{
	/// <summary>Unity's older web request, yielded until it is done.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private readonly Networking.UnityWebRequest _request;

		public WWW( string url ) : this( url, null, null ){ }
		public WWW( string url, byte[] postData ) : this( url, postData, null ){ }
		public WWW( string url, byte[] postData, Dictionary<string, string> headers )
		{
			this.url = url;
			_request = new Networking.UnityWebRequest( url, postData == null ? "GET" : "POST" );
			if( postData != null ) _request.uploadHandler = new Networking.UploadHandlerRaw( postData );
			_request.downloadHandler = new Networking.DownloadHandlerBuffer();
			if( headers != null ) foreach( var h in headers ) _request.SetRequestHeader( h.Key, h.Value );
			_request.Send();
		}

		public string url { get; private set; }
		public bool isDone { get { return _request.isDone; } }
		/// <summary>
		/// Progress jumps from 0 to 1 when the request ends. It has no partial values, unlike
		/// Unity's WWW, which reports progress during a download.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { return _request.downloadHandler.data ?? new byte[0]; } }
		public string text { get { return _request.downloadHandler.text; } }
		/// <summary>Null on success; a network error, or the status line for an HTTP error.</summary>
		public string error
		{
			get {
				if( !isDone ) return null;
				if( _request.isError ) return _request.error;
				return _request.responseCode >= 400 ? _request.responseCode + " Error" : null;
			}
		}
		public void Dispose(){ _request.Dispose(); }
	}
}
