/*
 * Walks a barcode's bar enumeration at scale 1 to its end and flattens it: Of into one "x:width"
 * string, Styles into a list, so tests can compare positions and styles with expected values.
 */
using System.Collections.Generic;
using Calbevan.Barcodes;

namespace Calbevan.Barcodes.Tests
{
	/// <summary>The bars of a barcode as "x:width" and their styles, through EnumerateBars(1).</summary>
	internal static class BarList
	{
		public static string Of(Barcode barcode)
		{
			List<string> bars = new List<string>();
			BarEnumerator e = barcode.EnumerateBars(1);
			while (e.MoveNext())
			{
				Bar bar = (Bar)e.Current;
				bars.Add(bar.X + ":" + bar.Width);
			}
			// A barcode that yields no bars gives an empty string.
			return string.Join(" ", bars);
		}

		public static List<BarcodeBarStyles> Styles(Barcode barcode)
		{
			List<BarcodeBarStyles> styles = new List<BarcodeBarStyles>();
			BarEnumerator e = barcode.EnumerateBars(1);
			while (e.MoveNext())
				styles.Add(((Bar)e.Current).Style);
			return styles;
		}
	}
}
