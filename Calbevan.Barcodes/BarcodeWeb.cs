/*
 * Round-trips a barcode through a URL query string. MakeHttpQueryString writes its properties and
 * image options under fixed keys. Render reads the same keys from a request, builds a Barcode,
 * renders it into memory and writes the bytes with a matching content type. A missing or
 * unparsable key falls back to the barcode's default or a fixed value, so both methods must keep
 * the same key names and text forms.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Carries a barcode in the query string of an image URL, and renders it back as an image (BarcodeImage, BarcodeHandler).
	/// </summary>
	public class BarcodeWeb
	{
		/// <summary>
		/// Image formats by the names the query string carries.
		/// </summary>
		private static readonly ImageFormat[] s_formats = { ImageFormat.Gif, ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Bmp, ImageFormat.Tiff };

		/// <summary>
		/// Makes the query string that carries a barcode and the image to make of it.
		/// </summary>
		public static NameValueCollection MakeHttpQueryString(Barcode barcode, ImageFormat imageFormat, int barWidth, int height, bool isBarWidth, bool transparent, string textOnly)
		{
			NameValueCollection qs = new NameValueCollection();
			qs.Add("type", barcode.BarcodeType.ToString());
			qs.Add("data", barcode.Data);
			qs.Add("addon", barcode.AddOnData);
			qs.Add("caption", barcode.Caption);
			qs.Add("addoncaption", barcode.AddOnCaption);
			qs.Add("font", barcode.Font.Name);
			// The size is written with the invariant culture, which Render also uses to parse it,
			// so it reads back the same whatever the server's locale.
			qs.Add("fontsize", barcode.Font.SizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture));
			qs.Add("fontstyle", ((int)barcode.Font.Style).ToString());
			qs.Add("fore", ColorTranslator.ToHtml(barcode.ForeColor));
			qs.Add("back", ColorTranslator.ToHtml(barcode.BackColor));
			qs.Add("orientation", barcode.Orientation.ToString());
			qs.Add("textpos", barcode.TextPosition.ToString());
			qs.Add("addontextpos", barcode.AddOnTextPosition.ToString());
			qs.Add("halign", barcode.HorizontalAlignment.ToString());
			qs.Add("valign", barcode.VerticalAlignment.ToString());
			qs.Add("invalid", barcode.InvalidDataAction.ToString());
			// The format is sent as the MIME subtype, and Render finds it by comparing each entry
			// of s_formats through the same helper.
			qs.Add("format", s_FormatName(imageFormat));
			qs.Add("width", barWidth.ToString());
			qs.Add("height", height.ToString());
			// bool.ToString writes "True" or "False", the exact strings Render compares against.
			qs.Add("isbarwidth", isBarWidth.ToString());
			qs.Add("transparent", transparent.ToString());
			qs.Add("textonly", textOnly);

			return qs;
		}

		/// <summary>
		/// Reads a barcode from the request's query string and writes its image to the response.
		/// </summary>
		public static void Render(HttpRequest request, HttpResponse response)
		{
			NameValueCollection qs = request.QueryString;
			Barcode barcode = new Barcode(s_Enum(qs["type"], BarcodeType.CODE39));
			barcode.Data = qs["data"];
			barcode.AddOnData = qs["addon"];
			barcode.Caption = qs["caption"];
			barcode.AddOnCaption = qs["addoncaption"];
			if (qs["font"] != null)
			{
				float size = 9f;
				// When the parse fails, TryParse sets size to 0 rather than keeping the 9 above,
				// so the check on the next line restores 9 in that case and for zero or negative
				// sizes.
				float.TryParse(qs["fontsize"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size);
				barcode.Font = new Font(qs["font"], (size > 0f) ? size : 9f, (FontStyle)s_Int(qs["fontstyle"], 0), GraphicsUnit.Point);
			}
			if (qs["fore"] != null)
				barcode.ForeColor = ColorTranslator.FromHtml(qs["fore"]);
			if (qs["back"] != null)
				barcode.BackColor = ColorTranslator.FromHtml(qs["back"]);
			barcode.Orientation = s_Enum(qs["orientation"], barcode.Orientation);
			barcode.TextPosition = s_Enum(qs["textpos"], barcode.TextPosition);
			barcode.AddOnTextPosition = s_Enum(qs["addontextpos"], barcode.AddOnTextPosition);
			barcode.HorizontalAlignment = s_Enum(qs["halign"], barcode.HorizontalAlignment);
			barcode.VerticalAlignment = s_Enum(qs["valign"], barcode.VerticalAlignment);
			barcode.InvalidDataAction = s_Enum(qs["invalid"], barcode.InvalidDataAction);

			ImageFormat format = ImageFormat.Gif;
			// If no name matches, a missing key included, the image stays GIF.
			foreach (ImageFormat f in s_formats)
				if (s_FormatName(f) == qs["format"])
					format = f;

			// Some encoders need a stream they can seek in.
			MemoryStream ms = new MemoryStream();
			string textOnly = string.IsNullOrEmpty(qs["textonly"]) ? null : qs["textonly"];
			// Any isbarwidth other than exactly "False", a missing one included, counts as true,
			// while transparent needs exactly "True". Width falls back to 1 and height to 40.
			barcode.MakeImage(format, s_Int(qs["width"], 1), s_Int(qs["height"], 40), qs["isbarwidth"] != "False", qs["transparent"] == "True", textOnly, ms);

			response.ContentType = Barcode.ImageFormatToMimeType(format);
			response.BinaryWrite(ms.ToArray());
		}

		private static string s_FormatName(ImageFormat format)
		{
			// Drops the first "image/".Length characters from the MIME type, so "image/png" gives
			// "png".
			return Barcode.ImageFormatToMimeType(format).Substring("image/".Length);
		}

		private static int s_Int(string value, int defaultValue)
		{
			int i;
			// A null, empty or non-numeric value fails TryParse and yields the default.
			return int.TryParse(value, out i) ? i : defaultValue;
		}

		private static T s_Enum<T>(string value, T defaultValue) where T : struct
		{
			T t;
			// This overload matches names case-sensitively. A null or unknown name keeps the
			// default, which Render passes as the barcode's current value.
			return Enum.TryParse(value, out t) ? t : defaultValue;
		}
	}
}
