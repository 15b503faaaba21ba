/*
 * End-to-end web test that builds a throwaway site folder with web.config, Default.aspx, the
 * library and a host compiled from Xsp4Host.cs. It starts the host under mono on a random local
 * port and fetches the example page and its image over HTTP. The images are decoded with zbarimg
 * through Decoder.DecodeSaved. The host is killed even when an assertion fails.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Calbevan.Barcodes.Tests
{
	/// <summary>The example site, served by ASP.NET as the README starts it, hands out barcode images.</summary>
	public class WebTests
	{
		private static string Repo(string path)
		{
			// Climbs from the test assembly's folder until it finds the one holding the solution
			// file, so repository paths resolve wherever the tests are built.
			string dir = Path.GetDirectoryName(typeof(WebTests).Assembly.Location);
			while (!File.Exists(Path.Combine(dir, "Calbevan.Barcodes.slnx")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			return Path.Combine(dir, path);
		}

		private static Process Run(string file, string args)
		{
			ProcessStartInfo psi = new ProcessStartInfo(file, args);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			return Process.Start(psi);
		}

		private static byte[] Get(string url, out string contentType)
		{
			using (WebClient client = new WebClient())
			{
				byte[] body = client.DownloadData(url);
				contentType = client.ResponseHeaders["Content-Type"];
				return body;
			}
		}

		private static string DecodeBytes(byte[] image, string extension)
		{
			return Decoder.DecodeSaved(path => File.WriteAllBytes(path, image), extension);
		}

		[Fact]
		public void Example_page_and_hand_made_urls_return_barcode_images()
		{
			// The site as the README's command lays it out: web.config, the page, and bin/ with the library and the host.
			string site = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(site, "bin"));
			foreach (string file in new[] { "web.config", "Default.aspx" })
				File.Copy(Repo("Calbevan.Barcodes/web/" + file), Path.Combine(site, file));
			File.Copy(typeof(Barcode).Assembly.Location, Path.Combine(site, "bin/Calbevan.Barcodes.dll"));
			// Compiles the host with mcs against System.Web into the site's bin folder, where the
			// host expects to find itself.
			using (Process mcs = Run("mcs", "-r:System.Web -out:" + Path.Combine(site, "bin/Xsp4Host.exe") + " " + Repo("stubs/xsp4/Xsp4Host.cs")))
				mcs.WaitForExit();

			// A port from 18000 to 18999, chosen at random for each run.
			int port = 18000 + new Random().Next(1000);
			using (Process host = Run("mono", Path.Combine(site, "bin/Xsp4Host.exe") + " --root " + site + " --port " + port))
			{
				try
				{
					// Waits for the host's first output line, printed once the listener has
					// started, before sending any request.
					host.StandardOutput.ReadLine();
					string server = "http://127.0.0.1:" + port;
					string type;

					string page = System.Text.Encoding.UTF8.GetString(Get(server + "/Default.aspx", out type));
					// The src attribute is HTML-encoded, so an &amp; between query parameters must
					// be decoded before it can be requested.
					string src = WebUtility.HtmlDecode(Regex.Match(page, "<img src=\"([^\"]*)\"").Groups[1].Value);
					Assert.StartsWith("/Barcode.aspx?", src);
					byte[] image = Get(server + src, out type);
					Assert.Equal("image/gif", type);
					Assert.Contains("[CDATA[5901234123457]]", DecodeBytes(image, ".gif"));

					// %3C in the query decodes to '<', which the image must carry through to the
					// decoded text.
					image = Get(server + "/Barcode.aspx?type=CODE128B&data=Web%3CTest&format=png&width=2&height=60", out type);
					Assert.Equal("image/png", type);
					Assert.Contains("[CDATA[Web<Test]]", DecodeBytes(image, ".png"));

					// Invalid data: the image InvalidDataAction asks for, the text "Invalid Data" by default, nothing for DisplayNone.
					Assert.True(DarkPixels(Get(server + "/Barcode.aspx?type=EAN13&data=12AB&format=png", out type)) > 0);
					// DisplayNone yields an image without a single dark pixel.
					Assert.Equal(0, DarkPixels(Get(server + "/Barcode.aspx?type=EAN13&data=12AB&format=png&invalid=DisplayNone", out type)));
				}
				finally
				{
					host.Kill();
				}
			}
		}

		private static int DarkPixels(byte[] image)
		{
			int dark = 0;
			using (Bitmap bmp = new Bitmap(new MemoryStream(image)))
				for (int x = 0; x < bmp.Width; x++)
					for (int y = 0; y < bmp.Height; y++)
						if (bmp.GetPixel(x, y).GetBrightness() < 0.3f)
							dark++;
			return dark;
		}
	}
}
