/*
 * Converts positions between one perspective 3D camera and indexed orthographic 2D cameras,
 * passing through 0 to 1 viewport rates. Setup order: SetCamera3D, InitCamera2D to size the array,
 * then SetCamera2D for each index in 0 to count-1.
 */
using UnityEngine;

public class CwtsCtrl : MonoBehaviour {
	private static Camera _cam3D;
	private static Camera[] _cam2D;

	// Camera3Dをセット
	public static void SetCamera3D( Camera cam3D ) {
		_cam3D = cam3D;
	}

	// 初期化
	public static void InitCamera2D( int cameraCount ) {
		_cam2D = new Camera[cameraCount];

		for( int i = 0; i < _cam2D.Length; i++ ) {
			_cam2D[i] = null;
		}
	}

	// camera2Dをセット
	public static void SetCamera2D( int cameraNo, Camera cam2D ) {
		_cam2D[cameraNo] = cam2D;
	}

	// スクリーン座標を割合に変換
	private static Vector3 GetScreenRate( Vector3 pos, int cameraNo ) {
		// Example: orthographicSize 5 and aspect 1.6 give height 10 and width 16. A point 4 units
		// right of the camera gives 4/16+0.5 = 0.75.
		float camHeight = _cam2D[cameraNo].orthographicSize * 2.0f;
		float camWidth = _cam2D[cameraNo].aspect * camHeight;
		Vector3 camPos = _cam2D[cameraNo].gameObject.transform.localPosition;
		Vector3 posRate = Vector3.zero;
		posRate.x = (pos.x - camPos.x) / camWidth + 0.5f;
		posRate.y = (pos.y - camPos.y) / camHeight + 0.5f;
		return posRate;
	}

	// 割合からスクリーン座標に変換
	private static Vector3 GetScreenPos( Vector3 rate, int cameraNo ) {
		float camHeight = _cam2D[cameraNo].orthographicSize * 2.0f;
		float camWidth = _cam2D[cameraNo].aspect * camHeight;
		Vector3 camPos = _cam2D[cameraNo].gameObject.transform.localPosition;
		Vector3 pos = Vector3.zero;
		// This inverts GetScreenRate: rate 0.75 with width 16 gives (1.5-1)*16*0.5 = 4 units right
		// of the camera.
		pos.x = (rate.x*2.0f - 1.0f) * camWidth * 0.5f + camPos.x;
		pos.y = (rate.y*2.0f - 1.0f) * camHeight * 0.5f + camPos.y;

		return pos;
	}

	// 3Dから2Dに変換
	public static Vector3 WorldToScreen( Vector3 pos, int cameraNo ) {
		Vector3 rate = _cam3D.WorldToViewportPoint( pos );
		return GetScreenPos( rate, cameraNo );
	}

	// 2Dから3Dに変換
	public static Vector3 ScreenToWorld( Vector3 pos, int cameraNo, float zz ) {
		Vector3 rate = GetScreenRate( pos, cameraNo );
		// zz from 0 to 1 is mapped linearly between the near and far planes. For example, near
		// 0.3, far 1000 and zz 0.5 give a depth of 500.15.
		rate.z = (_cam3D.farClipPlane - _cam3D.nearClipPlane) * zz + _cam3D.nearClipPlane;
		pos = _cam3D.ViewportToWorldPoint( rate );

		return pos;
	}

	// 2Dから2Dに変換
	public static Vector3 ScreenToScreen( Vector3 pos, int srcNo, int dstNo ) {
		Vector3 rate = GetScreenRate( pos, srcNo );
		return GetScreenPos( rate, dstNo );
	}
}
