using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Code 128 character set A barcode symbology: control characters and upper case
	/// </summary>
	internal class Code128A : BarcodeSpec
	{
		// Patterns of the values 0 to 105, 11 modules each
		private static readonly uint[] s_patterns = {
			1331280,	//   0 11011001100
			1315920,	//   1 11001101100
			1315860,	//   2 11001100110
			1065280,	//   3 10010011000
			1065040,	//   4 10010001100
			1052752,	//   5 10001001100
			1069120,	//   6 10011001000
			1069072,	//   7 10011000100
			1053712,	//   8 10001100100
			1314880,	//   9 11001001000
			1314832,	//  10 11001000100
			1311760,	//  11 11000100100
			1130832,	//  12 10110011100
			1069392,	//  13 10011011100
			1069140,	//  14 10011001110
			1134672,	//  15 10111001100
			1070160,	//  16 10011101100
			1070100,	//  17 10011100110
			1316100,	//  18 11001110010
			1315152,	//  19 11001011100
			1314900,	//  20 11001001110
			1332240,	//  21 11011100100
			1316112,	//  22 11001110100
			1381460,	//  23 11101101110
			1380432,	//  24 11101001100
			1377360,	//  25 11100101100
			1377300,	//  26 11100100110
			1381392,	//  27 11101100100
			1377552,	//  28 11100110100
			1377540,	//  29 11100110010
			1331520,	//  30 11011011000
			1331220,	//  31 11011000110
			1312020,	//  32 11000110110
			1114432,	//  33 10100011000
			1052992,	//  34 10001011000
			1052692,	//  35 10001000110
			1130560,	//  36 10110001000
			1053760,	//  37 10001101000
			1053700,	//  38 10001100010
			1327168,	//  39 11010001000
			1311808,	//  40 11000101000
			1311748,	//  41 11000100010
			1131840,	//  42 10110111000
			1130580,	//  43 10110001110
			1053780,	//  44 10001101110
			1134912,	//  45 10111011000
			1134612,	//  46 10111000110
			1053972,	//  47 10001110110
			1381652,	//  48 11101110110
			1327188,	//  49 11010001110
			1311828,	//  50 11000101110
			1332288,	//  51 11011101000
			1332228,	//  52 11011100010
			1332308,	//  53 11011101110
			1380672,	//  54 11101011000
			1380372,	//  55 11101000110
			1376532,	//  56 11100010110
			1381440,	//  57 11101101000
			1381380,	//  58 11101100010
			1376580,	//  59 11100011010
			1381700,	//  60 11101111010
			1314820,	//  61 11001000010
			1392708,	//  62 11110001010
			1115392,	//  63 10100110000
			1114192,	//  64 10100001100
			1066240,	//  65 10010110000
			1064980,	//  66 10010000110
			1049680,	//  67 10000101100
			1049620,	//  68 10000100110
			1130752,	//  69 10110010000
			1130512,	//  70 10110000100
			1069312,	//  71 10011010000
			1069060,	//  72 10011000010
			1049872,	//  73 10000110100
			1049860,	//  74 10000110010
			1310980,	//  75 11000010010
			1315072,	//  76 11001010000
			1393988,	//  77 11110111010
			1310992,	//  78 11000010100
			1054020,	//  79 10001111010
			1115472,	//  80 10100111100
			1066320,	//  81 10010111100
			1065300,	//  82 10010011110
			1135632,	//  83 10111100100
			1070352,	//  84 10011110100
			1070340,	//  85 10011110010
			1393680,	//  86 11110100100
			1392912,	//  87 11110010100
			1392900,	//  88 11110010010
			1331540,	//  89 11011011110
			1332500,	//  90 11011110110
			1393940,	//  91 11110110110
			1119552,	//  92 10101111000
			1114452,	//  93 10100011110
			1053012,	//  94 10001011110
			1135680,	//  95 10111101000
			1135620,	//  96 10111100010
			1393728,	//  97 11110101000
			1393668,	//  98 11110100010
			1134932,	//  99 10111011110
			1135700,	// 100 10111101110
			1380692,	// 101 11101011110
			1393748,	// 102 11110101110
			1327120,	// 103 11010000100
			1327360,	// 104 11010010000
			1327440,	// 105 11010011100
		};

		// Barcode definitions, data characters in the order of their values
		public static readonly CharDef[] _chardef_code128a = s_MakeCharset(103, 'A');
		/// <summary>
		/// These and _chardef_code128a call s_MakeCharset, which reads s_patterns, so they must
		/// stay declared after it: static fields initialise in textual order.
		/// </summary>
		public static readonly CharDef[] _chardef_code128b = s_MakeCharset(104, 'B');
		public static readonly CharDef[] _chardef_code128c = s_MakeCharset(105, 'C');

		public Code128A()
		{
			bdType			 = BarcodeType.CODE128A;	// type of barcode
			bdTypeName		 = "Code-128 A";	// type name of barcode
			// Code128B and Code128C inherit these values because this constructor runs before
			// theirs; their &= and |= act on them.
			bdStyle			 = BCS_CONTINUOUS | BCS_STARTCHAR | BCS_STOPCHAR | BCS_CHECKCHAR | BCS_CASESENSITIVE;	// Flags
			bdLongBars		 = 0;		// number of long bars(without start and stop)
			bdCharBitNum	 = 11;		// number of bits of each character
			bdCharNum		 = 96;		// number of charaters in the barcode character set
			bdTextLen		 = 0;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 1;			// number of bar extension types 
			// One width only: every stripe is one module, wider bars and spaces being runs of
			// stripes.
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
			bdCharset		= new CharDef[][]{_chardef_code128a, null, null};
			bdCharsetSel	= null;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// The start value 103 must match the start pattern s_MakeCharset used for set A;
			// likewise 104 for B and 105 for C.
			return s_CalcCharDef(aaABC, text, ind, 'A');
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{
			return s_CalcCheckChar(acText, cc, 103, 'A', 0 != (bdStyle & BCS_2STARTCHARS));
		}

		// character set with the start character of startValue, the stop character, FNC1 as second start character,
		// and the values 0 to 102 coded as the set's characters
		private static CharDef[] s_MakeCharset(int startValue, char set)
		{
			// Slots: 0 start, 2 stop, 4 FNC1 (value 102), 1 and 3 empty; value v sits at v+5.
			CharDef[] aChardef = new CharDef[5+103];
			// Each module is one 2-bit stripe, 01 bar and 00 space, so 11011001100 is stored as
			// 0101000101000001010000 = 1331280; the code 11 is the stripe count.
			aChardef[0] = new CharDef((char)11, s_patterns[startValue]);	// start
			aChardef[1] = new CharDef((char)0, 0);
			// 13 modules, hence the count 13.
			aChardef[2] = new CharDef((char)13, 20993093);		// stop: 1100011101011
			aChardef[3] = new CharDef((char)0, 0);
			aChardef[4] = new CharDef((char)11, s_patterns[102]);	// FNC1

			for (int v=0; v<103; v++)
			{
				// The code labels the entry: set A gives values 0-63 as ASCII 32-95 and 64-95 as
				// control codes 0-31, set B gives 32-127, set C the digits for 0-9; all other
				// values get 0.
				int code = 0;
				if (set == 'A' && v < 96)
					code = (v < 64) ? v+32 : v-64;
				else if (set == 'B' && v < 96)
					code = v+32;
				else if (set == 'C' && v < 10)
					code = '0'+v;

				aChardef[v+5] = new CharDef(code, s_patterns[v]);
			}

			return aChardef;
		}

		// value of the symbol character that starts at ind; a digit pair in set C, where the second digit has none
		private static int s_CharValue(char[] text, int ind, char set)
		{
			// A character with bit 0x80 set, such as the check character, carries its value in the
			// low 7 bits.
			char c = text[ind];
			if (0 != (c & 0x80))
				return c & 0x7F;

			// Pairs start at even indices: "1234" gives 12 at 0 and 34 at 2, and odd indices give
			// -1. An even index needs a following digit, which Code128C.ValidateData requires by
			// rejecting odd counts.
			if (set == 'C')
				return (ind%2 == 0) ? (c-'0')*10 + (text[ind+1]-'0') : -1;

			// Control codes 0-31 take values 64-95; tab (9) is 73.
			if (set == 'A' && c < 32)
				return c+64;

			// 'A' (65) is 33. In set B a character below 32 gives a negative value, which
			// s_CalcCharDef turns into null.
			return c-32;
		}

		/// <summary>
		/// ind -1, -3 and -5 pick the start, stop and FNC1 slots 0, 2 and 4; other negative or
		/// out-of-range indices, and the second digit of a set C pair, give null.
		/// </summary>
		public static CharDef s_CalcCharDef(CharDef[][] aaABC, char[] text, int ind, char set)
		{
			// start, stop and FNC1 characters
			if (ind == -1 || ind == -3 || ind == -5)
				return aaABC[0][-ind-1];

			if (ind < 0 || ind >= text.Length)
				return null;

			int v = s_CharValue(text, ind, set);
			if (v < 0)
				return null;

			return aaABC[0][v+5];
		}

		// modulo 103 check character, kept as a special character (bit 0x80) holding its value
		public static char s_CalcCheckChar(char[] acText, int cc, int startValue, char set, bool fnc1)
		{
			// Weights count symbol characters from 1; FNC1, when present, takes weight 1 and data
			// starts at 2. Set C's odd indices are skipped, so each pair is weighted once.
			int sum = startValue;
			int weight = 1;
			if (fnc1)
			{
				sum += 102;
				weight++;
			}

			for (int i=0; i<cc; i++)
			{
				int v = s_CharValue(acText, i, set);
				if (v < 0)
					continue;

				sum += v * weight;
				weight++;
			}

			// Set B "AB": 104 + 33*1 + 34*2 = 205, and 205 % 103 = 102. Set C "1234": 105 + 12 +
			// 34*2 = 185, giving 82. The value is below 103, so it fits the 7 bits s_CharValue
			// reads back.
			return (char)(0x80 | sum%103);
		}
	}

	/// <summary>
	/// Code 128 character set B barcode symbology: printable ASCII
	/// </summary>
	internal class Code128B : Code128A
	{
		public Code128B()
		{
			bdType			 = BarcodeType.CODE128B;	// type of barcode
			bdTypeName		 = "Code-128 B";	// type name of barcode
			bdCharNum		 = 96;		// number of charaters in the barcode character set
			bdCharset		= new CharDef[][]{_chardef_code128b, null, null};	// character set definitions
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return s_CalcCharDef(aaABC, text, ind, 'B');
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{
			return s_CalcCheckChar(acText, cc, 104, 'B', 0 != (bdStyle & BCS_2STARTCHARS));
		}
	}

	/// <summary>
	/// Code 128 character set C barcode symbology: pairs of digits
	/// </summary>
	internal class Code128C : Code128A
	{
		public Code128C()
		{
			bdType			 = BarcodeType.CODE128C;	// type of barcode
			bdTypeName		 = "Code-128 C";	// type name of barcode
			// Clears the flag set by the Code128A constructor, which has already run.
			bdStyle			&= ~BCS_CASESENSITIVE;	// digits only
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 7;		// default text: an even number of digits and the check character
			bdCharset		= new CharDef[][]{_chardef_code128c, null, null};	// character set definitions
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return s_CalcCharDef(aaABC, text, ind, 'C');
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{
			return s_CalcCheckChar(acText, cc, 105, 'C', 0 != (bdStyle & BCS_2STARTCHARS));
		}

		// digits are taken in pairs: an odd count is invalid
		public override char[] ValidateData(char[] data, int cc)
		{
			// Null rejects the data before the base checks run.
			if (cc%2 != 0)
				return null;

			return base.ValidateData(data, cc);
		}
	}

	/// <summary>
	/// EAN-128 A (GS1-128) barcode symbology: Code128A with FNC1 after the start character
	/// </summary>
	internal class EAN128A : Code128A
	{
		public EAN128A()
		{
			bdType			 = BarcodeType.EAN128A;	// type of barcode
			bdTypeName		 = "EAN-128 A";	// type name of barcode
			// Also makes CalcCheckChar count FNC1 in the sum.
			bdStyle			|= BCS_2STARTCHARS;	// FNC1 as second start character
		}
	}

	/// <summary>
	/// EAN-128 B (GS1-128) barcode symbology: Code128B with FNC1 after the start character
	/// </summary>
	internal class EAN128B : Code128B
	{
		public EAN128B()
		{
			bdType			 = BarcodeType.EAN128B;	// type of barcode
			bdTypeName		 = "EAN-128 B";	// type name of barcode
			bdStyle			|= BCS_2STARTCHARS;	// FNC1 as second start character
		}
	}

	/// <summary>
	/// EAN-128 C (GS1-128) barcode symbology: Code128C with FNC1 after the start character
	/// </summary>
	internal class EAN128C : Code128C
	{
		public EAN128C()
		{
			bdType			 = BarcodeType.EAN128C;	// type of barcode
			bdTypeName		 = "EAN-128 C";	// type name of barcode
			bdStyle			|= BCS_2STARTCHARS;	// FNC1 as second start character
		}
	}
}
