using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using Calbevan.Barcodes;

namespace Calbevan.Barcodes.Tests
{
	/// <summary>Saves a barcode's image and reads it back with zbarimg, a real decoder.</summary>
	internal static class Decoder
	{
		/// <summary>
		/// A null format saves a PNG; the extension should match the format.
		/// </summary>
		public static string Decode(Barcode barcode, ImageFormat format = null, string extension = ".png")
		{
			return DecodeSaved(path => barcode.SaveImage(format ?? ImageFormat.Png, 2, 80, true, false, null, path), extension);
		}

		/// <summary>Saves a drawn image and reads it back with zbarimg.</summary>
		public static string Decode(System.Drawing.Bitmap image)
		{
			return DecodeSaved(path => image.Save(path, ImageFormat.Png), ".png");
		}

		/// <summary>Has save write a temporary file with the extension, reads it with zbarimg and deletes it.</summary>
		public static string DecodeSaved(System.Action<string> save, string extension)
		{
			// A random name in the temp folder keeps parallel tests from sharing a file.
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
			save(path);
			try
			{
				return Zbar(path);
			}
			finally
			{
				// The file is deleted even if zbarimg throws.
				File.Delete(path);
			}
		}

		/// <summary>The symbols zbarimg found, each as "TYPE:data".</summary>
		public static string Symbols(Barcode barcode)
		{
			System.Collections.Generic.List<string> symbols = new System.Collections.Generic.List<string>();
			// Takes each symbol's type attribute and CDATA text from zbarimg's XML output.
			foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(Decode(barcode), "<symbol type='([^']*)'[^>]*><data><!\\[CDATA\\[(.*?)\\]\\]>"))
				symbols.Add(m.Groups[1].Value + ":" + m.Groups[2].Value);
			// Sorted so the result does not depend on the order in which zbarimg found the
			// symbols.
			symbols.Sort(System.StringComparer.Ordinal);
			return string.Join(" ", symbols);
		}

		public static string Zbar(string path)
		{
			// -q and --xml leave only the XML listing. The -S options enable UPC-A, UPC-E and the
			// two- and five-digit add-ons, so these are reported by their own types. An image with
			// no symbol gives output without any symbol element.
			ProcessStartInfo psi = new ProcessStartInfo("zbarimg", "-q --xml -Supca.enable -Supce.enable -Sean2.enable -Sean5.enable \"" + path + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			using (Process p = Process.Start(psi))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}
	}
}
