/*
 * Paints a linear barcode onto a Graphics surface and records where its parts landed. Draw runs a
 * fixed sequence: DrawInit normalises flags and reads module widths, then CalcActualRect and
 * PrepareDC set up rectangles and fonts. CalcPositions turns font metrics and clear-area margins
 * into top and bottom gaps, DrawBars fills each bar and notes the x spans of the main, add-on,
 * long and short bar runs, and DrawTexts places captions from those spans. The gaps, spans and
 * flags live in fields shared by these steps, so the steps must run in this order. Drawing is
 * gated by the draw flags, so with CalculateSizeOnly only the measurements are made and reported
 * back to the Barcode.
 */
namespace Calbevan.Barcodes
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Text;

	internal partial class BarcodePainter
	{
		/// <summary>
		/// Alignment bit flags combined with | for DrawAlignedChars. It tests TOP, then BOTTOM,
		/// then VCENTER and otherwise anchors at the baseline, and it tests RIGHT, then CENTER and
		/// otherwise anchors at the left; the BASELINE and LEFT bits themselves are never tested.
		/// </summary>
		internal const uint TA_BASELINE = 16u;
		internal const uint TA_BOTTOM = 32u;
		internal const uint TA_CENTER = 4u;
		internal const uint TA_LEFT = 1u;
		internal const uint TA_RIGHT = 2u;
		internal const uint TA_TOP = 8u;
		internal const uint TA_VCENTER = 64u;

		private Barcode _barcode;
		private bool _bCopyrightTextAbove;
		private Brush _brushBack;
		private Brush _brushText;
		private Color _clrBack;
		private Color _clrText;
		private string _copyrightText;
		private BarcodeDrawFlags _flags;
		/// <summary>
		/// _fm measures _fontNormal; _fmCopyright and _fmUPCSmall refer to it too unless
		/// PrepareCopyright or the UPC small font replace them.
		/// </summary>
		private FontMetric _fm;
		private FontMetric _fmCopyright;
		private FontMetric _fmUPCSmall;
		private Font _fontCopyright;
		private Font _fontNormal;
		private Font _fontOld;
		private Graphics _g;
		/// <summary>
		/// Gaps are distances inward from the top or bottom edge of _vrcActualRect2. A ...ForText
		/// gap is where a text band begins, and the matching bar gap adds the text height so the
		/// bars stop short of the text.
		/// </summary>
		private float _iAddonBottomGap;
		private float _iAddonBottomGapForText;
		private float _iAddonTopGap;
		private float _iAddonTopGapForText;
		private float _iBottomGapForText;
		private float _iCopyrightTextGap;
		private float _iLongBarBottomGap;
		private int _iModuleNum;
		private int _iRef;
		private float _iShortBarBottomGap;
		private float _iTopGap;
		private float _iTopGapForText;
		/// <summary>
		/// Span markers, in module units while DrawBars walks the bars, with -1 meaning not seen
		/// yet; at the end of DrawBars they become x coordinates that DrawTexts uses to place
		/// captions.
		/// </summary>
		private float _nAddOnEnd;
		private float _nAddOnStart;
		private float _nLongBarEnd1;
		private float _nLongBarEnd2;
		private float _nLongBarEnd3;
		private float _nLongBarStart1;
		private float _nLongBarStart2;
		private float _nLongBarStart3;
		private float _nMainBarEnd;
		private float _nMainBarStart;
		private float _nShortBarEnd1;
		private float _nShortBarEnd2;
		private float _nShortBarStart1;
		private float _nShortBarStart2;
		/// <summary>
		/// A value of 1 lets text go straight through DrawString; any other value sends text
		/// through the path route in DrawAlignedChars and changes how EmPixels and GetFontMetric
		/// scale.
		/// </summary>
		private float _pageFactor;
		private Random _random;
		private RectangleF _rectOrig;
		private Font _UPCSmallFont;
		private RectangleF _vrcActualRect;
		private RectangleF _vrcActualRect2;
		/// <summary>
		/// A module position p maps to X + p * _vxUPM / _vxd, and a vertical module count to count
		/// * _vyUPM / _vyd; a negative _vyd flips the sign of the gaps applied in DrawBars.
		/// </summary>
		private float _vxd;
		private float _vxUPM;
		private float _vyd;
		private float _vyUPM;

		/// <summary>
		/// Forwards to the float overload with the same location and size.
		/// </summary>
		public BarcodePainter(Barcode barcode, Graphics g, Rectangle rectOrig, BarcodeDrawFlags flags, Font font, Color foreColor, Color backColor) : this(barcode, g, new RectangleF(rectOrig.Location, rectOrig.Size), flags, font, foreColor, backColor)
		{
		}

		public BarcodePainter(Barcode barcode, Graphics g, RectangleF rectOrig, BarcodeDrawFlags flags, Font font, Color foreColor, Color backColor)
		{
			_barcode = barcode;
			_g = g;
			// Read once here; it governs every later text call.
			_pageFactor = CarryPageInWorldTransform(g);
			_rectOrig = rectOrig;
			_flags = flags;
			_clrBack = backColor;
			_clrText = foreColor;
			_brushText = new SolidBrush(_clrText);
			// No background brush in size-only or no-background mode, nor for Color.Empty, so
			// DrawBars skips the fill whenever _brushBack is null.
			if ((_flags & BarcodeDrawFlags.CalculateSizeOnly) != 0 || (_flags & BarcodeDrawFlags.NoDrawBackground) != 0)
			{
				_brushBack = null;
			}
			else
			{
				_brushBack = (_clrBack == Color.Empty) ? null : new SolidBrush(_clrBack);
			}
			_copyrightText = _barcode.CopyrightText;
			if (_copyrightText != null)
			{
				_random = new Random();
			}
			else
			{
				_random = null;
			}
		}

		/// <summary>
		/// Sets the gap fields from the symbol's top and bottom clear-area margins plus the font
		/// height on whichever side carries text. It also records defaults in _flags
		/// (MainTextAtBottom, AddOnTextAtTop), which DrawTexts reads to decide where captions go.
		/// </summary>
		private void CalcPositions()
		{
			BarcodeSymbol symbol = _barcode._symbol;
			uint style = symbol.GetStyle();
			// Margins are module counts times _iRef, then scaled by _vyUPM / _vyd in the same way
			// as the bar heights.
			float topMargin = (symbol.GetMargin(BarcodeClearArea.Top) * _iRef);
			float bottomMargin = (symbol.GetMargin(BarcodeClearArea.Bottom) * _iRef);
			topMargin = topMargin * _vyUPM / _vyd;
			bottomMargin = bottomMargin * _vyUPM / _vyd;
			// One bar height, or UniBarHeight forced: all main bars share one set of gaps, and
			// text bands are added on whichever side the main and add-on captions use.
			if (((style & BarcodeSpec.BCS_2BARHEIGHTS) == 0) || ((_flags & BarcodeDrawFlags.UniBarHeight) != 0))
			{
				if ((_flags & BarcodeDrawFlags.HideMainText) == 0)
				{
					if ((_flags & BarcodeDrawFlags.MainTextAtTop) == 0)
					{
						_flags |= BarcodeDrawFlags.MainTextAtBottom;
						if ((_flags & BarcodeDrawFlags.HideAddOnText) != 0)
						{
							_iBottomGapForText = bottomMargin;
							// Bars end above the text band; e.g. margin 4, text height 12 and
							// _raiseBottomTextBy 2 give a gap of 14, so the text reaches 2 units
							// into the bar area.
							_iLongBarBottomGap = (_iBottomGapForText + _fm.tmHeight) - _barcode._raiseBottomTextBy;
							_iShortBarBottomGap = _iLongBarBottomGap;
							_iTopGap = topMargin;
							_iAddonTopGap = _iTopGap;
							_iAddonBottomGap = _iLongBarBottomGap;
						}
						else if ((_flags & BarcodeDrawFlags.AddOnTextAtBottom) == 0)
						{
							// The add-on caption defaults to the top unless asked for at the
							// bottom; the flag is set so DrawTexts follows the same choice.
							_flags |= BarcodeDrawFlags.AddOnTextAtTop;
							_iBottomGapForText = bottomMargin;
							_iLongBarBottomGap = (_iBottomGapForText + _fm.tmHeight) - _barcode._raiseBottomTextBy;
							_iShortBarBottomGap = _iLongBarBottomGap;
							_iAddonTopGapForText = topMargin;
							_iAddonTopGap = (_iAddonTopGapForText + _fm.tmHeight) - _barcode._lowerTopTextBy;
							_iTopGap = _iAddonTopGapForText;
							_iAddonBottomGap = _iLongBarBottomGap;
						}
						else
						{
							_iBottomGapForText = bottomMargin;
							_iLongBarBottomGap = (_iBottomGapForText + _fm.tmHeight) - _barcode._raiseBottomTextBy;
							_iShortBarBottomGap = _iLongBarBottomGap;
							_iTopGap = topMargin;
							// The add-on text shares the main text band at the bottom.
							_iAddonBottomGapForText = _iBottomGapForText;
							_iAddonTopGap = _iTopGap;
							_iAddonBottomGap = _iLongBarBottomGap;
						}
					}
					else if ((_flags & BarcodeDrawFlags.HideAddOnText) != 0)
					{
						_iTopGapForText = topMargin;
						_iTopGap = (_iTopGapForText + _fm.tmHeight) - _barcode._lowerTopTextBy;
						_iLongBarBottomGap = bottomMargin;
						_iShortBarBottomGap = bottomMargin;
						_iAddonBottomGap = _iLongBarBottomGap;
						_iAddonTopGap = _iTopGap;
					}
					else if ((_flags & BarcodeDrawFlags.AddOnTextAtBottom) == 0)
					{
						_flags |= BarcodeDrawFlags.AddOnTextAtTop;
						_iTopGapForText = topMargin;
						_iTopGap = (_iTopGapForText + _fm.tmHeight) - _barcode._lowerTopTextBy;
						_iLongBarBottomGap = bottomMargin;
						_iShortBarBottomGap = bottomMargin;
						_iAddonTopGapForText = _iTopGapForText;
						_iAddonTopGap = _iTopGap;
						_iAddonBottomGap = _iLongBarBottomGap;
					}
					else
					{
						// Main caption on top and add-on caption below, so each side gets its own
						// text band.
						_iAddonBottomGapForText = bottomMargin;
						_iAddonBottomGap = (_iAddonBottomGapForText + _fm.tmHeight) - _barcode._raiseBottomTextBy;
						_iTopGapForText = topMargin;
						_iTopGap = (_iTopGapForText + _fm.tmHeight) - _barcode._lowerTopTextBy;
						_iLongBarBottomGap = _iAddonBottomGapForText;
						_iShortBarBottomGap = _iLongBarBottomGap;
						_iAddonTopGap = _iTopGap;
					}
				}
				else if ((_flags & BarcodeDrawFlags.HideAddOnText) != 0)
				{
					_iAddonBottomGap = bottomMargin;
					_iAddonTopGap = topMargin;
					_iLongBarBottomGap = bottomMargin;
					_iShortBarBottomGap = bottomMargin;
					_iTopGap = topMargin;
				}
				else if ((_flags & BarcodeDrawFlags.AddOnTextAtBottom) == 0)
				{
					_flags |= BarcodeDrawFlags.AddOnTextAtTop;
					_iAddonTopGapForText = topMargin;
					_iAddonTopGap = (_iAddonTopGapForText + _fm.tmHeight) - _barcode._lowerTopTextBy;
					_iAddonBottomGap = bottomMargin;
					_iLongBarBottomGap = _iAddonBottomGap;
					_iShortBarBottomGap = _iAddonBottomGap;
					_iTopGap = _iAddonTopGapForText;
				}
				else
				{
					_iAddonBottomGapForText = bottomMargin;
					_iAddonBottomGap = (_iAddonBottomGapForText + _fm.tmHeight) - _barcode._raiseBottomTextBy;
					_iAddonTopGap = topMargin;
					_iLongBarBottomGap = _iAddonBottomGapForText;
					_iShortBarBottomGap = _iLongBarBottomGap;
					_iTopGap = topMargin;
				}
			}
			else if ((_flags & BarcodeDrawFlags.HideMainText) != 0)
			{
				// Two heights with no main text: short bars still end higher than long bars, by
				// half of (height + internal leading − descent), so the long bars stay visibly
				// longer.
				_iLongBarBottomGap = bottomMargin;
				_iShortBarBottomGap = bottomMargin + (((_fm.tmHeight + _fm.InternalLeading) - _fm.CellDescent) / 2f);
				_iTopGap = topMargin;
				if ((_flags & BarcodeDrawFlags.HideAddOnText) != 0)
				{
					_iAddonBottomGap = _iLongBarBottomGap;
					_iAddonTopGap = _iTopGap;
				}
				else if ((_flags & BarcodeDrawFlags.AddOnTextAtBottom) != 0)
				{
					_iAddonBottomGapForText = _iLongBarBottomGap;
					_iAddonBottomGap = (_iLongBarBottomGap + _fm.tmHeight) - _barcode._raiseBottomTextBy;
					_iAddonTopGap = _iTopGap;
				}
				else
				{
					_flags |= BarcodeDrawFlags.AddOnTextAtTop;
					_iAddonTopGapForText = _iTopGap;
					_iAddonTopGap = (_iAddonTopGapForText + _fm.tmHeight) - _barcode._lowerTopTextBy;
					_iAddonBottomGap = _iLongBarBottomGap;
				}
			}
			else if ((_flags & BarcodeDrawFlags.MainTextAtTop) != 0)
			{
				_iTopGapForText = topMargin;
				_iTopGap = (_iTopGapForText + _fm.tmHeight) - _barcode._lowerTopTextBy;
				_iLongBarBottomGap = bottomMargin;
				// Main text on top: long bars reach the bottom margin, and short bars end higher
				// by the internal leading plus half the ascent.
				_iShortBarBottomGap = (_iLongBarBottomGap + _fm.InternalLeading) + (_fm.CellAscent / 2f);
				if ((_flags & BarcodeDrawFlags.HideAddOnText) != 0)
				{
					_iAddonBottomGap = _iLongBarBottomGap;
					_iAddonTopGap = _iTopGap;
				}
				else if ((_flags & BarcodeDrawFlags.AddOnTextAtBottom) != 0)
				{
					_iAddonBottomGapForText = _iLongBarBottomGap;
					_iAddonBottomGap = (_iAddonBottomGapForText + _fm.tmHeight) - _barcode._raiseBottomTextBy;
					_iAddonTopGap = _iTopGap;
				}
				else
				{
					_flags |= BarcodeDrawFlags.AddOnTextAtTop;
					_iAddonBottomGap = _iLongBarBottomGap;
					_iAddonTopGapForText = _iTopGapForText;
					_iAddonTopGap = _iTopGap;
				}
			}
			else
			{
				_flags |= BarcodeDrawFlags.MainTextAtBottom;
				_iBottomGapForText = bottomMargin;
				_iTopGap = topMargin;
				// With a custom caption (_acMsg) the long bars stop at the text band and short
				// bars end higher still. Otherwise short bars stop at the text band and long bars
				// reach down into it by descent plus half the ascent. E.g. margin 10, height 12,
				// raise 0, descent 3 and ascent 8 give a short gap of 22 and a long gap of 15,
				// leaving room for digit groups between the long bars.
				if (_barcode._acMsg != null)
				{
					_iLongBarBottomGap = (_iBottomGapForText + _fm.tmHeight) - _barcode._raiseBottomTextBy;
					_iShortBarBottomGap = (_iLongBarBottomGap + _fm.CellDescent) + (_fm.CellAscent / 2f);
				}
				else
				{
					_iShortBarBottomGap = (_iBottomGapForText + _fm.tmHeight) - _barcode._raiseBottomTextBy;
					_iLongBarBottomGap = (_iShortBarBottomGap - _fm.CellDescent) - (_fm.CellAscent / 2f);
				}
				if ((_flags & BarcodeDrawFlags.HideAddOnText) != 0)
				{
					_iAddonBottomGap = _iLongBarBottomGap;
					_iAddonTopGap = _iTopGap;
				}
				else if ((_flags & BarcodeDrawFlags.AddOnTextAtBottom) == 0)
				{
					_flags |= BarcodeDrawFlags.AddOnTextAtTop;
					_iAddonTopGapForText = _iTopGap;
					_iAddonTopGap = (_iAddonTopGapForText + _fm.tmHeight) - _barcode._lowerTopTextBy;
					_iAddonBottomGap = _iLongBarBottomGap;
				}
				else
				{
					// The add-on text shares the main band, and the add-on bars end level with
					// whichever main bars border that band.
					_iAddonBottomGapForText = _iBottomGapForText;
					if (_barcode._acMsg != null)
					{
						_iAddonBottomGap = _iLongBarBottomGap;
					}
					else
					{
						_iAddonBottomGap = _iShortBarBottomGap;
					}
					_iAddonTopGap = _iTopGap;
				}
			}
		}

		/// <summary>
		/// Runs the painting steps in the order the shared fields need. textOnlyString is used only
		/// under DrawTextOnly, where null means the barcode's own data is shown.
		/// </summary>
		public void Draw(string textOnlyString)
		{
			DrawInit();
			CalcActualRect();
			PrepareDC();
			CalcPositions();
			Region region = null;
			// The caller's clip is saved and restored afterwards, so clipping to _rectOrig affects
			// only this drawing.
			if (((_flags & BarcodeDrawFlags.Clip) != 0) && ((_flags & BarcodeDrawFlags.CalculateSizeOnly) == 0))
			{
				region = _g.Clip;
				_g.IntersectClip(_rectOrig);
			}
			// DrawBars runs even when only measuring, because it computes the spans and reports
			// the main and add-on rectangles; it decides on the fills itself.
			DrawBars();
			if (((_flags & BarcodeDrawFlags.CalculateSizeOnly) == 0) && ((_flags & BarcodeDrawFlags.DrawBackgroundOnly) == 0))
			{
				if ((_flags & BarcodeDrawFlags.DrawTextOnly) == 0)
				{
					DrawTexts();
				}
				else
				{
					DrawTextOnly(textOnlyString);
				}
			}
			if (region != null)
			{
				_g.Clip = region;
			}
			// DrawEnd reports the actual rectangle once all drawing is done.
			DrawEnd();

			// Release the fonts made for this drawing
			if (_UPCSmallFont != _fontNormal)
				_UPCSmallFont.Dispose();
			if (_fontCopyright != _fontNormal)
			{
				_fontCopyright.Dispose();
				_fontCopyright.FontFamily.Dispose();
			}
			// _fontNormal differs from the barcode's font only when PrepareDC built a point-sized
			// copy.
			if (_fontNormal != _fontOld)
				_fontNormal.Dispose();
		}

		/// <summary>
		/// Draws text[off..off+len) anchored at (x, y) by the TA_ flags. DrawString puts the top of
		/// the line at y, so the vertical anchor is reached by shifting y up: by ascent plus
		/// descent for bottom, by half of that for centre, and by the ascent alone for the default
		/// baseline.
		/// </summary>
		private void DrawAlignedChars(Graphics g, char[] text, int off, int len, float x, float y, Font font, FontMetric fm, Brush brush, uint align)
		{
			float yOffset;
			if ((align & TA_TOP) != 0)
			{
				yOffset = 0f;
			}
			else if ((align & TA_BOTTOM) != 0)
			{
				// E.g. ascent 9 and descent 2 move the top of the text to y − 11, so its bottom
				// lands on y.
				yOffset = -(fm.CellAscent + fm.CellDescent);
			}
			else if ((align & TA_VCENTER) != 0)
			{
				yOffset = -(fm.CellAscent + fm.CellDescent) / 2f;
			}
			else
			{
				yOffset = -fm.CellAscent;
			}
			string str = new string(text, off, len);
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				// Alignment is relative to the point x: Far ends the text at x, and Center centres
				// it on x.
				if ((align & TA_RIGHT) != 0)
				{
					format.Alignment = StringAlignment.Far;
				}
				else if ((align & TA_CENTER) != 0)
				{
					format.Alignment = StringAlignment.Center;
				}
				else
				{
					format.Alignment = StringAlignment.Near;
				}
				if (_pageFactor == 1f)
				{
					g.DrawString(str, font, brush, x, y + yOffset, format);
					return;
				}

				// The page unit rides in the world transform (Mono), where libgdiplus sizes text a second time, rounds its
				// positions to whole units and, on a printer, places it in points: the text goes as a path, laid out in
				// device pixels and brought to world units, which is filled as the bars are.
				using (GraphicsPath path = new GraphicsPath())
				{
					// The origin and em size are scaled up by _pageFactor into device pixels, and
					// the matrix below scales the outline back down so it lands at the same world
					// coordinates.
					path.AddString(str, font.FontFamily, (int) font.Style, EmPixels(font), new PointF(x * _pageFactor, (y + yOffset) * _pageFactor), format);
					using (Matrix toWorld = new Matrix(1f / _pageFactor, 0f, 0f, 1f / _pageFactor, 0f, 0f))
						path.Transform(toWorld);
					SmoothingMode smoothing = g.SmoothingMode;
					// Antialiasing is switched on only for this fill, and the caller's mode is
					// restored afterwards.
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.FillPath(brush, path);
					g.SmoothingMode = smoothing;
				}
			}
		}

		/// <summary>The font's em size in device pixels; world units are carried in the transform by the page factor.</summary>
		private float EmPixels(Font font)
		{
			// E.g. a 12-point font at 96 dpi gives 16 pixels, and a world-unit font of size 10
			// with page factor 2 gives 20.
			return (font.Unit == GraphicsUnit.World) ? (font.Size * _pageFactor) : ((font.SizeInPoints * _g.DpiY) / 72f);
		}

		/// <summary>
		/// Fills the background, then walks the bars once. Each bar takes its gaps from its style,
		/// its rectangle is scaled from module units, and postal symbols trim their short bars. The
		/// same pass records span markers from style changes; these are converted to x coordinates
		/// and used to report the main and add-on rectangles to the Barcode.
		/// </summary>
		private void DrawBars()
		{
			float topGap;
			float bottomGap;
			BarcodeBarStyles style;
			RectangleF rectf = new RectangleF(0f, 0f, 0f, 0f);
			BarcodeSymbol symbol = _barcode._symbol;
			uint symbolStyle = symbol.GetStyle();
			if (((_brushBack != null) && ((_flags & BarcodeDrawFlags.CalculateSizeOnly) == 0)) && ((_flags & BarcodeDrawFlags.NoDrawBackground) == 0))
			{
				// The actual rectangle is always filled here; PaintWholeRect also fills the rest
				// of the caller's rectangle.
				_g.FillRectangle(_brushBack, _vrcActualRect);
				if ((_flags & BarcodeDrawFlags.PaintWholeRect) != 0)
				{
					_g.FillRectangle(_brushBack, _rectOrig);
				}
			}
			// -1 marks a span not found yet.
			_nMainBarStart = -1f;
			_nMainBarEnd = -1f;
			_nAddOnStart = -1f;
			_nAddOnEnd = -1f;
			_nLongBarStart1 = -1f;
			_nLongBarEnd1 = -1f;
			_nLongBarStart2 = -1f;
			_nLongBarEnd2 = -1f;
			_nLongBarStart3 = -1f;
			_nLongBarEnd3 = -1f;
			_nShortBarStart1 = -1f;
			_nShortBarEnd1 = -1f;
			_nShortBarStart2 = -1f;
			_nShortBarEnd2 = -1f;
			int prevWidth = 0;
			int prevX = 0;
			BarcodeBarStyles prevStyle = 0;
			BarEnumerator enumerator = _barcode.EnumerateBars(1);
			while (enumerator.MoveNext())
			{
				Bar current = (Bar) enumerator.Current;
				int x = current.X;
				int width = current.Width;
				style = current.Style;
				if ((style & BarcodeBarStyles.AddOnBar) == 0)
				{
					if ((style & BarcodeBarStyles.LongBar) == 0)
					{
						topGap = _iTopGap;
						bottomGap = _iShortBarBottomGap;
					}
					else
					{
						topGap = _iTopGap;
						bottomGap = _iLongBarBottomGap;
					}
				}
				else
				{
					topGap = _iAddonTopGap;
					bottomGap = _iAddonBottomGap;
				}
				rectf.X = _vrcActualRect2.X + ((x * _vxUPM) / _vxd);
				rectf.Width = (width * _vxUPM) / _vxd;
				// With a negative _vyd the gaps are negated, so they still move inward when the y
				// scale is flipped.
				rectf.Y = _vrcActualRect2.Y + ((_vyd > 0f) ? topGap : -topGap);
				rectf.Height = (((_vrcActualRect2.Y + _vrcActualRect2.Height) - ((_vyd > 0f) ? bottomGap : -bottomGap)) - rectf.Y);
				// One-width, two-height symbols split the height further: POSTNET short bars lose
				// their upper 4/7, so a bar 21 units tall becomes 9 units anchored at the bottom.
				if ((symbolStyle & BarcodeSpec.BCS_1WIDTH2HEIGHTS) != 0)
				{
					float royalMailShift;
					float postnetShift;
					if (_barcode._type == BarcodeType.POSTNET)
					{
						postnetShift = (rectf.Height * 4f) / 7f;
						if ((style & BarcodeBarStyles.LongBar) == 0)
						{
							rectf.Y += postnetShift;
							rectf.Height -= postnetShift;
						}
					}
					else if (_barcode._type == BarcodeType.ROYALMAIL)
					{
						// Royal Mail shifts by 8/21 of the height. With height 21 the shift is 8:
						// a LowerBar keeps 8..21, a HigherBar keeps 0..13, and a bar with neither
						// flag keeps the middle 8..13.
						royalMailShift = (rectf.Height * 8f) / 21f;
						if ((style & BarcodeBarStyles.LongBar) == 0)
						{
							if ((style & BarcodeBarStyles.LowerBar) != 0)
							{
								rectf.Y += royalMailShift;
								rectf.Height -= royalMailShift;
							}
							else if ((style & BarcodeBarStyles.HigherBar) == 0)
							{
								rectf.Y += royalMailShift;
								rectf.Height -= 2f * royalMailShift;
							}
							else
							{
								rectf.Height -= royalMailShift;
							}
						}
					}
				}
				// _nMainBarStart takes the first bar's x whatever its style, while _nMainBarEnd
				// keeps moving to the end of the latest non-add-on bar.
				if (_nMainBarStart == -1f)
				{
					_nMainBarStart = x;
				}
				if ((style & BarcodeBarStyles.AddOnBar) == 0)
				{
					_nMainBarEnd = x + width;
				}
				if (((style & BarcodeBarStyles.AddOnBar) != 0) && (_nAddOnStart == -1f))
				{
					_nAddOnStart = x;
				}
				if ((style & BarcodeBarStyles.AddOnBar) != 0)
				{
					_nAddOnEnd = x + width;
				}
				// A long-to-short change closes the open long run and opens a short run at the end
				// of the previous bar, and the reverse change does the opposite. Up to three long
				// runs and two short runs are kept; later changes are ignored. If the first bar is
				// long, its run starts at 0, since prevX and prevWidth start at 0.
				if (((prevStyle & BarcodeBarStyles.LongBar) != 0) && ((style & BarcodeBarStyles.LongBar) == 0))
				{
					if ((_nLongBarStart1 != -1f) && (_nLongBarEnd1 == -1f))
					{
						_nLongBarEnd1 = prevX + prevWidth;
					}
					else if ((_nLongBarStart2 != -1f) && (_nLongBarEnd2 == -1f))
					{
						_nLongBarEnd2 = prevX + prevWidth;
					}
					else if ((_nLongBarStart3 != -1f) && (_nLongBarEnd3 == -1f))
					{
						_nLongBarEnd3 = prevX + prevWidth;
					}
					if (_nShortBarStart1 == -1f)
					{
						_nShortBarStart1 = prevX + prevWidth;
					}
					else if (_nShortBarStart2 == -1f)
					{
						_nShortBarStart2 = prevX + prevWidth;
					}
				}
				else if (((prevStyle & BarcodeBarStyles.LongBar) == 0) && ((style & BarcodeBarStyles.LongBar) != 0))
				{
					if ((_nShortBarStart1 != -1f) && (_nShortBarEnd1 == -1f))
					{
						_nShortBarEnd1 = prevX + prevWidth;
					}
					else if ((_nShortBarStart2 != -1f) && (_nShortBarEnd2 == -1f))
					{
						_nShortBarEnd2 = prevX + prevWidth;
					}
					if (_nLongBarStart1 == -1f)
					{
						_nLongBarStart1 = prevX + prevWidth;
					}
					else if (_nLongBarStart2 == -1f)
					{
						_nLongBarStart2 = prevX + prevWidth;
					}
					else if (_nLongBarStart3 == -1f)
					{
						_nLongBarStart3 = prevX + prevWidth;
					}
				}
				prevStyle = style;
				prevX = x;
				prevWidth = width;
				// Only the fill is gated here. When the top and bottom gaps together reach the
				// rectangle height, the bar would have no height and is skipped.
				if ((((_flags & BarcodeDrawFlags.CalculateSizeOnly) == 0) && ((_flags & BarcodeDrawFlags.DrawTextOnly) == 0)) && (((_flags & BarcodeDrawFlags.DrawBackgroundOnly) == 0) && ((topGap + bottomGap) < _vrcActualRect2.Height)))
				{
					_g.FillRectangle(_brushText, rectf);
				}
			}
			// Markers become x coordinates with the same scaling as the bar rectangles.
			_nMainBarStart = _vrcActualRect2.X + ((_nMainBarStart * _vxUPM) / _vxd);
			_nMainBarEnd = _vrcActualRect2.X + ((_nMainBarEnd * _vxUPM) / _vxd);
			_nAddOnStart = _vrcActualRect2.X + ((_nAddOnStart * _vxUPM) / _vxd);
			_nAddOnEnd = _vrcActualRect2.X + ((_nAddOnEnd * _vxUPM) / _vxd);
			_nLongBarStart1 = _vrcActualRect2.X + ((_nLongBarStart1 * _vxUPM) / _vxd);
			_nLongBarEnd1 = _vrcActualRect2.X + ((_nLongBarEnd1 * _vxUPM) / _vxd);
			_nLongBarStart2 = _vrcActualRect2.X + ((_nLongBarStart2 * _vxUPM) / _vxd);
			_nLongBarEnd2 = _vrcActualRect2.X + ((_nLongBarEnd2 * _vxUPM) / _vxd);
			_nLongBarStart3 = _vrcActualRect2.X + ((_nLongBarStart3 * _vxUPM) / _vxd);
			_nLongBarEnd3 = _vrcActualRect2.X + ((_nLongBarEnd3 * _vxUPM) / _vxd);
			_nShortBarStart1 = _vrcActualRect2.X + ((_nShortBarStart1 * _vxUPM) / _vxd);
			_nShortBarEnd1 = _vrcActualRect2.X + ((_nShortBarEnd1 * _vxUPM) / _vxd);
			_nShortBarStart2 = _vrcActualRect2.X + ((_nShortBarStart2 * _vxUPM) / _vxd);
			_nShortBarEnd2 = _vrcActualRect2.X + ((_nShortBarEnd2 * _vxUPM) / _vxd);
			// The reported main rectangle spans the main bars horizontally and runs from the top
			// gap down to the long-bar bottom gap.
			_barcode.SetActualMainRectangle(_nMainBarStart, (_vrcActualRect2.Y + _iTopGap), _nMainBarEnd - _nMainBarStart, ((_vrcActualRect2.Y + _vrcActualRect2.Height) - ((_vrcActualRect2.Y + _iTopGap))) - _iLongBarBottomGap);
			_barcode.SetActualAddOnRectangle(_nAddOnStart, (_vrcActualRect2.Y + _iAddonTopGap), _nAddOnEnd - _nAddOnStart, ((_vrcActualRect2.Y + _vrcActualRect2.Height) - ((_vrcActualRect2.Y + _iAddonTopGap))) - _iAddonBottomGap);
		}

		private void DrawEnd()
		{
			_barcode.SetActualRectangle(_vrcActualRect.X, _vrcActualRect.Y, _vrcActualRect.Width, _vrcActualRect.Height);
		}

		/// <summary>
		/// Resets per-draw state and normalises the flags before anything is measured.
		/// </summary>
		private void DrawInit()
		{
			_iCopyrightTextGap = 0f;
			_bCopyrightTextAbove = (_random == null) || ((_random.Next(2)%2) == 0);
			_fontCopyright = null;
			_fontOld = null;
			_UPCSmallFont = null;
			// The postal symbols never get a main caption.
			if ((((_barcode._type == BarcodeType.POSTNET) || (_barcode._type == BarcodeType.PLANET)) || (_barcode._type == BarcodeType.ROYALMAIL)))
			{
				_flags |= BarcodeDrawFlags.HideMainText;
			}
			// When both sides are requested, the top wins for the add-on caption and the bottom
			// wins for the main caption.
			if ((_flags & BarcodeDrawFlags.AddOnTextAtTop) != 0)
			{
				_flags &= ~BarcodeDrawFlags.AddOnTextAtBottom;
			}
			if ((_flags & BarcodeDrawFlags.MainTextAtBottom) != 0)
			{
				_flags &= ~BarcodeDrawFlags.MainTextAtTop;
			}
			// _iRef scales the clear-area margins in CalcPositions and DrawTexts.
			_iRef = _barcode.BarTypeWidths[0];
			_iModuleNum = _barcode.ModuleCount;
		}

		private void DrawTextOnly(string text)
		{
			if (text == null)
			{
				// E.g. data 012345 with add-on 12 gives "012345 / 12"; with only add-on data the
				// text starts with " / ".
				StringBuilder builder = new StringBuilder();
				if (_barcode._acOrigData != null)
				{
					builder.Append(_barcode._acOrigData);
				}
				if (_barcode._acOrigAddOnData != null)
				{
					builder.Append(" / ");
					builder.Append(_barcode._acOrigAddOnData);
				}
				text = builder.ToString();
			}
			float centerX = _rectOrig.X + (_rectOrig.Width / 2f);
			float centerY = _rectOrig.Y + (_rectOrig.Height / 2f);
			// The baseline sits on the vertical centre of the caller's rectangle, and the text is
			// centred horizontally.
			DrawAlignedChars(_g, text.ToCharArray(), 0, text.Length, centerX, centerY, _fontNormal, _fm, _brushText, TA_CENTER | TA_BASELINE);
		}

		private void DrawTexts()
		{
			RectangleF rectf = new RectangleF(0f, 0f, 0f, 0f);
			BarcodeSymbol symbol = _barcode._symbol;
			uint symbolStyle = symbol.GetStyle();
			char[] addOnCaption = this.GetAddOnCaption();
			if (addOnCaption != null)
			{
				if ((_flags & BarcodeDrawFlags.HideAddOnText) == 0)
				{
					rectf.X = _nAddOnStart;
					rectf.Width = _nAddOnEnd - rectf.X;
					// At the bottom, the band lies between the add-on bar gap and its text gap; at
					// the top, it lies between the text gap and the add-on top gap. Either way the
					// text hangs from the band's top.
					if ((_flags & BarcodeDrawFlags.AddOnTextAtTop) == 0)
					{
						rectf.Y = (_vrcActualRect2.Y + _vrcActualRect2.Height) - ((_vyd > 0f) ? _iAddonBottomGap : -_iAddonBottomGap);
						rectf.Height = ((_vrcActualRect2.Y + _vrcActualRect2.Height) - rectf.Y) - ((_vyd > 0f) ? _iAddonBottomGapForText : -_iAddonBottomGapForText);
					}
					else
					{
						rectf.Y = _vrcActualRect2.Y + ((_vyd > 0f) ? _iAddonTopGapForText : -_iAddonTopGapForText);
						rectf.Height = (_vrcActualRect2.Y - rectf.Y) + ((_vyd > 0f) ? _iAddonTopGap : -_iAddonTopGap);
					}
				}
				if ((_flags & BarcodeDrawFlags.NoStretchText) != 0)
				{
					float x = rectf.X + (rectf.Width / 2f);
					float y = rectf.Y;
					DrawAlignedChars(_g, addOnCaption, 0, addOnCaption.Length, x, y, _fontNormal, _fm, _brushText, TA_CENTER | TA_TOP);
				}
				else
				{
					// Stretched text centres each character in an equal cell at X + W(2i+1)/(2n);
					// e.g. width 50 and 5 characters give centres 5, 15, 25, 35 and 45.
					for (int i = 0; i < addOnCaption.Length; i++)
					{
						float x = rectf.X + ((rectf.Width * ((2 * i) + 1)) / (2 * addOnCaption.Length));
						float y = rectf.Y;
						DrawAlignedChars(_g, addOnCaption, i, 1, x, y, _fontNormal, _fm, _brushText, TA_CENTER | TA_TOP);
					}
				}
			}
			int startIndex = 0;
			int firstGroupLength = 0;
			int secondGroupLength = 0;
			char[] caption = this.GetCaption();
			if ((_flags & BarcodeDrawFlags.HideMainText) == 0)
			{
				// EAN/UPC layout with the digits split between the long bars, used only with two
				// bar heights, main text at the bottom and the default caption.
				if (((symbolStyle & BarcodeSpec.BCS_2BARHEIGHTS) != 0) && ((_flags & (BarcodeDrawFlags.MainTextAtTop | BarcodeDrawFlags.UniBarHeight)) == 0) && (_barcode._acMsg == null))
				{
					bool hasAddOn;
					startIndex = 0;
					firstGroupLength = 0;
					secondGroupLength = 0;
					rectf.Y = (_vrcActualRect2.Y + _vrcActualRect2.Height) - _iShortBarBottomGap;
					// The digits sit on a baseline one descent above the bottom text gap.
					rectf.Height = ((_vrcActualRect2.Y + _vrcActualRect2.Height) - rectf.Y) - (_iBottomGapForText + _fm.CellDescent);
					switch (_barcode._type)
					{
						case BarcodeType.EAN13:
						case BarcodeType.EAN13_2:
						case BarcodeType.EAN13_5:
							// EAN-13 draws its first character left of the bars, and the next 6
							// and 6 fill the two short-bar runs; EAN-8 has no leading character
							// and splits 4 and 4.
							startIndex = 1;
							firstGroupLength = 6;
							secondGroupLength = 6;
							break;

						case BarcodeType.EAN8:
						case BarcodeType.EAN8_2:
						case BarcodeType.EAN8_5:
							startIndex = 0;
							firstGroupLength = 4;
							secondGroupLength = 4;
							break;

						case BarcodeType.UPCA:
						case BarcodeType.UPCA_2:
						case BarcodeType.UPCA_5:
							// UPC-A puts one digit on the left, 5 and 5 between the long bars, and
							// the rest on the right; UPC-E has a single group of 6.
							startIndex = 1;
							firstGroupLength = 5;
							secondGroupLength = 5;
							break;

						case BarcodeType.UPCE:
						case BarcodeType.UPCE_2:
						case BarcodeType.UPCE_5:
							startIndex = 1;
							firstGroupLength = 6;
							secondGroupLength = 0;
							break;
					}
					rectf.X = _nShortBarStart1;
					rectf.Width = _nShortBarEnd1 - rectf.X;
					for (int i = startIndex; i < (startIndex + firstGroupLength); i++)
					{
						// The k-th digit of n (1-based) is centred at X + W(2k−1)/(2n); e.g. a run
						// 42 wide with 6 digits gives centres 3.5, 10.5, …, 38.5.
						float x = rectf.X + ((rectf.Width * ((2 * ((i - startIndex) + 1)) - 1)) / (2 * firstGroupLength));
						float y = rectf.Y + rectf.Height;
						DrawAlignedChars(_g, caption, i, 1, x, y, _fontNormal, _fm, _brushText, TA_CENTER | TA_BASELINE);
					}
					rectf.X = _nShortBarStart2;
					rectf.Width = _nShortBarEnd2 - rectf.X;
					for (int i = firstGroupLength + startIndex; i < ((startIndex + firstGroupLength) + secondGroupLength); i++)
					{
						float x = rectf.X + ((rectf.Width * ((2 * (i - firstGroupLength - startIndex + 1)) - 1)) / (2 * secondGroupLength));
						float y = rectf.Y + rectf.Height;
						DrawAlignedChars(_g, caption, i, 1, x, y, _fontNormal, _fm, _brushText, TA_CENTER | TA_BASELINE);
					}
					hasAddOn = false;
					// Only the UPC types with an add-on count as having one here, and that changes
					// where the trailing character goes.
					switch (_barcode._type)
					{
						case BarcodeType.UPCA_2:
						case BarcodeType.UPCA_5:
						case BarcodeType.UPCE_2:
						case BarcodeType.UPCE_5:
							hasAddOn = true;
							break;
					}
					// The leading character goes in the left clear area, left-aligned at the
					// rectangle's edge, in the UPC small font (the normal font for other types).
					if (startIndex > 0)
					{
						rectf.X = _vrcActualRect2.X;
						rectf.Width = ((symbol.GetMargin(BarcodeClearArea.Left) * _iRef) * _vxUPM) / _vxd;
						float x = rectf.X;
						float y = rectf.Y + rectf.Height;
						DrawAlignedChars(_g, caption, 0, 1, x, y, _UPCSmallFont, _fmUPCSmall, _brushText, TA_LEFT | TA_BASELINE);
					}
					// For UPC-A a 12-character caption leaves 12 − 1 − 5 − 5 = 1 trailing
					// character, while EAN-13's 1 + 6 + 6 uses all 13. The trailing character is
					// centred between the main bars and the add-on, or right-aligned at the right
					// edge when there is no add-on.
					if (((caption.Length - startIndex) - firstGroupLength) - secondGroupLength > 0)
					{
						uint align;
						if (hasAddOn)
						{
							align = TA_CENTER | TA_BASELINE;
						}
						else
						{
							align = TA_RIGHT | TA_BASELINE;
						}
						rectf.X = _nMainBarEnd;
						if (hasAddOn)
						{
							rectf.Width = _nAddOnStart - rectf.X;
						}
						else
						{
							rectf.Width = (_vrcActualRect2.X + _vrcActualRect2.Width) - rectf.X;
						}
						float x;
						if (hasAddOn)
						{
							x = rectf.X + (rectf.Width / 2f);
						}
						else
						{
							x = rectf.X + rectf.Width;
						}
						float y = rectf.Y + rectf.Height;
						DrawAlignedChars(_g, caption, ((startIndex + firstGroupLength) + secondGroupLength), 1, x, y, _UPCSmallFont, _fmUPCSmall, _brushText, align);
					}
				}
				else
				{
					// In the general layout the caption spans the main bars, in the band above the
					// top gap or below the long-bar bottom gap.
					rectf.X = _nMainBarStart;
					rectf.Width = _nMainBarEnd - rectf.X;
					if ((_flags & BarcodeDrawFlags.MainTextAtTop) != 0)
					{
						rectf.Y = _vrcActualRect2.Y + _iTopGapForText;
						rectf.Height = (_vrcActualRect2.Y - rectf.Y) + _iTopGap;
					}
					else
					{
						rectf.Y = (_vrcActualRect2.Y + _vrcActualRect2.Height) - _iLongBarBottomGap;
						rectf.Height = ((_vrcActualRect2.Y + _vrcActualRect2.Height) - rectf.Y) - _iBottomGapForText;
					}
					if ((_flags & BarcodeDrawFlags.NoStretchText) != 0)
					{
						float x = rectf.X + (rectf.Width / 2f);
						float y = rectf.Y;
						DrawAlignedChars(_g, caption, 0, caption.Length, x, y, _fontNormal, _fm, _brushText, TA_CENTER | TA_TOP);
					}
					else
					{
						for (int i = 0; i < caption.Length; i++)
						{
							float x = rectf.X + ((rectf.Width * ((2 * i) + 1)) / (2 * caption.Length));
							float y = rectf.Y;
							DrawAlignedChars(_g, caption, i, 1, x, y, _fontNormal, _fm, _brushText, TA_CENTER | TA_TOP);
						}
					}
				}
			}
			if (_copyrightText != null)
			{
				DrawAlignedChars(_g, _copyrightText.ToCharArray(), 0, _copyrightText.Length, _vrcActualRect.X + (_vrcActualRect.Width / 2f), _bCopyrightTextAbove ? _vrcActualRect.Y : (_vrcActualRect.Y + _vrcActualRect.Height), _fontCopyright, _fmCopyright, _brushText, (_bCopyrightTextAbove ? TA_TOP : TA_BOTTOM) | TA_CENTER);
			}
		}

		private char[] GetAddOnCaption()
		{
			// A set add-on message wins; otherwise the symbol supplies its add-on text.
			if (_barcode._acAddOnMsg == null)
			{
				return _barcode._symbol.GetAddOnText(false);
			}
			return _barcode._acAddOnMsg;
		}

		private char[] GetCaption()
		{
			// A set message wins; otherwise the barcode builds the default caption from the
			// current flags.
			if (_barcode._acMsg == null)
			{
				return _barcode.GetDefaultCaption(_flags);
			}
			return _barcode._acMsg;
		}

		/// <summary>
		/// Builds a FontMetric from the family's design-unit metrics and a scale from design units
		/// to drawing units. Normally the scale is the font's height on _g over the family's line
		/// spacing; under a page factor it is the em size in world units (EmPixels / _pageFactor)
		/// over the em height.
		/// </summary>
		private FontMetric GetFontMetric(Font font, Graphics g)
		{
			FontFamily fontFamily = font.FontFamily;
			FontStyle style = font.Style;
			float scale = (_pageFactor == 1f) ? (font.GetHeight(_g) / fontFamily.GetLineSpacing(style)) : (EmPixels(font) / (fontFamily.GetEmHeight(style) * _pageFactor));
			return new FontMetric(fontFamily.GetCellAscent(style), fontFamily.GetCellDescent(style), fontFamily.GetEmHeight(style), fontFamily.GetLineSpacing(style), scale);
		}

		private void PrepareCopyright()
		{
			int divisor;
			switch (_barcode._type)
			{
				case BarcodeType.UPCA:
				case BarcodeType.UPCE:
				case BarcodeType.UPCA_2:
				case BarcodeType.UPCA_5:
				case BarcodeType.UPCE_2:
				case BarcodeType.UPCE_5:
					divisor = 6;
					break;

				case BarcodeType.POSTNET:
				case BarcodeType.PLANET:
				case BarcodeType.ROYALMAIL:
					divisor = 4;
					break;

				default:
					divisor = 5;
					break;
			}
			// E.g. a height of 60 gives a band of 10 for UPC, 15 for postal types and 12 for the
			// rest.
			_iCopyrightTextGap = _vrcActualRect.Height / divisor;
			if (_bCopyrightTextAbove)
			{
				_vrcActualRect2.Y = _vrcActualRect.Y + _iCopyrightTextGap;
				_vrcActualRect2.Height = _vrcActualRect.Height - _iCopyrightTextGap;
			}
			else
			{
				// Below: the bar area keeps its top and ends one gap above the bottom.
				_vrcActualRect2.Height = (_vrcActualRect.Y + _vrcActualRect.Height) - _vrcActualRect2.Y - _iCopyrightTextGap;
			}
			// The band height is made positive and at least 1 so it can serve as a font size; the
			// area cut above uses the value from before this adjustment.
			if (_iCopyrightTextGap < 0f)
			{
				_iCopyrightTextGap = -_iCopyrightTextGap;
			}
			else if (_iCopyrightTextGap == 0f)
			{
				_iCopyrightTextGap = 1f;
			}
			float emSize = _iCopyrightTextGap;
			FontFamily family = new FontFamily("Arial");
			_fontCopyright = new Font(family, emSize, FontStyle.Regular, GraphicsUnit.World);
			_fmCopyright = this.GetFontMetric(_fontCopyright, _g);
		}

		private void PrepareDC()
		{
			_fontOld = null;
			_UPCSmallFont = null;
			_fontOld = _barcode.Font;
			FontFamily fontFamily = _fontOld.FontFamily;
			if ((_fontOld.Unit == GraphicsUnit.Pixel) || (_fontOld.Unit == GraphicsUnit.World))
			{
				// SizeInPoints carries the same physical size over into point units.
				_fontNormal = new Font(fontFamily, _fontOld.SizeInPoints, _fontOld.Style, GraphicsUnit.Point);
			}
			else
			{
				_fontNormal = _fontOld;
			}
			_fm = this.GetFontMetric(_fontNormal, _g);
			bool useSmallFont = false;
			switch (_barcode._type)
			{
				case BarcodeType.UPCA:
				case BarcodeType.UPCE:
				case BarcodeType.UPCA_2:
				case BarcodeType.UPCA_5:
				case BarcodeType.UPCE_2:
				case BarcodeType.UPCE_5:
					// The small font applies to UPC types unless NoUpcSmallFont is set or the main
					// text is hidden; e.g. a 10-point normal font gives 8 points.
					useSmallFont |= (_flags & BarcodeDrawFlags.NoUpcSmallFont) == 0;
					useSmallFont &= (_flags & BarcodeDrawFlags.HideMainText) == 0;
					break;
			}
			if (useSmallFont)
			{
				_UPCSmallFont = new Font(fontFamily, (_fontNormal.Size * 8f) / 10f, _fontNormal.Style, _fontNormal.Unit);
				_fmUPCSmall = this.GetFontMetric(_UPCSmallFont, _g);
			}
			else
			{
				_UPCSmallFont = _fontNormal;
				_fmUPCSmall = _fm;
			}
			_fontCopyright = _fontNormal;
			_fmCopyright = _fm;
			if (_copyrightText != null)
			{
				this.PrepareCopyright();
			}
		}

		private static void SetRectangle(RectangleF dstRect, float x, float y, float width, float height)
		{
			dstRect.X = x;
			dstRect.Y = y;
			dstRect.Width = width;
			dstRect.Height = height;
		}

		private static void SetRectangle(RectangleF dstRect, RectangleF srcRect)
		{
			dstRect.X = srcRect.X;
			dstRect.Y = srcRect.Y;
			dstRect.Width = srcRect.Width;
			dstRect.Height = srcRect.Height;
		}
	}
}
