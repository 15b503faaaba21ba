namespace Calbevan.Barcodes
{
	/// <summary>One character of a symbology: its code and the stripes (bars and spaces) that draw it.</summary>
	/// <remarks>
	/// <para>A stripe is 2 bits: bit 0 set is a bar, clear a space; bit 1 is the width index into bdBarExt / bdSpaceExt.
	/// When the code has bit 0x80 set, a stripe is 3 bits: bit 0 bar or space, bits 1-2 the bar's height kind
	/// (0 tracker, 1 descender, 2 ascender, 3 full).</para>
	/// <para>Stripe 0 is the most significant stripe. A special character's code holds its number of stripes
	/// (code &amp; 0x7F); for data characters BarCharEnumerator sets it.</para>
	/// </remarks>
	internal class CharDef
	{
		private char	_code;		// Character code; bit 0x80 marks 3-bit stripes.
		private uint	_stripes;	// The stripes, stripe 0 in the most significant bits.
		private int		_numStripe;	// Number of stripes.

		/// <summary>Constructs an empty character.</summary>
		public CharDef()
			: this(0, 0)
		{
		}

		/// <summary>Constructs a character from its code and stripes.</summary>
		/// <param name="code">The character code.</param>
		/// <param name="stripes">The stripes, stripe 0 in the most significant bits.</param>
		public CharDef(int code, uint stripes)
		{
			_code = (char)code;
			_stripes = stripes;
			// The count is code & 0x7F, right only for special characters; for a data character
			// such as '0' it gives 48, so _BCSETNUMSTRIPE must set it before stripes are read or
			// written.
			_numStripe = code & 0x7F;
		}

		/// <summary>Gets the character code without the 0x80 bit.</summary>
		public char _BCGETCHARCODE()
		{
			return (char)(_code & 0x7F);
		}

		/// <summary>Gets the raw character code.</summary>
		public char GetCharCode()
		{
			return _code;
		}

		/// <summary>Sets the raw character code.</summary>
		public void SetCharCode(char code)
		{
			_code = code;
		}

		/// <summary>Copies code, stripes and stripe count from another character.</summary>
		public void CopyFrom(CharDef charDef)
		{
			_code = charDef._code;
			_stripes = charDef._stripes;
			_numStripe = charDef._numStripe;
		}

		/// <summary>Gets the number of stripes.</summary>
		public int BCGETNUMSTRIPE()
		{
			return _numStripe;
		}

		/// <summary>Sets the number of stripes.</summary>
		public void _BCSETNUMSTRIPE(int numStripe)
		{
			_numStripe = numStripe;
		}

		/// <summary>Gets stripe i (0 is the first drawn).</summary>
		public uint BCGETSTRIPE(int i)
		{
			int bits = BitsPerStripe();
			// Stripe 0 sits highest: with 4 two-bit stripes in 0xD8 (11 01 10 00), stripe 0 is 3
			// and stripe 3 is 0. A uint holds at most 16 two-bit or 10 three-bit stripes.
			return (_stripes >> ((_numStripe - 1 - i) * bits)) & ((1u << bits) - 1);
		}

		/// <summary>Sets stripe i (0 is the first drawn).</summary>
		public void _BCSETSTRIPE(int i, uint stripe)
		{
			int bits = BitsPerStripe();
			// The position depends on the stripe count and the 0x80 bit, so both must be set
			// before stripes are written; changing either later shifts which bits each index
			// reaches.
			int shift = (_numStripe - 1 - i) * bits;
			uint mask = ((1u << bits) - 1) << shift;
			// Bits of the stripe beyond the stripe width are dropped.
			_stripes = (_stripes & ~mask) | ((stripe << shift) & mask);
		}

		/// <summary>Sets all stripes at once.</summary>
		public void SetStripes(uint stripes)
		{
			_stripes = stripes;
		}

		/// <summary>Tells whether a stripe is a bar.</summary>
		public static bool BCSTRIPEISBAR(uint stripe)
		{
			return (stripe & 1) != 0;
		}

		/// <summary>Gets the width index of a stripe.</summary>
		public static int BCSTRIPEWTHIND(uint stripe)
		{
			return (int)((stripe >> 1) & 1);
		}

		/// <summary>Turns a stripe into a space of the same width.</summary>
		public static uint _BCTURNSTRIPETOSPACE(uint stripe)
		{
			// Clearing bit 0 keeps the width bit, so the space is as wide as the bar was.
			return stripe & ~1u;
		}

		// 3 bits a stripe when the code has bit 0x80 set (bar heights), 2 otherwise.
		private int BitsPerStripe()
		{
			return (0 != (_code & 0x80)) ? 3 : 2;
		}
	}
}
