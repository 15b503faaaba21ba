using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Character sets and rules shared by the EAN and UPC symbologies and their add-ons
	/// </summary>
	internal class EANUPC
	{
		// left-hand characters, odd parity (set A)
		public static readonly CharDef[] _chardef_eana = {
			new CharDef((char)3, 17),		// start: 101
			new CharDef((char)5, 68),		// central: 01010
			new CharDef((char)3, 17),		// stop: 101
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef('0',  81),	// 0001101
			new CharDef('1',  321),	// 0011001
			new CharDef('2',  261),	// 0010011
			new CharDef('3',  1361),	// 0111101
			new CharDef('4',  1029),	// 0100011
			new CharDef('5',  1281),	// 0110001
			new CharDef('6',  1109),	// 0101111
			new CharDef('7',  1349),	// 0111011
			new CharDef('8',  1301),	// 0110111
			new CharDef('9',  69),	// 0001011
		};

		// left-hand characters, even parity (set B)
		public static readonly CharDef[] _chardef_eanb = {
			new CharDef((char)3, 17),		// start: 101
			new CharDef((char)5, 68),		// central: 01010
			new CharDef((char)3, 17),		// stop: 101
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef('0',  1045),	// 0100111
			new CharDef('1',  1285),	// 0110011
			new CharDef('2',  325),	// 0011011
			new CharDef('3',  1025),	// 0100001
			new CharDef('4',  337),	// 0011101
			new CharDef('5',  1345),	// 0111001
			new CharDef('6',  17),	// 0000101
			new CharDef('7',  257),	// 0010001
			new CharDef('8',  65),	// 0001001
			new CharDef('9',  277),	// 0010111
		};

		// right-hand characters (set C)
		public static readonly CharDef[] _chardef_eanc = {
			new CharDef((char)3, 17),		// start: 101
			new CharDef((char)5, 68),		// central: 01010
			new CharDef((char)3, 17),		// stop: 101
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef('0',  5380),	// 1110010
			new CharDef('1',  5140),	// 1100110
			new CharDef('2',  5200),	// 1101100
			new CharDef('3',  4100),	// 1000010
			new CharDef('4',  4432),	// 1011100
			new CharDef('5',  4180),	// 1001110
			new CharDef('6',  4352),	// 1010000
			new CharDef('7',  4112),	// 1000100
			new CharDef('8',  4160),	// 1001000
			new CharDef('9',  5392),	// 1110100
		};

		// add-on characters, odd parity
		public static readonly CharDef[] _chardef_add2a = {
			new CharDef((char)4, 69),		// add-on start: 1011
			new CharDef((char)0, 0),
			new CharDef((char)0, 0),
			new CharDef((char)2, 1),		// add-on separator: 01
			new CharDef((char)0, 0),

			new CharDef('0',  81),	// 0001101
			new CharDef('1',  321),	// 0011001
			new CharDef('2',  261),	// 0010011
			new CharDef('3',  1361),	// 0111101
			new CharDef('4',  1029),	// 0100011
			new CharDef('5',  1281),	// 0110001
			new CharDef('6',  1109),	// 0101111
			new CharDef('7',  1349),	// 0111011
			new CharDef('8',  1301),	// 0110111
			new CharDef('9',  69),	// 0001011
		};

		// add-on characters, even parity
		public static readonly CharDef[] _chardef_add2b = {
			new CharDef((char)4, 69),		// add-on start: 1011
			new CharDef((char)0, 0),
			new CharDef((char)0, 0),
			new CharDef((char)2, 1),		// add-on separator: 01
			new CharDef((char)0, 0),

			new CharDef('0',  1045),	// 0100111
			new CharDef('1',  1285),	// 0110011
			new CharDef('2',  325),	// 0011011
			new CharDef('3',  1025),	// 0100001
			new CharDef('4',  337),	// 0011101
			new CharDef('5',  1345),	// 0111001
			new CharDef('6',  17),	// 0000101
			new CharDef('7',  257),	// 0010001
			new CharDef('8',  65),	// 0001001
			new CharDef('9',  277),	// 0010111
		};

		// EAN-13 parity of the 2nd to 7th digits by the first digit; a set bit selects set B
		public static readonly byte[] _ean_sel = {
										 0,		// AAAAAA
										 11,	// AABABB
										 13,	// AABBAB
										 14,	// AABBBA
										 19,	// ABAABB
										 25,	// ABBAAB
										 28,	// ABBBAA
										 21,	// ABABAB
										 22,	// ABABBA
										 26,	// ABBABA
									 };

		// 2-digit add-on parity by the add-on value modulo 4
		public static readonly byte[] _add2_sel = {
										 0,		// AA
										 1,		// AB
										 2,		// BA
										 3,		// BB
									 };

		// 5-digit add-on parity by the add-on check digit
		public static readonly byte[] _add5_sel = {
										 24,	// BBAAA
										 20,	// BABAA
										 18,	// BAABA
										 17,	// BAAAB
										 12,	// ABBAA
										 6,		// AABBA
										 3,		// AAABB
										 10,	// ABABA
										 9,		// ABAAB
										 5,		// AABAB
									 };

		// EAN-13 character at ind of a 13-digit text; the first digit only selects the parities
		public static CharDef s_CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// start, central and stop characters
			if (ind < 0)
			{
				// -1, -2 and -3 give start, central and stop from slots 0, 1 and 2; all three sets
				// hold the same guards, so set A serves.
				ind = -ind-1;
				return aaABC[0][ind];
			}

			// Digit 0 draws no character of its own; it is encoded only through the parities of
			// digits 1 to 6. Indexes 13 and above give null.
			if (ind == 0 || ind >= 13)
				return null;

			// Digits 7 to 12, after the central pattern, always use set C. Text must hold digits:
			// '0' to '9' reach slots 5 to 14 of each set.
			if (ind >= 7)	// right half
				return aaABC[2][text[ind]-'0'+5];

			// aCharsetSel is _ean_sel and needs an entry for each first digit 0 to 9.
			byte charsetSel = aCharsetSel[text[0]-'0'];

			// Bit 5 stands for digit 1 and bit 0 for digit 6. Example first digit 1: 11 is 001011,
			// so digits 1 to 6 take A A B A B B.
			if ((charsetSel & (1 << (6-ind))) == 0)	// bit not set, choose charset A
				return aaABC[0][text[ind]-'0'+5];
			else	// choose charset B
				return aaABC[1][text[ind]-'0'+5];
		}

		// EAN-8 character at ind: four of set A, then four of set C
		public static CharDef s_CalcEan8CharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// start, central and stop characters
			if (ind < 0)
			{
				ind = -ind-1;
				return aaABC[0][ind];
			}

			// All eight digits are drawn as characters; indexes 8 and above give null.
			if (ind >= 8)
				return null;

			// Parity never varies in EAN-8: indexes 0 to 3 come from set A and 4 to 7 from set C,
			// so aCharsetSel is not read.
			return aaABC[(ind < 4) ? 0 : 2][text[ind]-'0'+5];
		}

		// modulo 10 check digit, weight 3 on the digit next to the check digit, then 1 and 3 in turn
		public static char s_CalcCheckChar(char[] acText, int cc)
		{
			int sum = 0;
			// The digit next to the check digit gets weight 3 whatever cc is, so the same code
			// serves EAN-13 with 12 data digits and EAN-8 with 7.
			for (int i=0; i<cc; i++)
				sum += (acText[i]-'0') * (((cc-1-i)%2 == 0) ? 3 : 1);

			// The outer % 10 turns 10 into 0. Example "1234567": 7*3 + 6 + 5*3 + 4 + 3*3 + 2 + 1*3
			// = 60, so the check digit is '0'.
			return (char)('0' + (10 - sum%10)%10);
		}

		// 2-digit add-on character at ind, parity by the value modulo 4
		public static CharDef s_CalcAdd2CharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// start and separator characters
			if (ind < 0)
			{
				// -1 gives the add-on start from slot 0 and -4 the separator from slot 3; -2, -3
				// and -5 give empty definitions.
				ind = -ind-1;
				return aaABC[0][ind];
			}

			if (ind >= 2)
				return null;

			// The value runs from 0 to 99. Example "34": 34 % 4 = 2, giving entry 2 = 10, so B
			// then A.
			int value = (text[0]-'0')*10 + (text[1]-'0');

			return s_CalcAddOnCharDef(aaABC, aCharsetSel[value%4], text, ind, 2);
		}

		// 5-digit add-on character at ind, parity by the add-on check digit
		public static CharDef s_CalcAdd5CharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// start and separator characters
			if (ind < 0)
			{
				ind = -ind-1;
				return aaABC[0][ind];
			}

			if (ind >= 5)
				return null;

			int sum = 0;
			// The weights 3 and 9 alternate from the leftmost digit, and all five digits are
			// summed whatever ind is, so the text needs five digits even for ind 0.
			for (int i=0; i<5; i++)
				sum += (text[i]-'0') * ((i%2 == 0) ? 3 : 9);

			// Example "52495": 3*(5+4+5) + 9*(2+9) = 141, and 141 % 10 = 1, giving entry 20 =
			// 10100, so the parities are B A B A A.
			return s_CalcAddOnCharDef(aaABC, aCharsetSel[sum%10], text, ind, 5);
		}

		// add-on character at ind of cc, set A or B by the bit of charsetSel
		private static CharDef s_CalcAddOnCharDef(CharDef[][] aaABC, byte charsetSel, char[] text, int ind, int cc)
		{
			// The first character's bit is the highest: bit cc-1 for ind 0, down to bit 0 for the
			// last.
			if ((charsetSel & (1 << (cc-1-ind))) == 0)	// bit not set, choose charset A
				return aaABC[0][text[ind]-'0'+5];
			else	// choose charset B
				return aaABC[1][text[ind]-'0'+5];
		}
	}

	/// <summary>
	/// EAN-13 barcode symbology
	/// </summary>
	internal class EAN13 : BarcodeSpec
	{
		// constructor
		public EAN13()
		{
			bdType			 = BarcodeType.EAN13;	// type of barcode
			bdTypeName		 = "EAN-13";	// type name of barcode
			bdStyle			 = 2878;		// style
			bdLongBars		 = 7;		// long bars: start, stop and central characters
			bdCharBitNum	 = 7;		// bit number of each char
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 13;		// number of data characters pre-defined by Barcode Formula
			
			// The central pattern comes before digit 7, where s_CalcCharDef switches to set C.
			bdCentralCharInd = 7;		// index of central character

			bdBarExtNum		 = 1;			// number of bar extension types 
			bdBarExt		 = new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum	 = 1;			// number of space extension types
			bdSpaceExt		 = new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt	 = 0;			// initial overall extension of bars and spaces

			bdLeftMargin	= 11;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 7;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 0;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{EANUPC._chardef_eana,
												EANUPC._chardef_eanb,
												EANUPC._chardef_eanc};
			bdCharsetSel	= EANUPC._ean_sel;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return EANUPC.s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{	
			return EANUPC.s_CalcCheckChar(acText, cc);
		}
	}

	/// <summary>
	/// EAN-13 + 2 barcode symbology
	/// </summary>
	internal class EAN13_2 : EAN13
	{
		// constructor
		public EAN13_2()
		{
			bdType			 = BarcodeType.EAN13_2;	// type of barcode
			bdTypeName		 = "EAN-13 + 2";	// type name of barcode
			// The EAN13 constructor has already run, so |= keeps its style bits.
			bdStyle			|= BCS_PATCHED;	// style: with an add-on

			bdRightMargin	= 5;	// number of modules of the right margin
			bdCentralMargin	= 9;	// number of modules of the gap between main segment and add-on segment

			bdStyle2		= 206;		// Flags	
			bdTextLen2		= 2;		// number of data characters in the second part pre-defined by Barcode Formula

			// Add-on digits come from sets A and B only; there is no third set.
			bdCharset2		= new CharDef[][]{EANUPC._chardef_add2a,
												EANUPC._chardef_add2b, null};
			// Four entries, picked by the add-on value modulo 4 in s_CalcAdd2CharDef.
			bdCharsetSel2	= EANUPC._add2_sel;
		}

		public override CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return EANUPC.s_CalcAdd2CharDef(aaABC, aCharsetSel, text, ind);
		}
	}

	/// <summary>
	/// EAN-13 + 5 barcode symbology
	/// </summary>
	internal class EAN13_5 : EAN13
	{
		// constructor
		public EAN13_5()
		{
			bdType			 = BarcodeType.EAN13_5;	// type of barcode
			bdTypeName		 = "EAN-13 + 5";	// type name of barcode
			bdStyle			|= BCS_PATCHED;	// style: with an add-on

			bdRightMargin	= 5;	// number of modules of the right margin
			bdCentralMargin	= 9;	// number of modules of the gap between main segment and add-on segment

			bdStyle2		= 206;		// Flags	
			bdTextLen2		= 5;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= new CharDef[][]{EANUPC._chardef_add2a,
												EANUPC._chardef_add2b, null};
			// Ten entries, picked by the add-on check digit in s_CalcAdd5CharDef.
			bdCharsetSel2	= EANUPC._add5_sel;
		}

		public override CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return EANUPC.s_CalcAdd5CharDef(aaABC, aCharsetSel, text, ind);
		}
	}

	/// <summary>
	/// EAN-8 barcode symbology
	/// </summary>
	internal class EAN8 : BarcodeSpec
	{
		// constructor
		public EAN8()
		{
			bdType			 = BarcodeType.EAN8;	// type of barcode
			bdTypeName		 = "EAN-8";	// type name of barcode
			bdStyle			 = 2878;		// style
			bdLongBars		 = 7;		// long bars: start, stop and central characters
			bdCharBitNum	 = 7;		// bit number of each char
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 8;		// number of data characters pre-defined by Barcode Formula
			
			// The central pattern comes before digit 4, where s_CalcEan8CharDef switches to set C.
			bdCentralCharInd = 4;		// index of central character

			bdBarExtNum		 = 1;			// number of bar extension types 
			bdBarExt		 = new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum	 = 1;			// number of space extension types
			bdSpaceExt		 = new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt	 = 0;			// initial overall extension of bars and spaces

			bdLeftMargin	= 7;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 7;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 0;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{EANUPC._chardef_eana,
												EANUPC._chardef_eanb,
												EANUPC._chardef_eanc};
			// EAN-8 needs no parity table, and s_CalcEan8CharDef never reads it.
			bdCharsetSel	= null;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return EANUPC.s_CalcEan8CharDef(aaABC, aCharsetSel, text, ind);
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{	
			return EANUPC.s_CalcCheckChar(acText, cc);
		}
	}

	/// <summary>
	/// EAN-8 + 2 barcode symbology
	/// </summary>
	internal class EAN8_2 : EAN8
	{
		// constructor
		public EAN8_2()
		{
			bdType			 = BarcodeType.EAN8_2;	// type of barcode
			bdTypeName		 = "EAN-8 + 2";	// type name of barcode
			// The EAN8 constructor has already run, so |= keeps its style bits.
			bdStyle			|= BCS_PATCHED;	// style: with an add-on

			bdRightMargin	= 5;	// number of modules of the right margin
			bdCentralMargin	= 9;	// number of modules of the gap between main segment and add-on segment

			bdStyle2		= 206;		// Flags	
			bdTextLen2		= 2;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= new CharDef[][]{EANUPC._chardef_add2a,
												EANUPC._chardef_add2b, null};
			bdCharsetSel2	= EANUPC._add2_sel;
		}

		public override CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return EANUPC.s_CalcAdd2CharDef(aaABC, aCharsetSel, text, ind);
		}
	}

	/// <summary>
	/// EAN-8 + 5 barcode symbology
	/// </summary>
	internal class EAN8_5 : EAN8
	{
		// constructor
		public EAN8_5()
		{
			bdType			 = BarcodeType.EAN8_5;	// type of barcode
			bdTypeName		 = "EAN-8 + 5";	// type name of barcode
			bdStyle			|= BCS_PATCHED;	// style: with an add-on

			bdRightMargin	= 5;	// number of modules of the right margin
			bdCentralMargin	= 9;	// number of modules of the gap between main segment and add-on segment

			bdStyle2		= 206;		// Flags	
			bdTextLen2		= 5;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= new CharDef[][]{EANUPC._chardef_add2a,
												EANUPC._chardef_add2b, null};
			bdCharsetSel2	= EANUPC._add5_sel;
		}

		public override CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return EANUPC.s_CalcAdd5CharDef(aaABC, aCharsetSel, text, ind);
		}
	}
}
