namespace Calbevan.Barcodes
{
	/// <summary>
	/// Outside this assembly a bar is read-only, because the constructor and fields are internal.
	/// Other code can only receive bars built here or use the zeroed default.
	/// </summary>
	public struct Bar
	{
		/// <summary>
		/// pixel offset from the left of the graphic area
		/// </summary>
		internal int x;

		/// <summary>
		/// width in pixels
		/// </summary>
		internal int width;

		/// <summary>
		/// border properties
		/// </summary>
		internal BarcodeBarStyles style;

		/// <summary>
		/// creates a one bar record
		/// </summary>
		/// <param name="offset"></param>
		/// <param name="width1"></param>
		/// <param name="style1"></param>
		internal Bar(int offset, int width1, BarcodeBarStyles style1)
		{
			x = offset;
			width = width1;
			style = style1;
		}

		/// <summary>
		/// pixel offset from the left of the graphic area
		/// </summary>
		public int X
		{
			get{ return x; }
		}

		/// <summary>
		/// width in pixels
		/// </summary>
		public int Width
		{
			get{ return width; }
		}

		/// <summary>
		/// bar type
		/// </summary>
		public BarcodeBarStyles Style
		{
			get{return style;}
		}
	}
}
