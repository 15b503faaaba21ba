using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// MSI/Plessey barcode symbology
	/// </summary>
	internal class MSI : BarcodeSpec
	{
		// Barcode definitions: 4 bits a digit, most significant first; 0 is a narrow bar and a wide space, 1 a wide bar
		// and a narrow space. Value 10 only stands for a modulo 11 check digit of 10.
		public static readonly CharDef[] _chardef_msi = {
			new CharDef((char)2, 12),	// start: wn
			new CharDef((char)0, 0),
			new CharDef((char)3, 25),	// stop: nwn
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef('0', 26214),	// 0000 nwnwnwnw
			new CharDef('1', 26220),	// 0001 nwnwnwwn
			new CharDef('2', 26310),	// 0010 nwnwwnnw
			new CharDef('3', 26316),	// 0011 nwnwwnwn
			new CharDef('4', 27750),	// 0100 nwwnnwnw
			new CharDef('5', 27756),	// 0101 nwwnnwwn
			new CharDef('6', 27846),	// 0110 nwwnwnnw
			new CharDef('7', 27852),	// 0111 nwwnwnwn
			new CharDef('8', 50790),	// 1000 wnnwnwnw
			new CharDef('9', 50796),	// 1001 wnnwnwwn
			new CharDef((char)0, 50886),	// 1010 wnnwwnnw
		};

		public const string name = "MSI/Plessey";	// type name of barcode

		public MSI()
		{
			bdType			 = BarcodeType.MSIPLESSEY;	// type of barcode
			bdTypeName		 = name;	// type name of barcode
			bdStyle			 = BCS_CONTINUOUS | BCS_STARTCHAR | BCS_STOPCHAR;	// Flags
			bdLongBars		 = 0;		// number of long bars(without start and stop)
			// Eight stripes, because each of the 4 bits is drawn as one bar and one space.
			bdCharBitNum	 = 8;		// number of bits of each character
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 0;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 2;			// number of bar extension types 
			bdBarExt	= new byte[]{1, 2, 0, 0};// bar extension types
			bdSpaceExtNum = 2;			// number of space extension types
			bdSpaceExt	= new byte[]{1, 2, 0, 0};// space extension types
			bdInterCharExt = 0;			// initial overall extension of bars and spaces
			
			// margins
			bdLeftMargin	= 12;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 12;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 0;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{_chardef_msi, null, null};
			bdCharsetSel	= null;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		/// <summary>
		/// Shares the Code 2 of 5 lookup. A check value of 10 is stored as 0x8A, and (0x8A &amp;
		/// 0x7F) + 5 selects entry 15, the last row of _chardef_msi.
		/// </summary>
		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return C2of5.s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}

		// value of a digit, or of a special character (bit 0x80)
		private static int s_Value(char c)
		{
			// A character with bit 0x80 carries its value in the low 7 bits, so 0x8A reads as 10.
			// Every other character is read as an ASCII digit.
			return (0 != (c & 0x80)) ? (c & 0x7F) : (c-'0');
		}

		// modulo 10 (Luhn) check digit: from the right, every other digit doubled, starting with the last
		public static char s_CalcMod10(char[] acText, int cc)
		{
			int sum = 0;
			// i counts from the rightmost digit, so the last digit is always doubled. For "1234":
			// 4*2=8, then 3, then 2*2=4, then 1. The sum is 16, giving a check of (10-6)%10 = 4.
			for (int i=0; i<cc; i++)
			{
				int v = s_Value(acText[cc-1-i]);
				if (i%2 == 0)
					v *= 2;
				// A doubled value adds its own digits, so 7*2=14 counts as 1+4=5, and a special 10
				// doubled to 20 counts as 2.
				sum += v/10 + v%10;
			}

			// The outer %10 turns a sum that is already a multiple of 10 into '0' instead of 10.
			return (char)('0' + (10 - sum%10)%10);
		}

		// modulo 10 check digit over the data and the spec's first check digit
		public static char s_Calc2ndCheckChar(BarcodeSpec spec, char[] acText, int cc)
		{
			// The copy lets the first check digit be appended without writing into acText. acText
			// must hold at least cc characters.
			char[] text = new char[cc+1];
			Array.Copy(acText, text, cc);
			// CalcCheckChar is virtual, so the spec decides whether the first check is mod 10 or
			// mod 11. A mod 11 result of 10 arrives here as 0x8A.
			text[cc] = spec.CalcCheckChar(acText, cc);

			return s_CalcMod10(text, cc+1);
		}

		// modulo 11 check digit, weights 2 to 7 from the right; 10 is kept in a special character (bit 0x80)
		public static char s_CalcMod11(char[] acText, int cc)
		{
			int sum = 0;
			// Weights run 2 to 7 from the right and then repeat. For "1234": 4*2+3*3+2*4+1*5 = 30,
			// 30%11 = 8, and 11-8 = 3.
			for (int i=0; i<cc; i++)
				sum += s_Value(acText[cc-1-i]) * (i%6 + 2);

			// The outer %11 gives 0 rather than 11 when the sum divides evenly.
			int v = (11 - sum%11)%11;
			// There is no digit character for 10, so bit 0x80 marks it. s_Value and
			// C2of5.s_CalcCharDef both read the low bits back.
			if (v == 10)
				return (char)(0x80 | v);

			return (char)('0' + v);
		}
	}

	/// <summary>
	/// MSI/Plessey Check 10 barcode symbology
	/// </summary>
	internal class MsiCheck10 : MSI
	{
		public new const string name = "MSI/Plessey Check 10";	// type name of barcode

		public MsiCheck10()
		{
			bdType			 = BarcodeType.MSIPLESSEYCHECK10;	// type of barcode
			bdTypeName		 = name;	// type name of barcode
			// The MSI constructor runs first, so |= keeps its start, stop and continuous flags.
			bdStyle			|= BCS_CHECKCHAR;	// Flags
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{
			return MSI.s_CalcMod10(acText, cc);
		}
	}

	/// <summary>
	/// MSI/Plessey Check 10/10 barcode symbology
	/// </summary>
	internal class MsiCheck1010 : MsiCheck10
	{
		public new const string name = "MSI/Plessey Check 10/10";	// type name of barcode

		public MsiCheck1010()
		{
			bdType			 = BarcodeType.MSIPLESSEYCHECK1010;	// type of barcode
			bdTypeName		 = name;	// type name of barcode
			// This adds the second check on top of the inherited BCS_CHECKCHAR. Here the first
			// check comes from s_CalcMod10, so both checks are mod 10.
			bdStyle			|= BCS_2CHECKCHARS;	// Flags
		}

		// modulo 10 over the data and the first check digit
		public override char Calc2ndCheckChar(char[] acText, int cc)
		{
			return MSI.s_Calc2ndCheckChar(this, acText, cc);
		}
	}

	/// <summary>
	/// MSI/Plessey Check 11 barcode symbology
	/// </summary>
	internal class MsiCheck11 : MSI
	{
		public new const string name = "MSI/Plessey Check 11";	// type name of barcode

		public MsiCheck11()
		{
			bdType			 = BarcodeType.MSIPLESSEYCHECK11;	// type of barcode
			bdTypeName		 = name;	// type name of barcode
			bdStyle			|= BCS_CHECKCHAR;	// Flags
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{
			return MSI.s_CalcMod11(acText, cc);
		}
	}

	/// <summary>
	/// MSI/Plessey Check 11/10 barcode symbology
	/// </summary>
	internal class MsiCheck1110 : MsiCheck11
	{
		public new const string name = "MSI/Plessey Check 11/10";	// type name of barcode

		public MsiCheck1110()
		{
			bdType			 = BarcodeType.MSIPLESSEYCHECK1110;	// type of barcode
			bdTypeName		 = name;	// type name of barcode
			// Here the first check is mod 11 and may be 0x8A, which s_CalcMod10 reads as 10.
			bdStyle			|= BCS_2CHECKCHARS;	// Flags
		}

		// modulo 10 over the data and the first check digit
		public override char Calc2ndCheckChar(char[] acText, int cc)
		{
			return MSI.s_Calc2ndCheckChar(this, acText, cc);
		}
	}
}
