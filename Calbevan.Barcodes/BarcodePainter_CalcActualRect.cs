namespace Calbevan.Barcodes
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	internal partial class BarcodePainter
	{
		/*
		 * CalcActualRect
		 *
		 * Works out the size of one module along x and y (_vxUPM / _vxd, _vyUPM / _vyd) and where the whole symbol,
		 * quiet zones included, lands inside _rectOrig (_vrcActualRect, _vrcActualRect2).
		 */
		/// <summary>Device pixels per page unit: the page unit and scale.</summary>
		internal static float PixelsPerPageUnit(Graphics g)
		{
			float scale = g.PageScale;
			switch (g.PageUnit)
			{
				case GraphicsUnit.Point:
					return scale * g.DpiX / 72f;
				case GraphicsUnit.Inch:
					return scale * g.DpiX;
				case GraphicsUnit.Document:
					return scale * g.DpiX / 300f;
				case GraphicsUnit.Millimeter:
					return scale * g.DpiX / 25.4f;
				default:
					return scale;
			}
		}

		/// <summary>Under Mono, whose libgdiplus leaves the page scale out of fills and the page unit out of text, carries
		/// both in the world transform and draws in pixels.</summary>
		/// <returns>The device pixels per page unit carried in the world transform; 1 when nothing was carried.</returns>
		internal static float CarryPageInWorldTransform(Graphics g)
		{
			float factor = PixelsPerPageUnit(g);
			// Only Mono is adjusted, and only when the page actually scales.
			if (Type.GetType("Mono.Runtime") == null || factor == 1f)
			{
				return 1f;
			}

			Matrix m = g.Transform;
			// Appended so the page scale applies after the existing world transform.
			using (Matrix pageScale = new Matrix(factor, 0f, 0f, factor, 0f, 0f))
				m.Multiply(pageScale, MatrixOrder.Append);
			g.PageUnit = GraphicsUnit.Pixel;
			g.PageScale = 1f;
			g.Transform = m;
			m.Dispose();
			return factor;
		}

		/// <summary>Calculates the module size and the rectangle the symbol occupies.</summary>
		private void CalcActualRect()
		{
			// Clamped to one so an empty symbol never divides by zero below.
			int moduleNum = Math.Max(1, _iModuleNum);

			// Device pixels per Graphics unit along x: the world transform, then the page unit and scale.
			Matrix transform = _g.Transform;
			float[] m = transform.Elements;
			transform.Dispose();
			// Length of the transformed x unit vector, so a rotation leaves the scale unchanged.
			float pixelsPerUnit = (float)Math.Sqrt(m[0] * m[0] + m[1] * m[1]) * PixelsPerPageUnit(_g);

			// Width of the symbol spread over the rectangle.
			_vxUPM = _rectOrig.Width;
			_vxd = moduleNum;
			if (pixelsPerUnit > 0f)
			{
				// Example: 2 units at 96 pixels a unit over 50 modules gives 3.84, floored to 3
				// pixels; the symbol then spans 150/96 = 1.5625 units.
				float pixels = (float)Math.Floor(_rectOrig.Width * pixelsPerUnit / moduleNum);
				bool forceMinimum = (_flags & BarcodeDrawFlags.ForceMinimumCellWidth) != 0 && pixels < 1f;

				// A whole number of pixels a module, unless asked not to; never less than one pixel when forced.
				if (forceMinimum || (_flags & BarcodeDrawFlags.NotPixelAligned) == 0 && pixels >= 1f)
				{
					_vxUPM = Math.Max(1f, pixels);
					_vxd = pixelsPerUnit;
				}
			}
			// Modules are square, so y reuses the x size.
			_vyUPM = _vxUPM;
			_vyd = _vxd;

			// Without pixel alignment this equals the rectangle width.
			float width = moduleNum * _vxUPM / _vxd;
			float height = _rectOrig.Height;
			// A zero width skips the ratio to avoid dividing by zero.
			if ((_flags & BarcodeDrawFlags.RetainAspectRatio) != 0 && _rectOrig.Width > 0f)
			{
				height = height * width / _rectOrig.Width;
			}

			float x = _rectOrig.X;
			if ((_flags & BarcodeDrawFlags.Right) != 0)
			{
				x = _rectOrig.Right - width;
			}
			else if ((_flags & BarcodeDrawFlags.Center) != 0)
			{
				x = _rectOrig.X + (_rectOrig.Width - width) / 2f;
			}

			float y = _rectOrig.Y;
			if ((_flags & BarcodeDrawFlags.Bottom) != 0)
			{
				y = _rectOrig.Bottom - height;
			}
			else if ((_flags & BarcodeDrawFlags.Middle) != 0)
			{
				y = _rectOrig.Y + (_rectOrig.Height - height) / 2f;
			}

			_vrcActualRect = new RectangleF(x, y, width, height);
			_vrcActualRect2 = _vrcActualRect;
		}
	}
}
