/*
 * Engine tests check layout as well as symbology. Some compare exact bar positions from BarList
 * with values traced by hand, module by module. Others draw with Draw or SaveImage and decode the
 * result with zbarimg through Decoder. Others read ActualRectangle and ActualMainRectangle after a
 * Draw to check alignment, aspect ratio, caption room and unit handling.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Calbevan.Barcodes;
using Xunit;

namespace Calbevan.Barcodes.Tests
{
	public class EngineTests
	{
		[Fact]
		public void UpcE_draws_a_symbol_that_decodes_with_its_check_digit()
		{
			Barcode b = new Barcode(BarcodeType.UPCE);
			b.Data = "0123456";
			Assert.Contains("type='UPC-E'", Decoder.Decode(b));
			// The decoded text ends in 5, a check digit the library appends to the seven given
			// digits.
			Assert.Contains("[CDATA[01234565]]", Decoder.Decode(b));

			// Number system 1 inverts the parity pattern of the check digit 4, EOEEOO, to OEOOEE (zbarimg reads number system 0 only):
			// guard 101, 6 odd 0101111, 5 even 0111001, 4 odd 0100011, 3 odd 0111101, 2 even 0011011, 1 even 0110011, guard 010101
			b.Data = "1654321";
			// FullData is the seven given digits followed by the computed check digit 4.
			Assert.Equal("16543214", b.FullData);
			// At scale 1 each dark module is listed on its own with width 1, starting after 9
			// quiet modules. The guard 101 gives bars at 9 and 11. The digit 6 odd, 0101111 over
			// modules 12 to 18, gives 13, 15, 16, 17, 18, and so on to the closing guard's bars at
			// 55, 57 and 59.
			Assert.Equal("9:1 11:1 13:1 15:1 16:1 17:1 18:1 20:1 21:1 22:1 25:1 27:1 31:1 32:1 34:1 35:1 36:1 37:1 39:1 42:1 43:1 45:1 46:1 48:1 49:1 52:1 53:1 55:1 57:1 59:1", BarList.Of(b));
		}

		[Fact]
		public void Codabar_draws_four_bars_and_three_spaces_of_its_wide_narrow_pattern()
		{
			Barcode b = new Barcode(BarcodeType.CODABAR);
			b.Data = "0";
			// '0' is bar, space, bar, space, bar narrow, then a wide space and a wide bar; 10 modules of quiet zone
			Assert.Equal("10:1 12:1 14:1 18:3", BarList.Of(b));
			// 31 = 10 quiet + 11 modules for '0' (five narrow elements plus two wide ones of 3) +
			// 10 quiet.
			Assert.Equal(31, b.ModuleCount);
			b.Data = "A12B";
			Assert.Contains("[CDATA[A12B]]", Decoder.Decode(b));
		}

		[Fact]
		public void RoyalMail_draws_start_four_bars_a_character_check_character_and_stop()
		{
			Barcode b = new Barcode(BarcodeType.ROYALMAIL);
			b.Data = "LU17";
			// T is the zero style, with none of the long, higher or lower flags set.
			BarcodeBarStyles F = BarcodeBarStyles.LongBar, A = BarcodeBarStyles.HigherBar, D = BarcodeBarStyles.LowerBar, T = 0;
			Assert.Equal(new[] {
				A,				// start
				F, T, T, F,		// L
				A, A, D, D,		// U
				T, D, A, F,		// 1
				T, F, T, F,		// 7
				T, D, F, A,		// check character 2
				F }, BarList.Styles(b).ToArray());
			Assert.Equal("2", b.CheckChars);
			// The first two bars stand at modules 1 and 3, one module of space apart.
			Assert.Equal("1:1 3:1", BarList.Of(b).Substring(0, 7));
		}

		[Fact]
		public void ModuleCount_is_the_width_in_modules_with_quiet_zones()
		{
			// 11 quiet modules on the left, 95 for the symbol and 7 on the right make 113.
			Assert.Equal(11 + 95 + 7, new Barcode(BarcodeType.EAN13).ModuleCount);
			Assert.Equal(9 + 95 + 9, new Barcode(BarcodeType.UPCA).ModuleCount);
			// The five-digit add-on adds 47 modules and a further 5 after it.
			Assert.Equal(9 + 95 + 9 + 47 + 5, new Barcode(BarcodeType.UPCA_5).ModuleCount);
		}

		/// <summary>
		/// Draws into a throwaway bitmap only so that Draw fills in the barcode's Actual
		/// rectangles, which the caller then reads from the returned barcode.
		/// </summary>
		private static Barcode DrawCode39(RectangleF rect, System.Action<Barcode> setup, BarcodeDrawFlags extraFlags = 0)
		{
			Barcode b = new Barcode(BarcodeType.CODE39);
			b.Data = "AB";
			setup(b);
			using (Bitmap bmp = new Bitmap(600, 200))
			using (Graphics g = Graphics.FromImage(bmp))
				b.Draw(g, rect, GraphicsUnit.Pixel, 1f, extraFlags, null);
			return b;
		}

		[Fact]
		public void Draw_places_a_pixel_aligned_symbol_by_the_alignment_properties()
		{
			RectangleF rect = new RectangleF(10, 20, 500, 100);
			int modules = new Barcode(BarcodeType.CODE39) { Data = "AB" }.ModuleCount;
			// Integer division keeps a whole number of pixels for each module. The width is the
			// largest multiple of the module count that fits in 500.
			int width = (500 / modules) * modules;

			Assert.Equal(new RectangleF(10, 20, width, 100), DrawCode39(rect, b => b.HorizontalAlignment = BarcodeHorizontalAlignment.Left).ActualRectangle);
			// Right alignment keeps the right edge at rect.Right, 10 + 500 = 510.
			Assert.Equal(new RectangleF(510 - width, 20, width, 100), DrawCode39(rect, b => b.HorizontalAlignment = BarcodeHorizontalAlignment.Right).ActualRectangle);
			// Centring splits the pixels left over from rounding evenly between the two sides.
			Assert.Equal(new RectangleF(10 + (500 - width) / 2f, 20, width, 100), DrawCode39(rect, b => b.HorizontalAlignment = BarcodeHorizontalAlignment.Center).ActualRectangle);
			// Without pixel alignment the symbol fills the rectangle exactly.
			Assert.Equal(rect, DrawCode39(rect, b => b.PixelAligned = false).ActualRectangle);

			// With the aspect ratio kept, the height shrinks with the width and the vertical alignment places it.
			RectangleF kept = DrawCode39(rect, b => { b.RetainAspectRatio = true; b.VerticalAlignment = BarcodeVerticalAlignment.Bottom; }).ActualRectangle;
			// The height scales by the same ratio as the width, width / 500, to within 3 decimal
			// places.
			Assert.Equal(100f * width / 500, kept.Height, 3);
			// Bottom alignment keeps the bottom edge at 20 + 100 = 120.
			Assert.Equal(120f, kept.Bottom, 3);

			// A rectangle narrower than one pixel a module still gets one pixel a module when forced.
			RectangleF narrow = new RectangleF(0, 0, modules / 2, 50);
			Assert.Equal(modules, DrawCode39(narrow, b => { }, BarcodeDrawFlags.ForceMinimumCellWidth).ActualRectangle.Width);
		}

		[Fact]
		public void Draw_makes_room_for_the_caption_above_or_below_or_none()
		{
			RectangleF rect = new RectangleF(0, 0, 500, 100);
			RectangleF below = DrawCode39(rect, b => b.TextPosition = BarcodeTextPosition.Below).ActualMainRectangle;
			RectangleF above = DrawCode39(rect, b => b.TextPosition = BarcodeTextPosition.Above).ActualMainRectangle;
			RectangleF hidden = DrawCode39(rect, b => b.TextPosition = BarcodeTextPosition.NotShown).ActualMainRectangle;

			// A caption above pushes the bars down, so their top lies lower than with the caption
			// below.
			Assert.True(above.Y > below.Y);
			// With no caption the bars may use the height a caption would take.
			Assert.True(hidden.Height > below.Height);
			Assert.True(below.Left > 0 && below.Right < 500);
		}

		[Fact]
		public void Draw_turns_the_symbol_for_each_orientation()
		{
			foreach (BarcodeOrientation o in new[] { BarcodeOrientation.RightFacing, BarcodeOrientation.TopFacing, BarcodeOrientation.LeftFacing })
			{
				Barcode b = new Barcode(BarcodeType.CODE39);
				b.Data = "TURN";
				b.Orientation = o;
				// Each orientation goes through SaveImage and must still decode.
				Assert.Contains("[CDATA[TURN]]", Decoder.Decode(b));
			}

			// An orientation passed to Draw, other than the property's, turns the symbol inside the same rectangle.
			Barcode facing = new Barcode(BarcodeType.CODE39);
			facing.Data = "TURN";
			RectangleF rect = new RectangleF(20, 20, 120, 440);
			using (Bitmap bmp = new Bitmap(500, 500))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					// The rectangle is tall and narrow, 120 by 440. A right-facing symbol drawn
					// into it must run along its height.
					facing.Draw(g, rect, GraphicsUnit.Pixel, 1f, BarcodeOrientation.RightFacing, facing.Font, Color.Black, Color.White, facing.DrawFlagsFromProperties, null);
				}
				// Checks every pixel of the bitmap; a single dark one outside the rectangle fails
				// the test and reports where it is.
				for (int x = 0; x < bmp.Width; x++)
					for (int y = 0; y < bmp.Height; y++)
						if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
							Assert.True(rect.Contains(x, y), "dark pixel outside the rectangle at " + x + "," + y);
				Assert.Contains("[CDATA[TURN]]", Decoder.Decode(bmp));
			}
		}

		[Theory]
		[InlineData("Gif", ".gif")]
		[InlineData("Png", ".png")]
		[InlineData("Jpeg", ".jpg")]
		[InlineData("Bmp", ".bmp")]
		[InlineData("Tiff", ".tif")]
		public void SaveImage_writes_each_format_with_the_symbol(string format, string extension)
		{
			Barcode b = new Barcode(BarcodeType.CODE39);
			b.Data = "IMAGE1";
			// Attribute arguments must be constants, so the ImageFormat is looked up by its static
			// property name.
			ImageFormat f = (ImageFormat)typeof(ImageFormat).GetProperty(format).GetValue(null);
			Assert.Contains("[CDATA[IMAGE1]]", Decoder.Decode(b, f, extension));
		}

		[Fact]
		public void SaveImage_transparent_clears_the_background_of_a_png_and_keeps_a_gif_and_a_jpeg_opaque()
		{
			Barcode b = new Barcode(BarcodeType.CODE39);
			b.Data = "T1";
			string path = System.IO.Path.GetTempFileName();
			b.SaveImage(ImageFormat.Png, 2, 50, true, true, null, path);
			using (Bitmap png = new Bitmap(path))
			using (Bitmap onWhite = new Bitmap(png.Width, png.Height))
			{
				// The top-left corner, in the quiet zone, is fully transparent with alpha 0.
				Assert.Equal(0, png.GetPixel(0, 0).A);
				using (Graphics g = Graphics.FromImage(onWhite))
				{
					g.Clear(Color.White);
					// The transparent image is flattened onto white and saved over the same path,
					// so zbarimg reads it on an opaque background.
					g.DrawImageUnscaled(png, 0, 0);
				}
				onWhite.Save(path, ImageFormat.Png);
			}
			Assert.Contains("[CDATA[T1]]", Decoder.Zbar(path));

			// The same transparent request for GIF and JPEG is decoded as it is saved, with no
			// flattening.
			b.SaveImage(ImageFormat.Gif, 2, 50, true, true, null, path);
			Assert.Contains("[CDATA[T1]]", Decoder.Zbar(path));
			b.SaveImage(ImageFormat.Jpeg, 2, 50, true, true, null, path);
			Assert.Contains("[CDATA[T1]]", Decoder.Zbar(path));
			System.IO.File.Delete(path);
		}

		[Fact]
		public void Draw_in_inches_decodes_and_sizes_the_caption_by_the_font()
		{
			Barcode b = new Barcode(BarcodeType.EAN13);
			b.Data = "590123412345";
			using (Bitmap bmp = new Bitmap(480, 200))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					b.Draw(g, new RectangleF(0.2f, 0.2f, 4f, 1.5f), GraphicsUnit.Inch, 1f, 0, null);
					b.Draw(g, new RectangleF(0.2f, 0.2f, 4f, 1.5f), GraphicsUnit.Inch, 1f, 0, null);
				}
				// The bars' height, in inches like the rectangle, is over 1 but under the full
				// 1.5.
				Assert.True(b.ActualMainRectangle.Height > 1f && b.ActualMainRectangle.Height < 1.5f);

				// The first digit, left of the bars: 9 pt is 12 pixels an em at 96 dpi, a digit about 9 of them high.
				int top = bmp.Height, bottom = -1;
				// Scans only the columns left of the bars: inches times 96 gives pixels, less 2 so
				// the first bar's column is left out.
				for (int x = 0; x < (int)(b.ActualMainRectangle.X * 96) - 2; x++)
					for (int y = 0; y < bmp.Height; y++)
						if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
						{
							top = System.Math.Min(top, y);
							bottom = System.Math.Max(bottom, y);
						}
				Assert.InRange(bottom - top + 1, 7, 12);
				// The digit's lowest dark pixel lies within 30 pixels above the rectangle's
				// bottom, 0.2 * 96 + 1.5 * 96 = 163.2.
				Assert.InRange(bottom, 0.2f * 96 + 1.5f * 96 - 30, 0.2f * 96 + 1.5f * 96);
				// The caption digits sit beside the bars, and the symbol still decodes with its
				// check digit 7.
				Assert.Contains("[CDATA[5901234123457]]", Decoder.Decode(bmp));
			}
		}
	}
}
