using UnityEngine;

namespace Meldator
{
	public static class Find
	{
		/// <summary>
		/// The T on the same GameObject as the component, or null.
		/// </summary>
		public static T ComponentOnGameObject<T>(Component component) => component.GetComponent<T>();
	}
}
