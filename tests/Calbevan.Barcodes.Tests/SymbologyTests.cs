/*
 * Symbology tests check each barcode type against its standard. They compare the decoded images,
 * the computed check characters, what the library treats as invalid data, and the bar patterns
 * traced by hand. Make builds every barcode from a type, data and optional add-on. Decoder and
 * BarList turn the result into text that can be compared with the expected values.
 */
using Calbevan.Barcodes;
using Xunit;

namespace Calbevan.Barcodes.Tests
{
	public class SymbologyTests
	{
		private static Barcode Make(BarcodeType type, string data, string addOn = null)
		{
			Barcode b = new Barcode(type);
			b.Data = data;
			// AddOnData is set only when given, so the default add-on is kept otherwise.
			if (addOn != null)
				b.AddOnData = addOn;
			return b;
		}

		[Theory]
		[InlineData(BarcodeType.EAN13, "590123412345", null, "EAN-13", "5901234123457")]
		[InlineData(BarcodeType.EAN13_2, "5901234123457", "12", "EAN-13", "5901234123457")]
		[InlineData(BarcodeType.EAN13_5, "590123412345", "52495", "EAN-13", "5901234123457")]
		[InlineData(BarcodeType.EAN8, "5512345", null, "EAN-8", "55123457")]
		[InlineData(BarcodeType.EAN8_2, "5512345", "34", "EAN-8", "55123457")]
		[InlineData(BarcodeType.EAN8_5, "5512345", "90000", "EAN-8", "55123457")]
		[InlineData(BarcodeType.UPCA, "03600029145", null, "UPC-A", "036000291452")]
		[InlineData(BarcodeType.UPCA_2, "03600029145", "07", "UPC-A", "036000291452")]
		[InlineData(BarcodeType.UPCA_5, "036000291452", "24680", "UPC-A", "036000291452")]
		[InlineData(BarcodeType.UPCE, "0654321", null, "UPC-E", "06543217")]
		[InlineData(BarcodeType.UPCE_2, "0123456", "99", "UPC-E", "01234565")]
		[InlineData(BarcodeType.UPCE_5, "0123456", "13579", "UPC-E", "01234565")]
		public void Ean_and_Upc_images_decode_with_check_digit_and_add_on(BarcodeType type, string data, string addOn, string symbol, string decoded)
		{
			Barcode b = Make(type, data, addOn);
			// A row with an add-on also expects an EAN-2 or EAN-5 symbol, named by the add-on's
			// length. For EAN13_2 that gives "EAN-13:5901234123457" and "EAN-2:12".
			string[] expected = (addOn == null) ? new[] { symbol + ":" + decoded } : new[] { symbol + ":" + decoded, "EAN-" + addOn.Length + ":" + addOn };
			// Sorted by ordinal as Decoder.Symbols sorts, so "EAN-13:..." comes before "EAN-2:..."
			// because '1' sorts before '2'.
			System.Array.Sort(expected, System.StringComparer.Ordinal);
			Assert.Equal(string.Join(" ", expected), Decoder.Symbols(b));
			Assert.Equal(decoded, b.FullData);
			// In each row the check character is the last decoded digit. Data given with its check
			// digit, as in the EAN13_2 row, gives the same FullData.
			Assert.Equal(decoded.Substring(decoded.Length - 1), b.CheckChars);
		}

		[Theory]
		[InlineData(BarcodeType.EAN13, "5901234123450")]	// wrong check digit
		[InlineData(BarcodeType.EAN13, "59012341234")]		// wrong length
		[InlineData(BarcodeType.EAN8, "55A2345")]			// letter
		[InlineData(BarcodeType.UPCA, "036000291453")]
		[InlineData(BarcodeType.UPCE, "012345")]
		public void Ean_and_Upc_reject_a_wrong_check_digit_length_or_letter(BarcodeType type, string data)
		{
			Assert.True(Make(type, data).DataInvalid);
		}

		[Fact]
		public void Add_on_data_of_the_wrong_length_is_invalid()
		{
			// A five-digit add-on given only 3 digits.
			Assert.True(Make(BarcodeType.EAN13_5, "590123412345", "123").AddOnDataInvalid);
		}

		[Theory]
		[InlineData(BarcodeType.CODE39, "CODE-39 $/+%", "CODE-39 $/+%")]
		[InlineData(BarcodeType.CODE39, "lower1", "LOWER1")]
		[InlineData(BarcodeType.CODE39CHECK, "abc12", "ABC12-")]
		[InlineData(BarcodeType.CODE93, "TEST93", "TEST93")]
		[InlineData(BarcodeType.CODE93, "code 93.", "CODE 93.")]
		[InlineData(BarcodeType.CODE128A, "AB12\t", "AB12\t")]
		[InlineData(BarcodeType.CODE128B, "Hello, World!", "Hello, World!")]
		[InlineData(BarcodeType.CODE128C, "123456", "123456")]
		[InlineData(BarcodeType.INTERLEAVED2OF5, "12345", "123457")]
		[InlineData(BarcodeType.INTERLEAVED2OF5, "1234567895", "1234567895")]
		public void Images_decode_to_the_data_with_check_characters(BarcodeType type, string data, string decoded)
		{
			Barcode b = Make(type, data);
			Assert.False(b.DataInvalid);
			Assert.Contains("[CDATA[" + decoded + "]]", Decoder.Decode(b));
		}

		[Theory]
		[InlineData(BarcodeType.EAN128A, "0112")]
		[InlineData(BarcodeType.EAN128B, "10ab")]
		[InlineData(BarcodeType.EAN128C, "0112345678901231")]
		public void Ean128_decodes_as_Gs1_128(BarcodeType type, string data)
		{
			string xml = Decoder.Decode(Make(type, data));
			// zbarimg reports a GS1 modifier, and the decoded text is exactly the data given.
			Assert.Contains("modifiers='GS1'", xml);
			Assert.Contains("[CDATA[" + data + "]]", xml);
		}

		[Theory]
		[InlineData(BarcodeType.CODE128C)]
		[InlineData(BarcodeType.EAN128C)]
		public void Code128C_default_data_is_an_even_number_of_digits(BarcodeType type)
		{
			Barcode b = new Barcode(type);
			// Set C encodes digits in pairs, so the default data has an even count of digits.
			// "12345" and "12AB" below are invalid in this set.
			Assert.Equal("000000", b.Data);
			Assert.Contains("[CDATA[000000]]", Decoder.Decode(b));
		}

		[Theory]
		[InlineData(BarcodeType.CODE39, "AB@")]
		[InlineData(BarcodeType.CODE93, "A#")]
		[InlineData(BarcodeType.CODE128A, "abc")]
		[InlineData(BarcodeType.CODE128B, "A\tB")]
		[InlineData(BarcodeType.CODE128C, "12345")]
		[InlineData(BarcodeType.CODE128C, "12AB")]
		[InlineData(BarcodeType.INTERLEAVED2OF5, "1234567890")]
		[InlineData(BarcodeType.C2OF5, "12A")]
		[InlineData(BarcodeType.MSIPLESSEY, "12A")]
		[InlineData(BarcodeType.POSTNET, "1234X")]
		[InlineData(BarcodeType.CODE39, "A\u00A0B")]		// a no-break space is no stored value
		[InlineData(BarcodeType.CODE128B, "M\u00C4RZ")]
		public void Data_outside_the_set_is_invalid(BarcodeType type, string data)
		{
			Assert.True(Make(type, data).DataInvalid);
		}

		[Fact]
		public void Check_characters_of_the_standards()
		{
			// Code 93 appends two check characters, here "+" and "6".
			Assert.Equal("+6", Make(BarcodeType.CODE93, "TEST93").CheckChars);
			Assert.Equal("W", Make(BarcodeType.CODE39CHECK, "CODE39").CheckChars);
			// Code 128 keeps its check value in a special character: "RI476394652CH" in set B: 104 + 1*50 + 2*41 + ... = 21 modulo 103
			Assert.Equal(((char)(128 + 21)).ToString(), Make(BarcodeType.CODE128B, "RI476394652CH").CheckChars);
			// The caption shows the data without the check character.
			Assert.Equal("RI476394652CH", Make(BarcodeType.CODE128B, "RI476394652CH").DefaultCaption);
		}

		[Theory]
		[InlineData(BarcodeType.MSIPLESSEY, "1234567", "1234567", null)]
		[InlineData(BarcodeType.MSIPLESSEYCHECK10, "1234567", "12345674", "4")]
		[InlineData(BarcodeType.MSIPLESSEYCHECK1010, "1234567", "123456741", "41")]
		[InlineData(BarcodeType.MSIPLESSEYCHECK11, "1234567", "12345674", "4")]
		[InlineData(BarcodeType.MSIPLESSEYCHECK1110, "1234567", "123456741", "41")]
		[InlineData(BarcodeType.POSTNET, "12345", "123455", "5")]
		public void Msi_and_Postnet_check_digits(BarcodeType type, string data, string full, string check)
		{
			Barcode b = Make(type, data);
			Assert.Equal(full, b.FullData);
			Assert.Equal(check, b.CheckChars);
		}

		[Fact]
		public void Msi_modulo_11_check_of_ten_is_a_special_character_left_out_of_the_caption()
		{
			// 6: weight 2, 12 % 11 = 1, 11 - 1 = 10
			Barcode b = Make(BarcodeType.MSIPLESSEYCHECK11, "6");
			// Ten has no single digit, so it is stored as the character 128 + 10, like the Code
			// 128 check value.
			Assert.Equal(((char)(128 + 10)).ToString(), b.CheckChars);
			Assert.Equal("6", b.DefaultCaption);
			// The check value 10 is drawn as its 4 bits 1010: wide, narrow, wide, narrow bars.
			Assert.EndsWith("27:2 30:1 33:2 36:1 39:1 42:1", BarList.Of(b));
		}

		[Fact]
		public void Inter_character_space_widens_a_discrete_symbol_and_leaves_a_continuous_one()
		{
			Barcode code39 = Make(BarcodeType.CODE39, "AB"), code128 = Make(BarcodeType.CODE128B, "Hello");
			string code39Bars = BarList.Of(code39), code128Bars = BarList.Of(code128);
			code39.InterCharSpace = 3;
			code128.InterCharSpace = 3;
			// Code 39's characters are drawn apart, so the extra space moves the bars of the
			// second character.
			Assert.NotEqual(code39Bars, BarList.Of(code39));
			// Code 128's characters abut with no gap between them, so its bars stay where they
			// were.
			Assert.Equal(code128Bars, BarList.Of(code128));
			Assert.Contains("[CDATA[Hello]]", Decoder.Decode(code128));
		}

		[Fact]
		public void Code2of5_draws_wide_and_narrow_bars_with_narrow_spaces()
		{
			// start: bars W W n; '1' = 10001: bars W n n n W; stop: bars W n W; narrow spaces, and one between characters
			Assert.Equal("10:3 14:3 18:1 20:3 24:1 26:1 28:1 30:3 34:3 38:1 40:3",
				BarList.Of(Make(BarcodeType.C2OF5, "1")));
		}

		[Fact]
		public void Msi_draws_four_bits_a_digit()
		{
			// start W n; '5' = 0101: n W, W n, n W, W n; stop n W n
			Assert.Equal("12:2 15:1 18:2 21:1 24:2 27:1 30:1", BarList.Of(Make(BarcodeType.MSIPLESSEY, "5")));
		}

		[Fact]
		public void Postnet_draws_five_bars_a_digit_two_of_them_full()
		{
			// H is the zero style, a bar without the long flag.
			BarcodeBarStyles F = BarcodeBarStyles.LongBar, H = 0;
			Assert.Equal(new[] {
				F,					// frame
				H, H, H, F, F,		// 1: 00011
				F, H, F, H, H,		// check digit 9: 10100
				F }, BarList.Styles(Make(BarcodeType.POSTNET, "1")).ToArray());
		}
	}
}
