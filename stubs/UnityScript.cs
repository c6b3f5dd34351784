// Stand-in for the UnityScript runtime library: the one builtin the game calls.
using System.Globalization;

namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		/// <summary>The number in the text, or NaN when it holds none.</summary>
		public static float parseFloat(string value) => float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN;
	}
}
