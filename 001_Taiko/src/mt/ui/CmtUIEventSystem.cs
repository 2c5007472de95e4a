using UnityEngine;

namespace mt.ui
{
	/// <summary>
	/// The input gate that a flow hands to its GUIs: while it is disabled, the buttons that were
	/// given it take no touches.
	/// </summary>
	public class CmtUIEventSystem : MonoBehaviour
	{
		/// <summary>
		/// Whether the buttons behind this gate take touches.
		/// </summary>
		private bool				_enabled = true;

		/// <summary>
		/// Whether the buttons behind this gate take touches.
		/// </summary>
		public bool Enabled
		{
			get { return _enabled && isActiveAndEnabled; }
			set { _enabled = value; }
		}
	}
}
