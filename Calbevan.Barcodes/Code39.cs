using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Code 39 barcode symbology
	/// </summary>
	internal class Code39 : BarcodeSpec
	{
		// Barcode definitions: 5 bars and 4 spaces, narrow or wide; data characters in the order of their values
		public static readonly CharDef[] _chardef_code39 = {
			new CharDef((char)9, 103217),	// start: *
			new CharDef((char)0, 0),
			new CharDef((char)9, 103217),	// stop: *
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef('0', 72497),	// nnnwwnwnn
			new CharDef('1', 203027),	// wnnwnnnnw
			new CharDef('2', 80147),	// nnwwnnnnw
			new CharDef('3', 211217),	// wnwwnnnnn
			new CharDef('4', 72467),	// nnnwwnnnw
			new CharDef('5', 203537),	// wnnwwnnnn
			new CharDef('6', 80657),	// nnwwwnnnn
			new CharDef('7', 71987),	// nnnwnnwnw
			new CharDef('8', 203057),	// wnnwnnwnn
			new CharDef('9', 80177),	// nnwwnnwnn
			new CharDef('A', 201107),	// wnnnnwnnw
			new CharDef('B', 78227),	// nnwnnwnnw
			new CharDef('C', 209297),	// wnwnnwnnn
			new CharDef('D', 70547),	// nnnnwwnnw
			new CharDef('E', 201617),	// wnnnwwnnn
			new CharDef('F', 78737),	// nnwnwwnnn
			new CharDef('G', 70067),	// nnnnnwwnw
			new CharDef('H', 201137),	// wnnnnwwnn
			new CharDef('I', 78257),	// nnwnnwwnn
			new CharDef('J', 70577),	// nnnnwwwnn
			new CharDef('K', 200987),	// wnnnnnnww
			new CharDef('L', 78107),	// nnwnnnnww
			new CharDef('M', 209177),	// wnwnnnnwn
			new CharDef('N', 70427),	// nnnnwnnww
			new CharDef('O', 201497),	// wnnnwnnwn
			new CharDef('P', 78617),	// nnwnwnnwn
			new CharDef('Q', 69947),	// nnnnnnwww
			new CharDef('R', 201017),	// wnnnnnwwn
			new CharDef('S', 78137),	// nnwnnnwwn
			new CharDef('T', 70457),	// nnnnwnwwn
			new CharDef('U', 233747),	// wwnnnnnnw
			new CharDef('V', 110867),	// nwwnnnnnw
			new CharDef('W', 241937),	// wwwnnnnnn
			new CharDef('X', 103187),	// nwnnwnnnw
			new CharDef('Y', 234257),	// wwnnwnnnn
			new CharDef('Z', 111377),	// nwwnwnnnn
			new CharDef('-', 102707),	// nwnnnnwnw
			new CharDef('.', 233777),	// wwnnnnwnn
			new CharDef(' ', 110897),	// nwwnnnwnn
			new CharDef('$', 104849),	// nwnwnwnnn
			new CharDef('/', 104729),	// nwnwnnnwn
			new CharDef('+', 102809),	// nwnnnwnwn
			new CharDef('%', 72089),	// nnnwnwnwn
		};

		public Code39()
		{
			bdType			 = BarcodeType.CODE39;	// type of barcode
			bdTypeName		 = "Code 39";	// type name of barcode
			bdStyle			 = BCS_STARTCHAR | BCS_STOPCHAR;	// Flags
			bdLongBars		 = 0;		// number of long bars(without start and stop)
			// Five bars and four spaces a character, each narrow or wide.
			bdCharBitNum	 = 9;		// number of bits of each character
			bdCharNum		 = 43;		// number of charaters in the barcode character set
			bdTextLen		 = 0;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 2;			// number of bar extension types 
			bdBarExt	= new byte[]{1, 3, 0, 0};// bar extension types
			bdSpaceExtNum = 2;			// number of space extension types
			bdSpaceExt	= new byte[]{1, 3, 0, 0};// space extension types
			bdInterCharExt = 1;			// initial overall extension of bars and spaces
			
			// margins
			bdLeftMargin	= 10;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 10;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 0;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{_chardef_code39, null, null};
			bdCharsetSel	= null;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}

		// start and stop are '*', data characters are looked up without regard to case
		public static CharDef s_CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// -1 is the start and -3 the stop, slots 0 and 2; -2 falls through to null, as Code 39
			// has no central character.
			if (ind == -1 || ind == -3)
				return aaABC[0][-ind-1];

			if (ind < 0 || ind >= text.Length)
				return null;

			int v = s_CharValue(aaABC[0], 43, text[ind]);
			if (v < 0)
				return null;

			// Skip the five reserved slots: value 0 ('0') is slot 5 and value 42 ('%') is slot 47.
			return aaABC[0][v+5];
		}

		// value of a character in a table of data characters starting at index 5, or -1
		public static int s_CharValue(CharDef[] aChardef, int charNum, char c)
		{
			// A character with bit 0x80 set carries its value in the low seven bits and skips the
			// lookup; Code93 passes its shift check characters this way, e.g. (char)0xAC for value
			// 44.
			if (0 != (c & 0x80))
				return c & 0x7F;

			// Lower-case letters match their upper-case entries, so "abc" encodes as "ABC".
			c = char.ToUpperInvariant(c);
			// The first match wins; a character not in the first charNum entries gives -1.
			for (int i=0; i<charNum; i++)
				if (aChardef[i+5]._BCGETCHARCODE() == c)
					return i;

			return -1;
		}

		// modulo 43 check character
		public static char s_CalcCheckChar(char[] acText, int cc)
		{
			int sum = 0;
			// Every character must be in the set; one that is not adds -1 to the sum.
			for (int i=0; i<cc; i++)
				sum += s_CharValue(_chardef_code39, 43, acText[i]);

			// Example "AB": 10 + 11 = 21, and 21 % 43 = 21, which is slot 26, so the check
			// character is 'L'.
			return _chardef_code39[sum%43+5]._BCGETCHARCODE();
		}
	}

	/// <summary>
	/// Code 39 barcode symbology with a modulo 43 check character
	/// </summary>
	internal class Code39Check : Code39
	{
		public Code39Check()
		{
			bdType			 = BarcodeType.CODE39CHECK;	// type of barcode
			bdTypeName		 = "Code 39 Check";	// type name of barcode
			// The base constructor has already run, so |= keeps its start and stop flags.
			bdStyle			|= BCS_CHECKCHAR;	// Flags
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{
			return Code39.s_CalcCheckChar(acText, cc);
		}
	}
}
