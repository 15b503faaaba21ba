using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// POSTNET barcode symbology
	/// </summary>
	internal class Postnet : BarcodeSpec
	{
		// Barcode definitions: 5 bars a digit, 2 of them full, each followed by a space; 3 bits a stripe (bit 0x80),
		// the bar height kind 3 for a full bar and 0 for a half bar
		private static readonly CharDef[] _chardef_postnet = {
			new CharDef((char)130, 56),	// start: full frame bar, space
			new CharDef((char)0, 0),
			new CharDef((char)129, 7),	// stop: full frame bar
			new CharDef((char)0, 0), new CharDef((char)0, 0),

			new CharDef((char)176, 954237448),	// 0 11000
			new CharDef((char)177, 136351288),	// 1 00011
			new CharDef((char)178, 136544824),	// 2 00101
			new CharDef((char)179, 136547848),	// 3 00110
			new CharDef((char)180, 148931128),	// 4 01001
			new CharDef((char)181, 148934152),	// 5 01010
			new CharDef((char)182, 149127688),	// 6 01100
			new CharDef((char)183, 941654584),	// 7 10001
			new CharDef((char)184, 941657608),	// 8 10010
			new CharDef((char)185, 941851144),	// 9 10100
		};

		public Postnet()
		{
			bdType			 = BarcodeType.POSTNET;	// type of barcode
			bdTypeName		 = "POSTNET";	// type name of barcode
			bdStyle			 = BCS_CONTINUOUS | BCS_STARTCHAR | BCS_STOPCHAR | BCS_CHECKCHAR | BCS_1WIDTH2HEIGHTS | BCS_NOCAPTION;	// Flags
			bdLongBars		 = 0;		// number of long bars(without start and stop)
			// Ten stripes, because each digit has 5 bars and each bar is followed by a space.
			bdCharBitNum	 = 10;		// number of bits of each character
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 0;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 0;		// index of central character(non-latin char level 2)

			bdBarExtNum	= 1;			// number of bar extension types 
			bdBarExt	= new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum = 1;			// number of space extension types
			bdSpaceExt	= new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt = 0;			// initial overall extension of bars and spaces
			
			// margins
			bdLeftMargin	= 1;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 1;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 0;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{_chardef_postnet, null, null};
			bdCharsetSel	= null;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}

		/// <summary>
		/// The lookup is by position, digit value + 5, so the digit rows must stay in 0 to 9 order.
		/// </summary>
		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return C2of5.s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}

		// modulo 10 check digit: the digits and the check digit add up to a multiple of 10
		public override char CalcCheckChar(char[] acText, int cc)
		{
			// This adds plain digit values. For "12345" the sum is 15, so the check is 5 and the
			// total becomes 20.
			int sum = 0;
			for (int i=0; i<cc; i++)
				sum += acText[i]-'0';

			// The outer %10 yields '0' instead of 10 when the sum already ends in 0.
			return (char)('0' + (10 - sum%10)%10);
		}
	}
}
