namespace Calbevan.Barcodes
{
	/// <summary>One character of a symbol as BarCharEnumerator hands it out: its stripes, where it starts and how wide it is.</summary>
	internal class Bars
	{
		/// <summary>
		/// The BMSET* values are bits combined with OR; the first character of the main symbol
		/// carries BMSETMAIN | BMSETBEGIN, that is 5.
		/// </summary>
		public const uint BMSETMAIN		= 1;	// Character of the main symbol.
		public const uint BMSETADDON	= 2;	// Character of the add-on.
		public const uint BMSETBEGIN	= 4;	// First character of the main symbol.
		public const uint BMSETBEGINA	= 8;	// First character of the add-on.
		public const uint BMSETLONGBAR	= 16;	// The whole character is drawn with long bars.

		private CharDef	_charDef;	// Stripes of the character.
		private int		_offset;	// Offset in modules from the left edge, left margin included.
		private int		_width;		// Width in modules.
		private uint	_style;		// BMSET* style bits.

		/// <summary>Sets the character, its offset and width in modules, and its style.</summary>
		public void SetAll(CharDef charDef, int offset, int width, uint style)
		{
			_charDef = charDef;
			_offset = offset;
			_width = width;
			_style = style;
		}

		/// <summary>Gets the stripes of the character.</summary>
		public CharDef GetCharDef()
		{
			return _charDef;
		}

		/// <summary>Gets the offset in modules, left margin included.</summary>
		public int GetOffset()
		{
			return _offset;
		}

		/// <summary>Gets the width in modules.</summary>
		public int GetWidth()
		{
			return _width;
		}

		/// <summary>Gets the BMSET* style bits.</summary>
		public uint GetStyle()
		{
			return _style;
		}
	}
}
