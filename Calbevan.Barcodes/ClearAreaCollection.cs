/*
 * Exposes a barcode's symbol margins through an enum-keyed indexer. Reads go straight to the
 * symbol, while writes store the value and then raise the barcode's change event.
 */
using System;

namespace Calbevan.Barcodes
{
	public class ClearAreaCollection
	{
		readonly Barcode _barcode;

		internal ClearAreaCollection(Barcode barcode)
		{
			_barcode = barcode;
		}

		public int Count
		{
			get { return 5; }
		}

		public int this[BarcodeClearArea clearArea]
		{
			get
			{
				if (clearArea >= BarcodeClearArea.Left && clearArea <= BarcodeClearArea.Bottom)
					return _barcode._symbol.GetMargin(clearArea);
				else
					throw new IndexOutOfRangeException();
			}
			set
			{
				if (clearArea < BarcodeClearArea.Left || clearArea > BarcodeClearArea.Bottom)
					throw new IndexOutOfRangeException();
				_barcode._symbol.SetMargin(clearArea, value);
				// This runs only after the margin is stored, so handlers see the new value.
				_barcode.OnBarcodeChanged(EventArgs.Empty);
			}
		}
	}
}
