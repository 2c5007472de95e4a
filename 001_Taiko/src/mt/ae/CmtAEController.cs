using System;
using UnityEngine;

namespace mt.ae
{
	/// <summary>
	/// Plays AE animations over a set of layers. A clip lasts its frame count at the clip rate; a
	/// clip with no frames ends as soon as it starts.
	/// </summary>
	public class CmtAEController : MonoBehaviour
	{
		/// <summary>
		/// One animation.
		/// </summary>
		[Serializable]
		public struct sClip
		{
			public string		name;
			public int			frameNum;
		}

		[SerializeField]
		private sClip[]				_clips = null;
		[SerializeField]
		private CmtAELayer[]		_layers = null;
		/// <summary>
		/// Frames a second.
		/// </summary>
		[SerializeField]
		private float				_fps = 30f;

		private int					_playNo = -1;
		private bool				_playing = false;
		private bool				_loop = false;
		private bool				_reverse = false;
		private bool				_pause = false;
		private float				_pos = 0f;
		private float				_speed = 1f;
		private float				_timeScale = 1f;
		private bool				_visible = true;
		private Color				_masterColor = Color.white;
		private CmtAELayer			_parentLayer = null;
		private bool				_init = false;

		/// <summary>
		/// Whether the clip playing loops.
		/// </summary>
		public bool Loop
		{
			get { return _loop; }
		}

		/// <summary>
		/// The frame the clip is at.
		/// </summary>
		public float PlaybackPos
		{
			get { return _pos; }
		}

		/// <summary>
		/// Whether the animation is shown.
		/// </summary>
		public bool Visible
		{
			get { return _visible && (_parentLayer == null || _parentLayer.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Ties the layers to this controller; force does it again when it has been done.
		/// </summary>
		public void Init( bool force )
		{
			if( _init && !force ){
				return;
			}
			_init = true;
			for( int i=0; i<_layers.Length; i++ ){
				if( _layers[ i ] != null ){
					_layers[ i ].Init( this );
				}
			}
		}

		/// <summary>
		/// The number of clips.
		/// </summary>
		public int GetAnimCount()
		{
			return _clips.Length;
		}

		/// <summary>
		/// The number of frames of a clip, 0 for none.
		/// </summary>
		public int GetAnimFrame( int animNo )
		{
			if( animNo < 0 || animNo >= _clips.Length ){
				return 0;
			}
			return _clips[ animNo ].frameNum;
		}

		/// <summary>
		/// Plays a clip from a frame, at a speed, forwards or backwards.
		/// </summary>
		public void Play( int animNo, bool loop, float startFrame, float speed, bool reverse )
		{
			if( animNo < 0 || animNo >= _clips.Length ){
				return;
			}
			_playNo = animNo;
			_loop = loop;
			_speed = speed;
			_reverse = reverse;
			_pause = false;
			int frameNum = _clips[ animNo ].frameNum;
			_pos = Mathf.Clamp( reverse ? frameNum - startFrame : startFrame, 0f, frameNum );
			_playing = frameNum > 0 && (reverse ? _pos > 0f : _pos < frameNum);
		}

		/// <summary>
		/// Whether a clip is playing.
		/// </summary>
		public bool IsPlaying()
		{
			return _playing;
		}

		/// <summary>
		/// Pauses or resumes.
		/// </summary>
		public void Pause( bool pause )
		{
			_pause = pause;
		}

		/// <summary>
		/// Stops where it is.
		/// </summary>
		public void Stop()
		{
			_playing = false;
		}

		/// <summary>
		/// Sets the time scale.
		/// </summary>
		public void SetTimeScale( float timeScale )
		{
			_timeScale = timeScale;
		}

		/// <summary>
		/// Shows or hides the animation.
		/// </summary>
		public void SetVisible( bool visible )
		{
			_visible = visible;
		}

		/// <summary>
		/// Sets the colour that every layer is multiplied by.
		/// </summary>
		public void SetMasterColor( Color color )
		{
			_masterColor = color;
		}

		/// <summary>
		/// Makes the animation follow a layer of another controller: its colour and visibility.
		/// </summary>
		public void SetParentLayer( CmtAELayer layer )
		{
			_parentLayer = layer;
		}

		/// <summary>
		/// The colour the layers are multiplied by: the master colour and that of the parent layer.
		/// </summary>
		public Color GetCompositionColor()
		{
			Color color = _masterColor;
			if( _parentLayer != null ){
				color = color * _parentLayer.GetComposition().color;
			}
			return color;
		}

		/// <summary>
		/// A layer, or null for an index out of range.
		/// </summary>
		public CmtAELayer GetLayer( int layerNo )
		{
			if( layerNo < 0 || layerNo >= _layers.Length ){
				return null;
			}
			return _layers[ layerNo ];
		}

		/// <summary>
		/// Shows or hides a layer.
		/// </summary>
		public void SetLayerActive( int layerNo, bool active )
		{
			CmtAELayer layer = GetLayer( layerNo );
			if( layer != null ){
				layer.gameObject.SetActive( active );
			}
		}

		/// <summary>
		/// Sets a layer's sprite.
		/// </summary>
		public void SetLayerSprite( int layerNo, Sprite sprite )
		{
			CmtAELayer layer = GetLayer( layerNo );
			if( layer != null ){
				layer.SetSprite( sprite );
			}
		}

		/// <summary>
		/// Sets a layer's position.
		/// </summary>
		public void SetLayerPosition( int layerNo, Vector3 position )
		{
			CmtAELayer layer = GetLayer( layerNo );
			if( layer != null ){
				layer.transform.localPosition = position;
			}
		}

		/// <summary>
		/// Sets a layer's scale.
		/// </summary>
		public void SetLayerScale( int layerNo, Vector3 scale )
		{
			CmtAELayer layer = GetLayer( layerNo );
			if( layer != null ){
				layer.transform.localScale = scale;
			}
		}

		/// <summary>
		/// Moves the clip on by the frame's time.
		/// </summary>
		private void Update()
		{
			if( !_playing || _pause ){
				return;
			}
			int frameNum = _clips[ _playNo ].frameNum;
			float step = Time.deltaTime * _fps * _speed * _timeScale;
			_pos += _reverse ? -step : step;
			if( _reverse ? _pos <= 0f : _pos >= frameNum ){
				if( _loop ){
					_pos = _reverse ? _pos + frameNum : _pos - frameNum;
				}else{
					_pos = Mathf.Clamp( _pos, 0f, frameNum );
					_playing = false;
				}
			}
		}
	}
}
