namespace Calbevan.Barcodes
{
	using System.Collections;

	/// <summary>Enumerates the bars of a barcode image, one <see cref="Bar"/> for each bar stripe.</summary>
	public class BarEnumerator : IEnumerator
	{
		private Barcode				_barcode;		// The barcode enumerated.
		private int					_moduleWidth;	// Width of one module.
		private BarCharEnumerator	_chars;			// Characters of the symbol.
		private Bars				_bars;			// The current character.
		private CharDef				_charDef;		// Buffer for the current character's stripes.
		private int					_stripe;		// Next stripe of the current character.
		private int					_x;				// Offset in modules of the next stripe.
		private Bar					_current;		// The current bar.

		/// <summary>
		/// Positions are kept in modules and multiplied by moduleWidth only when a Bar is made.
		/// </summary>
		internal BarEnumerator(Barcode barcode, int moduleWidth)
		{
			_barcode = barcode;
			_moduleWidth = moduleWidth;
			Reset();
		}

		/// <summary>Gets the current bar.</summary>
		public object Current
		{
			get { return _current; }
		}

		/// <summary>Advances to the next bar.</summary>
		public bool MoveNext()
		{
			// Loops until it meets a bar stripe, since spaces only advance _x. Returns false once
			// BarCharEnumerator has no more pieces.
			BarcodeSpec spec = _barcode._symbol._spec;
			for (;;)
			{
				CharDef charDef = _bars.GetCharDef();
				// Also true before the first call, while _bars holds no character yet.
				if (charDef == null || _stripe >= charDef.BCGETNUMSTRIPE())
				{
					if (!_chars.NextBars(_bars, _charDef))
					{
						return false;
					}
					_stripe = 0;
					// Each piece starts at its own offset, so margins and inter-char gaps count
					// without being stripes.
					_x = _bars.GetOffset();
					continue;
				}

				uint stripe = charDef.BCGETSTRIPE(_stripe++);
				bool isBar = CharDef.BCSTRIPEISBAR(stripe);
				int ind = (0 != (spec.bdStyle & BarcodeSpec.BCS_1WIDTH2HEIGHTS)) ? 0 : CharDef.BCSTRIPEWTHIND(stripe);
				int width = isBar ? spec.bdBarExt[ind] : spec.bdSpaceExt[ind];
				int x = _x;
				_x += width;
				if (!isBar)
				{
					continue;
				}

				BarcodeBarStyles style = 0;
				uint charStyle = _bars.GetStyle();
				if (0 != (charStyle & Bars.BMSETADDON))
				{
					style |= BarcodeBarStyles.AddOnBar;
				}
				if (0 != (charStyle & Bars.BMSETLONGBAR))
				{
					style |= BarcodeBarStyles.LongBar;
				}
				// Only character codes with bit 0x80 carry a height kind in stripe bits 1-2; kind
				// 0 adds no style.
				if (0 != (charDef.GetCharCode() & 0x80))
				{
					// Height kind: 0 tracker, 1 descender, 2 ascender, 3 full.
					switch ((stripe >> 1) & 3)
					{
						case 1:
							style |= BarcodeBarStyles.LowerBar;
							break;
						case 2:
							style |= BarcodeBarStyles.HigherBar;
							break;
						case 3:
							style |= BarcodeBarStyles.LongBar;
							break;
					}
				}
				// With x 12, width 2 and moduleWidth 3 the bar spans 36 to 42.
				_current = new Bar(x * _moduleWidth, width * _moduleWidth, style);
				return true;
			}
		}

		/// <summary>Goes back to before the first bar.</summary>
		public void Reset()
		{
			// The new enumerator reads the symbol as it is at Reset, so later data changes need
			// another Reset.
			_chars = _barcode._symbol.EnumerateBars();
			_bars = new Bars();
			_charDef = new CharDef();
			_stripe = 0;
			_x = 0;
		}
	}
}
