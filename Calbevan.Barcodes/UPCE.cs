using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// UPC-E barcode symbology
	/// </summary>
	internal class UPCE : BarcodeSpec
	{
		// Barcode definitions
		public static readonly CharDef[] _chardef_upcea = {
											new CharDef((char)3, 17),
											new CharDef((char)0, 0),
											new CharDef((char)6, 273),
											
											new CharDef((char)0, 0), new CharDef((char)0, 0),

											new CharDef('0',  81),
											new CharDef('1',  321),
											new CharDef('2',  261),
											new CharDef('3',  1361),
											new CharDef('4',  1029),
											new CharDef('5',  1281),
											new CharDef('6',  1109),
											new CharDef('7',  1349),
											new CharDef('8',  1301),
											new CharDef('9',  69),
										};

		public static readonly CharDef[] _chardef_upceb = {
											new CharDef((char)3, 17),
											new CharDef((char)0, 0),
											new CharDef((char)6, 273),
											new CharDef((char)0, 0), new CharDef((char)0, 0),

											new CharDef('0',  1045),
											new CharDef('1',  1285),
											new CharDef('2',  325),
											new CharDef('3',  1025),
											new CharDef('4',  337),
											new CharDef('5',  1345),
											new CharDef('6',  17),
											new CharDef('7',  257),
											new CharDef('8',  65),
											new CharDef('9',  277),
										};
		/// <summary>
		/// Indexed by the check digit. The 6 bits cover data digits 1 to 6, with the high bit
		/// first. A set bit (E in the comments) selects _chardef_upceb and a clear bit selects
		/// _chardef_upcea.
		/// </summary>
		public static readonly byte[]	_upce_sel	= {
										 56,	// EEEOOO
										 52,	// EEOEOO
										 50,	// EEOOEO
										 49,	// EEOOOE
										 44,	// EOEEOO
										 38,	// EOOEEO
										 35,	// EOOOEE
										 42,	// EOEOEO
										 41,	// EOEOOE
										 37,	// EOOEOE
									 };

		public UPCE()
		{
			bdType			 = BarcodeType.UPCE;	// type of barcode
			bdTypeName		 = "UPC-E";				// type name of barcode
			bdStyle			 = 2718;	// Flags
			bdLongBars		 = 3;		// number of long bars(without start and stop)
			bdCharBitNum	 = 7;		// number of bits of each character
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 8;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 1;			// number of bar extension types 
			bdBarExt	= new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum = 1;			// number of space extension types
			bdSpaceExt	= new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt = 0;			// initial overall extension of bars and spaces
			
			// margins
			bdLeftMargin	= 9;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 7;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 0;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{_chardef_upcea,
												_chardef_upceb, null};
			bdCharsetSel	= _upce_sel;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{	
			return s_CalcCheckChar(acText, cc);
		}

		public static CharDef s_CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{		
			// Only indices 1 to 6 are drawn by this method. Index 0 and index 7 return null.
			if (ind == 0)
				return null;

			if (ind == 7)	// 7 is central ascii code index
				return null;
			
			// start and stop characters
			if (ind < 0 && ind >= -3)
			{
				ind = -ind-1;
				return aaABC[0][ind];
			}

			char c;

			// Text without an eighth character has no check digit, so one is computed.
			// s_CalcCheckChar reads text[0] to text[6], so at least 7 characters are needed.
			if (text.Length < 8)
				c = s_CalcCheckChar(text, text.Length);	// UPC-A with one character '0' shift
			else
				c = text[7];

			// The check digit selects the parity pattern, so aCharsetSel needs 10 entries.
			byte charsetSel = aCharsetSel[c-'0'];
			// XOR 63 flips all 6 bits, so check '0' turns 56 (111000) into 7 (000111).
			if (text[0] == '1')	// number system 1 takes the inverted parity pattern
				charsetSel ^= 63;

			int charsetNum;	// char number of to be used(type A or type B)

			// ind 1 tests bit 5 (32) and ind 6 tests bit 0. With 56, digits 1 to 3 use charset B.
			if ((charsetSel&( 1 << (6-ind)))==0)	// bit not set, choose charset A
				charsetNum=0;	// A
			else	// choose charset B
				charsetNum=1;	// B

			// Digit rows start at entry 5 in both charsets.
			return aaABC[charsetNum][text[ind]-'0'+5];
		}

		/// <summary>
		/// This expands the UPC-E text into 11 UPC-A digits and returns their check digit.
		/// acText[0] is the number system and acText[6] is the expansion digit.
		/// </summary>
		public static char s_CalcCheckChar(char[] acText, int cc)
		{
			int i;
			char[] newtext = new char[11];

			// Positions that are not copied must read as zero digits.
			for (i=0; i<11; i++)
				newtext[i]='0';

			char b6 = acText[6];
			switch (b6)
			{
				// "0123452" expands to "01220000345", with the 2 moved to position 3.
				case '0':
				case '1':
				case '2':
					for ( i=0; i<3; i++)
						newtext[i]=acText[i];

					newtext[3]=b6;

					for (i=0; i<3; i++)
						newtext[8+i]= acText[3+i];
			
					return UPCA.s_CalcCheckChar(newtext, 11);

				// "0123453" expands to "01230000045".
				case '3':
					for (i=0; i<4; i++)
						newtext[i]=acText[i];
					
					for (i=0; i<2; i++)
						newtext[9+i]=acText[4+i];

					return UPCA.s_CalcCheckChar(newtext, 11);

				// "0123454" expands to "01234000005".
				case '4':
					for (i=0; i<5; i++)
						newtext[i]=acText[i];
					
					newtext[10]=acText[5];

					return UPCA.s_CalcCheckChar(newtext, 11);

				// "0123455" expands to "01234500005", with the 5 moved to the end.
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					for (i=0; i<6; i++)
						newtext[i]=acText[i];

					newtext[10]=b6;
			
					return UPCA.s_CalcCheckChar(newtext, 11);
				
				// Any other character at position 6 gives the check digit of eleven '0'
				// characters.
				default:
					return UPCA.s_CalcCheckChar(newtext, 11);
			}
		}
	}

	/// <summary>
	/// UPC-E + 2 barcode symbology
	/// </summary>
	internal class UPCE_2 : BarcodeSpec
	{
		public UPCE_2()
		{
			bdType			 = BarcodeType.UPCE_2;	// type of barcode
			bdTypeName		 = "UPC-E + 2";			// type name of barcode
			bdStyle			 = 3742;	// Flags
			bdLongBars		 = 3;		// number of long bars(without start and stop)
			bdCharBitNum	 = 7;		// number of bits of each character
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 8;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 1;			// number of bar extension types 
			bdBarExt	= new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum = 1;			// number of space extension types
			bdSpaceExt	= new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt = 0;			// initial overall extension of bars and spaces
			
			// margins
			bdLeftMargin	= 9;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			// The right margin is 5 here instead of 7, because the add-on follows the 7-module
			// central gap.
			bdRightMargin	= 5;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 7;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{UPCE._chardef_upcea,
												UPCE._chardef_upceb, null};
			// The main part shares UPC-E's charsets and its check-digit parity table.
			bdCharsetSel	= UPCE._upce_sel;

			bdStyle2		= 206;		// Flags	
			bdTextLen2		= 2;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= new CharDef[][]{EANUPC._chardef_add2a,
				EANUPC._chardef_add2b, null};
			// UPCE_5 uses the same add-on charsets and differs only in the selection table,
			// _add5_sel.
			bdCharsetSel2	= EANUPC._add2_sel;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return UPCE.s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}

		public override CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// The add-on part is looked up separately from the main part.
			return EANUPC.s_CalcAdd2CharDef(aaABC, aCharsetSel, text, ind);
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{	
			return UPCE.s_CalcCheckChar(acText, cc);
		}
	}

	/// <summary>
	/// UPC-E + 5 barcode symbology
	/// </summary>
	internal class UPCE_5 : BarcodeSpec
	{
		public UPCE_5()
		{
			bdType			 = BarcodeType.UPCE_5;	// type of barcode
			bdTypeName		 = "UPC-E + 5";			// type name of barcode
			bdStyle			 = 3742;	// Flags
			bdLongBars		 = 3;		// number of long bars(without start and stop)
			bdCharBitNum	 = 7;		// number of bits of each character
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 8;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 1;			// number of bar extension types 
			bdBarExt	= new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum = 1;			// number of space extension types
			bdSpaceExt	= new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt = 0;			// initial overall extension of bars and spaces
			
			// margins
			bdLeftMargin	= 9;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 5;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 7;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{UPCE._chardef_upcea,
												UPCE._chardef_upceb, null};
			bdCharsetSel	= UPCE._upce_sel;

			bdStyle2		= 206;		// Flags	
			bdTextLen2		= 5;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= new CharDef[][]{EANUPC._chardef_add2a,
													EANUPC._chardef_add2b, null};
			bdCharsetSel2	= EANUPC._add5_sel;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return UPCE.s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}

		public override CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return EANUPC.s_CalcAdd5CharDef(aaABC, aCharsetSel, text, ind);
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{	
			return UPCE.s_CalcCheckChar(acText, cc);
		}
	}
}
