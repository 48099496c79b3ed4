using System;
using UnityEngine;

namespace Meldator.Legacy
{
	public class MeldatorButtonData : MonoBehaviour
	{
		/// <summary>
		/// Set only by <see cref="MeldatorButtonHandler"/>.
		/// </summary>
		public bool IsHovered { get; internal set; }

		public event Action<TELDEREX_Device> OnPressed;

		internal void Press(TELDEREX_Device device) => OnPressed?.Invoke(device);
	}
}
