using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Calbevan.Barcodes.Tests
{
	/// <summary>Both samples, as their Main starts them, draw a barcode for every type in their lists.</summary>
	public class SampleTests
	{
		private static object Field(Form form, string name)
		{
			// GetField returns null for an unknown name, so a renamed field shows up here as a
			// NullReferenceException.
			return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// Paints the form on white as Windows Forms would, with the update region as the Graphics' clip.
		private static Bitmap Paint(Form form, Rectangle clip)
		{
			Bitmap bmp = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				// OnPaint receives the clip both in the event args and on the Graphics, as a real
				// repaint would.
				g.SetClip(clip);
				// OnPaint is protected, so it is called through reflection.
				form.GetType().GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(form, new object[] { new PaintEventArgs(g, clip) });
			}
			return bmp;
		}

		// Paints the whole form, and counts the dark pixels of its drawing area (40, 80, 180, 60 hundredths of an inch).
		private static int PaintDarkPixels(Form form)
		{
			using (Bitmap bmp = Paint(form, form.ClientRectangle))
			{
				int dark = 0;
				// At 96 dpi one hundredth of an inch is 0.96 px, so the area 40..220 by 80..140
				// hundredths becomes x 38.4..211.2 and y 76.8..134.4; the loops cover that area.
				for (int x = 38; x < 211; x++)
					for (int y = 77; y < 134; y++)
						if (bmp.GetPixel(x, y).GetBrightness() < 0.3f)
							dark++;
				return dark;
			}
		}

		[Fact]
		public void Sample1_draws_every_type_in_its_list()
		{
			using (Form form = new Calbevan.Barcodes.Sample1.Form1())
			{
				ListBox list = (ListBox)Field(form, "ListBoxBarcodeType");
				for (int i = 0; i < list.Items.Count; i++)
				{
					list.SelectedIndex = i;
					// The area starts white from Clear, so more than 300 dark pixels means bars
					// were drawn for this type.
					Assert.True(PaintDarkPixels(form) > 300, list.Items[i].ToString());
				}
			}
		}

		[Fact]
		public void Sample2_draws_every_type_in_its_list()
		{
			using (Form form = new Calbevan.Barcodes.Sample2.Form1())
			{
				ComboBox combo = (ComboBox)Field(form, "comboBarcodeType");
				// This pins the number of entries in the list; adding a type to the sample means
				// updating this count.
				Assert.Equal(31, combo.Items.Count);
				for (int i = 0; i < combo.Items.Count; i++)
				{
					combo.SelectedIndex = i;
					BarcodeControl control = (BarcodeControl)Field(form, "barcodeControl1");
					Assert.Equal(((BarcodeTypeInfo)combo.Items[i]).BarcodeType, control.BarcodeType);
					Assert.True(PaintDarkPixels(form) > 300, combo.Items[i].ToString());
				}
			}
		}

		[Fact]
		public void Sample2_draws_its_frame_and_the_ticked_highlight_around_the_symbol()
		{
			using (Form form = new Calbevan.Barcodes.Sample2.Form1())
			{
				((CheckBox)Field(form, "checkHiliteWhole")).Checked = true;
				foreach (int rotation in new[] { 0, 1 })
				{
					((ComboBox)Field(form, "comboRotation")).SelectedIndex = rotation;
					// Repainted as after a dialog covered the lower part of the drawing area: the clip starts away from the window's corner.
					Rectangle clip = new Rectangle(20, 100, form.ClientSize.Width - 20, form.ClientSize.Height - 100);
					using (Bitmap bmp = Paint(form, clip))
					{
						int red = 0, blue = 0;
						for (int x = clip.Left; x < clip.Right; x++)
							for (int y = clip.Top; y < clip.Bottom; y++)
							{
								Color c = bmp.GetPixel(x, y);
								// Only strong red or strong blue is counted, so black bars and
								// antialiased edges add nothing.
								if (c.R > 200 && c.G < 80 && c.B < 80)
									red++;
								else if (c.B > 200 && c.R < 80 && c.G < 80)
									blue++;
							}
						Assert.True(red > 100 && blue > 50, "rotation " + rotation + ": " + red + " red, " + blue + " blue");

						// Unrotated, the red rectangle lies on ActualRectangle, in hundredths of an inch.
						if (rotation == 0)
						{
							RectangleF r = ((BarcodeControl)Field(form, "barcodeControl1")).ActualRectangle;
							// Hundredths times 0.96 gives pixels, as at 96 dpi. Y is the vertical
							// middle of the rectangle: (Y + Height / 2) * 0.96 = Y * 0.96 + Height
							// * 0.48.
							Color left = bmp.GetPixel((int)System.Math.Round(r.X * 0.96f), (int)(r.Y * 0.96f + r.Height * 0.48f));
							Assert.True(left.R > 200 && left.G < 80, left.ToString());
						}
					}
				}
			}
		}
	}
}
