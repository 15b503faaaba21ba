using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Code 2 of 5 (industrial) barcode symbology: the bars carry the digits, the spaces are narrow
	/// </summary>
	internal class C2of5 : BarcodeSpec
	{
		// Barcode definitions: 5 bars, 2 of them wide, with narrow spaces between
		public static readonly CharDef[] _chardef_c2of5 = {
			new CharDef((char)5, 817),	// start: wnwnn
			new CharDef((char)0, 0),
			new CharDef((char)5, 787),	// stop: wnnnw
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef('0', 70449),	// nnnnwnwnn
			new CharDef('1', 200979),	// wnnnnnnnw
			new CharDef('2', 78099),	// nnwnnnnnw
			new CharDef('3', 209169),	// wnwnnnnnn
			new CharDef('4', 70419),	// nnnnwnnnw
			new CharDef('5', 201489),	// wnnnwnnnn
			new CharDef('6', 78609),	// nnwnwnnnn
			new CharDef('7', 69939),	// nnnnnnwnw
			new CharDef('8', 201009),	// wnnnnnwnn
			new CharDef('9', 78129),	// nnwnnnwnn
		};

		public C2of5()
		{
			bdType			 = BarcodeType.C2OF5;	// type of barcode
			bdTypeName		 = "Code 2 of 5";	// type name of barcode
			bdStyle			 = BCS_STARTCHAR | BCS_STOPCHAR;	// Flags
			bdLongBars		 = 0;		// number of long bars(without start and stop)
			// Nine stripes, because the 5 bars have 4 narrow spaces between them.
			bdCharBitNum	 = 9;		// number of bits of each character
			bdCharNum		 = 10;		// number of charaters in the barcode character set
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
			bdCharset		= new CharDef[][]{_chardef_c2of5, null, null};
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

		// start and stop characters, then the digits
		public static CharDef s_CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// Index -1 returns start entry 0 and -3 returns stop entry 2. Any other negative index
			// falls through to null below.
			if (ind == -1 || ind == -3)
				return aaABC[0][-ind-1];

			// An index past the text returns null, which ends the data.
			if (ind < 0 || ind >= text.Length)
				return null;

			char c = text[ind];
			// A value with bit 0x80 uses the entry at value+5. For 0x8A that is entry 15, so the
			// table used must have that row, as _chardef_msi does.
			if (0 != (c & 0x80))
				return aaABC[0][(c & 0x7F)+5];

			// An ASCII digit maps to entry digit+5, so '0' selects entry 5.
			return aaABC[0][c-'0'+5];
		}
	}

	/// <summary>
	/// Interleaved 2 of 5 barcode symbology: digits in pairs, the bars of one and the spaces of the next
	/// </summary>
	internal class ITF : BarcodeSpec
	{
		// Barcode definitions: 5 stripes, 2 of them wide; drawn as the bars of a digit or the spaces of the next
		public static readonly CharDef[] _chardef_itf = {
			new CharDef((char)4, 68),	// start: nnnn
			new CharDef((char)0, 0),
			new CharDef((char)3, 49),	// stop: wnn
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef('0', 381),	// 00110
			new CharDef('1', 855),	// 10001
			new CharDef('2', 471),	// 01001
			new CharDef('3', 981),	// 11000
			new CharDef('4', 375),	// 00101
			new CharDef('5', 885),	// 10100
			new CharDef('6', 501),	// 01100
			new CharDef('7', 351),	// 00011
			new CharDef('8', 861),	// 10010
			new CharDef('9', 477),	// 01010
		};

		public ITF()
		{
			bdType			 = BarcodeType.INTERLEAVED2OF5;	// type of barcode
			bdTypeName		 = "Interleaved 2 of 5";	// type name of barcode
			bdStyle			 = BCS_INTERLEAVED | BCS_CONTINUOUS | BCS_STARTCHAR | BCS_STOPCHAR | BCS_CHECKCHAR;	// Flags
			bdLongBars		 = 0;		// number of long bars(without start and stop)
			// Five stripes, because one digit supplies either the 5 bars or the 5 spaces of a
			// pair.
			bdCharBitNum	 = 5;		// number of bits of each character
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 0;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 2;			// number of bar extension types 
			bdBarExt	= new byte[]{1, 3, 0, 0};// bar extension types
			bdSpaceExtNum = 2;			// number of space extension types
			bdSpaceExt	= new byte[]{1, 3, 0, 0};// space extension types
			bdInterCharExt = 0;			// initial overall extension of bars and spaces
			
			// margins
			bdLeftMargin	= 10;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 10;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 0;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{_chardef_itf, null, null};
			bdCharsetSel	= null;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		// the pairing path reads a digit's stripes directly: a digit is handed out knowing its number of stripes
		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// Start and stop entries are returned as the shared table rows.
			CharDef charDef = C2of5.s_CalcCharDef(aaABC, aCharsetSel, text, ind);
			if (ind < 0 || charDef == null)
				return charDef;

			// The stripe count is set on a new CharDef, not on the shared static table row that
			// s_CalcCharDef returned.
			CharDef digit = new CharDef();
			digit.CopyFrom(charDef);
			digit._BCSETNUMSTRIPE(bdCharBitNum);
			return digit;
		}

		// modulo 10 check digit, weight 3 on the digit next to the check digit
		public override char CalcCheckChar(char[] acText, int cc)
		{
			return EANUPC.s_CalcCheckChar(acText, cc);
		}
	}
}
