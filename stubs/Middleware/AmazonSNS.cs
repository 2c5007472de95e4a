// Stand-in for the AWS SDK's push part (Cognito credentials and the Amazon SNS client, an outside
// SDK, not rebuilt): it reaches no AWS service. CreatePlatformEndpointAsync logs the device token
// and answers with a made-up endpoint ARN, or, while StandInRefuse is set (stand-in only, for
// tests), with an error.
using System;
using UnityEngine;

namespace Amazon
{
	public sealed class RegionEndpoint
	{
		public static readonly RegionEndpoint APNortheast1 = new RegionEndpoint( "ap-northeast-1" );

		public string SystemName { get; private set; }

		private RegionEndpoint( string systemName ){ SystemName = systemName; }
	}
}

namespace Amazon.CognitoIdentity
{
	public class CognitoAWSCredentials
	{
		public CognitoAWSCredentials( string identityPoolId, RegionEndpoint region ){ }
	}
}

namespace Amazon.SimpleNotificationService.Model
{
	public class CreatePlatformEndpointRequest
	{
		public string Token { get; set; }
		public string PlatformApplicationArn { get; set; }
	}

	public class CreatePlatformEndpointResponse
	{
		public string EndpointArn { get; set; }
	}
}

namespace Amazon.SimpleNotificationService
{
	using Amazon.CognitoIdentity;
	using Amazon.SimpleNotificationService.Model;

	public class AmazonSimpleNotificationServiceClient
	{
		/// <summary>Stand-in only: while set, every request answers with an error.</summary>
		public static bool StandInRefuse = false;

		private readonly RegionEndpoint _region;

		public AmazonSimpleNotificationServiceClient( CognitoAWSCredentials credentials, RegionEndpoint region ){ _region = region; }

		public void CreatePlatformEndpointAsync( CreatePlatformEndpointRequest request, Action<CreatePlatformEndpointResponse, Exception> callback )
		{
			if( StandInRefuse ){
				Debug.Log( "AmazonSNS: create endpoint refused" );
				callback( null, new InvalidOperationException( "the push service refused the device" ) );
				return;
			}
			string arn = "arn:aws:sns:" + _region.SystemName + ":000000000000:endpoint/standin/" + request.Token;
			Debug.Log( "AmazonSNS: create endpoint " + request.Token + " -> " + arn );
			callback( new CreatePlatformEndpointResponse { EndpointArn = arn }, null );
		}
	}
}
