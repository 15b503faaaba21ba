using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Code 93 barcode symbology
	/// </summary>
	internal class Code93 : BarcodeSpec
	{
		// Barcode definitions: 9 modules a character; values 43 to 46 are the shift characters ($) (%) (/) (+)
		public static readonly CharDef[] _chardef_code93 = {
			new CharDef((char)9, 69972),	// start: * 101011110
			new CharDef((char)0, 0),
			new CharDef((char)10, 279889),	// stop: * and termination bar 1010111101
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef('0', 65808),	// 100010100
			new CharDef('1', 69696),	// 101001000
			new CharDef('2', 69648),	// 101000100
			new CharDef('3', 69636),	// 101000010
			new CharDef('4', 66624),	// 100101000
			new CharDef('5', 66576),	// 100100100
			new CharDef('6', 66564),	// 100100010
			new CharDef('7', 69888),	// 101010000
			new CharDef('8', 65796),	// 100010010
			new CharDef('9', 65604),	// 100001010
			new CharDef('A', 83008),	// 110101000
			new CharDef('B', 82960),	// 110100100
			new CharDef('C', 82948),	// 110100010
			new CharDef('D', 82192),	// 110010100
			new CharDef('E', 82180),	// 110010010
			new CharDef('F', 81988),	// 110001010
			new CharDef('G', 70720),	// 101101000
			new CharDef('H', 70672),	// 101100100
			new CharDef('I', 70660),	// 101100010
			new CharDef('J', 66832),	// 100110100
			new CharDef('K', 65860),	// 100011010
			new CharDef('L', 69952),	// 101011000
			new CharDef('M', 69712),	// 101001100
			new CharDef('N', 69652),	// 101000110
			new CharDef('O', 66640),	// 100101100
			new CharDef('P', 65812),	// 100010110
			new CharDef('Q', 83216),	// 110110100
			new CharDef('R', 83204),	// 110110010
			new CharDef('S', 83024),	// 110101100
			new CharDef('T', 82964),	// 110100110
			new CharDef('U', 82196),	// 110010110
			new CharDef('V', 82244),	// 110011010
			new CharDef('W', 70736),	// 101101100
			new CharDef('X', 70676),	// 101100110
			new CharDef('Y', 66836),	// 100110110
			new CharDef('Z', 66884),	// 100111010
			new CharDef('-', 66644),	// 100101110
			new CharDef('.', 86288),	// 111010100
			new CharDef(' ', 86276),	// 111010010
			new CharDef('$', 86084),	// 111001010
			new CharDef('/', 70740),	// 101101110
			new CharDef('+', 70932),	// 101110110
			new CharDef('%', 83028),	// 110101110
			new CharDef((char)0, 66580),	// ($) 100100110
			new CharDef((char)0, 86340),	// (%) 111011010
			new CharDef((char)0, 86292),	// (/) 111010110
			new CharDef((char)0, 66820),	// (+) 100110010
		};

		public Code93()
		{
			bdType			 = BarcodeType.CODE93;	// type of barcode
			bdTypeName		 = "Code 93";	// type name of barcode
			// Every Code 93 symbol carries both check characters, C and then K.
			bdStyle			 = BCS_CONTINUOUS | BCS_STARTCHAR | BCS_STOPCHAR | BCS_CHECKCHAR | BCS_2CHECKCHARS;	// Flags
			bdLongBars		 = 0;		// number of long bars(without start and stop)
			bdCharBitNum	 = 9;		// number of bits of each character
			// Only the 43 characters that can appear in the text; the four shift characters follow
			// them in the table.
			bdCharNum		 = 43;		// number of charaters in the barcode character set
			bdTextLen		 = 0;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 1;			// number of bar extension types 
			bdBarExt	= new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum = 1;			// number of space extension types
			bdSpaceExt	= new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt = 0;			// initial overall extension of bars and spaces
			
			// margins
			bdLeftMargin	= 10;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 10;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 0;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{_chardef_code93, null, null};
			bdCharsetSel	= null;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		// start and stop characters; data characters are looked up without regard to case, check characters by value
		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// -1 is the start and -3 the stop with its termination bar; -2 gets null.
			if (ind == -1 || ind == -3)
				return aaABC[0][-ind-1];

			if (ind < 0 || ind >= text.Length)
				return null;

			// Values 43 to 46 come only as 0x80 | value; v + 5 then reaches the shift slots 48 to
			// 51.
			int v = Code39.s_CharValue(aaABC[0], 47, text[ind]);
			if (v < 0)
				return null;

			return aaABC[0][v+5];
		}

		// check character C: weights 1 to 20 from the right
		public override char CalcCheckChar(char[] acText, int cc)
		{
			return s_CalcCheckChar(acText, cc, 20);
		}

		// check character K: weights 1 to 15 from the right, over the data and C
		public override char Calc2ndCheckChar(char[] acText, int cc)
		{
			char[] text = new char[cc+1];
			Array.Copy(acText, text, cc);
			// K covers the data followed by C, which gets weight 1. Example "AB" + 'V': 10*3 +
			// 11*2 + 31*1 = 83, and 83 % 47 = 36, which is '-'.
			text[cc] = CalcCheckChar(acText, cc);

			return s_CalcCheckChar(text, cc+1, 15);
		}

		// modulo 47 check character; a shift character's value is kept in a special character (bit 0x80)
		private static char s_CalcCheckChar(char[] acText, int cc, int maxWeight)
		{
			int sum = 0;
			// Weights run 1, 2, ... maxWeight from the rightmost character, then start again at 1.
			// Example C of "AB": 10*2 + 11*1 = 31, and 31 % 47 = 31, which is 'V'.
			for (int i=0; i<cc; i++)
				sum += Code39.s_CharValue(_chardef_code93, 47, acText[i]) * ((cc-1-i)%maxWeight + 1);

			int v = sum%47;
			// Values 43 to 46 are shift characters with no text character of their own, so the
			// value comes back as 0x80 | v. For example, 45 gives (char)0xAD, which s_CharValue
			// decodes back to 45.
			if (v >= 43)
				return (char)(0x80 | v);

			return _chardef_code93[v+5]._BCGETCHARCODE();
		}
	}
}
