namespace Calbevan.Barcodes
{
	/// <summary>Font metrics in the units of the Graphics a barcode is drawn on.</summary>
	internal class FontMetric
	{
		public float CellAscent;		// Ascent of the font's cell.
		public float CellDescent;		// Descent of the font's cell.
		public float tmHeight;			// Line spacing.
		public float InternalLeading;	// Cell height less the em height.

		/// <summary>Turns font family design units into Graphics units.</summary>
		/// <param name="cellAscent">Cell ascent in design units.</param>
		/// <param name="cellDescent">Cell descent in design units.</param>
		/// <param name="emHeight">Em height in design units.</param>
		/// <param name="lineSpacing">Line spacing in design units.</param>
		/// <param name="scale">Graphics units per design unit.</param>
		public FontMetric(int cellAscent, int cellDescent, int emHeight, int lineSpacing, float scale)
		{
			// All four values use the same scale, so they keep the proportions of the design
			// units.
			CellAscent = cellAscent * scale;
			CellDescent = cellDescent * scale;
			tmHeight = lineSpacing * scale;
			// The terms are summed in design units before scaling. Example: 1854 + 434 - 2048 =
			// 240 design units, then multiplied by scale.
			InternalLeading = (cellAscent + cellDescent - emHeight) * scale;
		}
	}
}
