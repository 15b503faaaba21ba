namespace Calbevan.Barcodes
{
	using System;
	using System.Collections;

	/// <summary>Enumerates barcode types.</summary>
	public class BarcodeTypeEnumerator : IEnumerator
	{
		/// <summary>Current barcode type.</summary>
		/// <value>The current barcode type.</value>
		private int _current;

		/// <summary>Constructs a new BarcodeTypeEnumerator instance.</summary>
		internal BarcodeTypeEnumerator() : base()
		{
			// Starts before the first entry, so the first MoveNext lands on index 0 and Current
			// throws until then.
			_current = -1;
			return;
		}

		/// <summary>Gets the current barcode type.</summary>
		/// <exception cref="InvalidOperationException">If the enumerator is invalid for the instance.</exception>
		public virtual Object Current
		{
			get
			{
				// Covers both the position before the first MoveNext and any position past the
				// last entry.
				if (_current >= 0 && _current < Barcode._barcodeTypeObjects.Length)
				{
					return Barcode._barcodeTypeObjects[_current];
				}

				throw new System.InvalidOperationException();
			}
		}

		/// <summary>Advances to a new barcode type supported by this library.</summary>
		public virtual bool MoveNext()
		{
			// Keeps counting on each call after the end is reached, so Current stays invalid until
			// Reset.
			_current++;

			// With an empty type table the first call already returns false.
			return _current < Barcode._barcodeTypeObjects.Length;
		}

		/// <summary>Resets the iterater to before the first barcode type.</summary>
		public virtual void Reset()
		{
			// Must match the constructor's start position so enumeration restarts at index 0.
			_current = -1;
			return;
		}
	}

	/// <summary>Barcode type information container.</summary>
	/// <remarks>Instances of this class encapsulate a barcode type name, its enumerated type, and the derived class that is used to implement its barcode type behavior. It is the centralized structure for all barcode types.</remarks>
	public class BarcodeTypeInfo
	{
		private string	_name;
		private Type 	_specClass;
		private BarcodeType _type;

		/// <summary>Constructs a new barcode information instance.</summary>
		internal BarcodeTypeInfo(BarcodeType type, string name, Type specClass)
			: base()
		{
			this._type = type;
			this._name = name;
			this._specClass = specClass;

			return;
		}

		/// <summary>Gets the barcode type.</summary>
		public BarcodeType BarcodeType
		{
			get
			{
				return this._type;
			}
		}

		/// <summary>Gets the barcode type specification class.</summary>
		/// <returns>The barcode specification class.</returns>
		internal System.Type GetSpecClass()
		{
			return this._specClass;
		}

		/// <summary>Get the string representation of this barcode type.</summary>
		/// <returns>The barcode type name.</returns>
		public override string ToString()
		{
			return this._name;
		}
	}
}
