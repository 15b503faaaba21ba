using System;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Collection definition for stripe widths.
	/// </summary>
	public class StripeTypeWidthCollection 
	{
		private readonly Barcode	_barcode;
		private readonly bool		_isBarType;
		/// <summary>
		/// Holds no widths itself; every call reads or writes the barcode's symbol, so Count and
		/// values always match its current state.
		/// </summary>
		internal StripeTypeWidthCollection(Barcode barcode, bool isBarType)
		{
			this._barcode		= barcode;
			this._isBarType		= isBarType;
		}

		/// <summary>
		/// Return the number of elements in the container.
		/// </summary>
		public int Count
		{
			get
			{
				if (_isBarType)
					return _barcode._symbol.GetNumBarTypes();
				else
					return _barcode._symbol.GetNumSpaceTypes();
			}
		}

		/// <summary>
		/// Access the internal container by index.
		/// </summary>
		public int this[int index]
		{
			get
			{
				if (index>=Count)
					throw new IndexOutOfRangeException();
				else
				{
					if (_isBarType)
						return _barcode._symbol.GetBarExt(index);
					else
						return _barcode._symbol.GetSpaceExt(index);
				}
			}
			set
			{
				if (index>=Count)
					throw new IndexOutOfRangeException();
				else
				{
					if (_isBarType)
						_barcode._symbol.SetBarExt(index, value);
					else
						_barcode._symbol.SetSpaceExt(index, value);
					// Raised only after the width is stored, so handlers see the new value.
					_barcode.OnBarcodeChanged(EventArgs.Empty);
				}
			}
		}
	}

}
