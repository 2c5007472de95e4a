using Amazon;
using Amazon.CognitoIdentity;
using Amazon.SimpleNotificationService;
using Amazon.SimpleNotificationService.Model;
using UnityEngine;

/// <summary>
/// Registers the device for push notifications: it asks the platform's push service for the
/// device's token, then makes an Amazon SNS endpoint for that token. Once end is set, error tells
/// whether it failed, and endpointAr holds the endpoint's ARN that the game server is sent.
/// </summary>
public class CregisterNotification : MonoBehaviour
{
	private AmazonSimpleNotificationServiceClient	_sns = null;
	private bool					_end = false;
	private bool					_error = false;
	private string					_endpointArn = string.Empty;

	/// <summary>
	/// Whether the last registration has finished.
	/// </summary>
	public bool end
	{
		get { return _end; }
	}

	/// <summary>
	/// Whether the last registration failed.
	/// </summary>
	public bool error
	{
		get { return _error; }
	}

	/// <summary>
	/// The ARN of the endpoint made for this device, or "".
	/// </summary>
	public string endpointAr
	{
		get { return _endpointArn; }
	}

	/// <summary>
	/// Makes the SNS client with the game's Cognito identity pool.
	/// </summary>
	public void Initialize()
	{
		CognitoAWSCredentials credentials = new CognitoAWSCredentials( Cconstant.identityPoolId, RegionEndpoint.APNortheast1 );
		_sns = new AmazonSimpleNotificationServiceClient( credentials, RegionEndpoint.APNortheast1 );
	}

	/// <summary>
	/// Starts a registration: the token, then the endpoint for the platform's application.
	/// </summary>
	public void RegisterDevice()
	{
		_end = false;
		_error = false;
		_endpointArn = string.Empty;
		GCM.Register( Cconstant.senderID, CreateEndpoint, Fail );
	}

	private void CreateEndpoint( string token )
	{
		CreatePlatformEndpointRequest request = new CreatePlatformEndpointRequest();
		request.Token = token;
		request.PlatformApplicationArn = Application.platform == RuntimePlatform.IPhonePlayer ?
			Cconstant.iOSPlatformApplicationArn : Cconstant.androidPlatformApplicationArn;
		_sns.CreatePlatformEndpointAsync( request, ( response, exception ) =>
		{
			if( exception != null ){
				Fail( exception.Message );
				return;
			}
			_endpointArn = response.EndpointArn;
			_end = true;
		} );
	}

	private void Fail( string message )
	{
		Debug.LogWarning( "CregisterNotification: " + message );
		_error = true;
		_end = true;
	}
}
