using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// UPC barcode symbology
	/// </summary>
	internal class UPCA : BarcodeSpec
	{

		// constructor
		public UPCA()
		{			
			bdType			 = BarcodeType.UPCA;	// type of barcode
			bdTypeName		 = "UPC-A";	// type name of barcode
			bdStyle			 = 2878;		// style
			bdLongBars		 = 31;		// number of long bars(without start and stop)
			bdCharBitNum	 = 7;		// bit number of each char
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 12;		// number of data characters pre-defined by Barcode Formula
			
			// Splits the 12 data characters into two halves of 6.
			bdCentralCharInd = 6;		// index of central character

			bdBarExtNum		 = 1;			// number of bar extension types 
			bdBarExt		 = new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum	 = 1;			// number of space extension types
			bdSpaceExt		 = new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt	 = 0;			// initial overall extension of bars and spaces

			bdLeftMargin	= 9;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 9;	// number of modules of the right margin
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
			return s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{	
			return s_CalcCheckChar(acText, cc);
		}

		/// <summary>
		/// UPC-A is handled as a 13-digit EAN code with a leading '0', so the EAN routines do the
		/// work. Example: "012345678905" becomes "0012345678905".
		/// </summary>
		public static CharDef s_CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// Slots past the copied text stay '\0' when fewer than 12 characters are given.
			char[] newtext= new char[13]; newtext[0]='0';
			
			// Caps the copy at 12 so the 13-slot buffer cannot overflow; extra characters are
			// ignored.
			int n = Math.Min(12, text.Length);
			for (int i=0; i<n; i++)
			{
				newtext[i+1]=text[i];
			}

			// Non-negative indexes shift by one to skip the inserted '0', so UPC index 0 is EAN
			// index 1; negative values pass through unchanged.
			if (ind>=0)
				return EANUPC.s_CalcCharDef(aaABC, aCharsetSel, newtext, ind+1);
			else
				return EANUPC.s_CalcCharDef(aaABC, aCharsetSel, newtext, ind);
		}

		public static char s_CalcCheckChar(char[] acText, int cc)
		{
			char[] newtext=new char[13]; newtext[0]='0';

			// Same 12-character cap as s_CalcCharDef. The count passed on is one more to include
			// the leading '0', e.g. cc 11 gives 12.
			cc = Math.Min(12, cc);
			for (int i=0; i<cc; i++)
				newtext[i+1]=acText[i];
			
			return EANUPC.s_CalcCheckChar(newtext, cc+1);
		}
	}

	/// <summary>
	/// UPC barcode symbology
	/// </summary>
	internal class UPCA_2 : BarcodeSpec
	{
		// constructor
		public UPCA_2()
		{			
			bdType			 = BarcodeType.UPCA_2;	// type of barcode
			bdTypeName		 = "UPC-A + 2";	// type name of barcode
			bdStyle			 = 3902;		// style
			bdLongBars		 = 31;		// number of long bars(without start and stop)
			bdCharBitNum	 = 7;		// bit number of each char
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 12;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 6;		// index of central character

			bdBarExtNum		 = 1;			// number of bar extension types 
			bdBarExt		 = new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum	 = 1;			// number of space extension types
			bdSpaceExt		 = new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt	 = 0;			// initial overall extension of bars and spaces

			bdLeftMargin	= 9;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			// Narrower than the 9 modules used by UPCA; the add-on sits after a 9-module gap from
			// the main segment.
			bdRightMargin	= 5;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 9;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{EANUPC._chardef_eana,
												EANUPC._chardef_eanb,
												EANUPC._chardef_eanc};
			bdCharsetSel	= EANUPC._ean_sel;

			bdStyle2		= 206;		// Flags	
			bdTextLen2		= 2;		// number of data characters in the second part pre-defined by Barcode Formula

			// The add-on uses only two character sets; the third slot is null.
			bdCharset2		= new CharDef[][]{EANUPC._chardef_add2a,
				EANUPC._chardef_add2b, null};
			bdCharsetSel2	= EANUPC._add2_sel;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return UPCA.s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}
	
		/// <summary>
		/// Add-on characters go straight to EANUPC without the leading-zero shift used for the main
		/// segment.
		/// </summary>
		public override CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			
			return EANUPC.s_CalcAdd2CharDef(aaABC, aCharsetSel, text, ind);
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{	
			return UPCA.s_CalcCheckChar(acText, cc);
		}
	}

	/// <summary>
	/// UPC barcode symbology
	/// </summary>
	internal class UPCA_5 : BarcodeSpec
	{
		// constructor
		public UPCA_5()
		{			
			bdType			 = BarcodeType.UPCA_5;	// type of barcode
			bdTypeName		 = "UPC-A + 5";	// type name of barcode
			bdStyle			 = 3902;		// style
			bdLongBars		 = 31;		// number of long bars(without start and stop)
			bdCharBitNum	 = 7;		// bit number of each char
			bdCharNum		 = 10;		// number of charaters in the barcode character set
			bdTextLen		 = 12;		// number of data characters pre-defined by Barcode Formula
			
			bdCentralCharInd = 6;		// index of central character

			bdBarExtNum		 = 1;			// number of bar extension types 
			bdBarExt		 = new byte[]{1, 0, 0, 0};// bar extension types
			bdSpaceExtNum	 = 1;			// number of space extension types
			bdSpaceExt		 = new byte[]{1, 0, 0, 0};// space extension types
			bdInterCharExt	 = 0;			// initial overall extension of bars and spaces

			bdLeftMargin	= 9;	// number of modules of the left margin
			bdTopMargin		= 1;	// number of modules of the top margin
			bdRightMargin	= 5;	// number of modules of the right margin
			bdBottomMargin	= 1;	// number of modules of the bottom margin
			
			bdCentralMargin	= 9;	// number of modules of the gap between main segment and add-on segment

			// character set definitions
			bdCharset		= new CharDef[][]{EANUPC._chardef_eana,
												 EANUPC._chardef_eanb,
												 EANUPC._chardef_eanc};
			bdCharsetSel	= EANUPC._ean_sel;

			bdStyle2		= 206;		// Flags	
			bdTextLen2		= 5;		// number of data characters in the second part pre-defined by Barcode Formula

			// The 5-digit add-on reuses the 2-digit add-on character sets; only the selection
			// table _add5_sel differs.
			bdCharset2		= new CharDef[][]{EANUPC._chardef_add2a,
													EANUPC._chardef_add2b, null};
			bdCharsetSel2	= EANUPC._add5_sel;
		}

		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			return UPCA.s_CalcCharDef(aaABC, aCharsetSel, text, ind);
		}
	
		public override CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			
			return EANUPC.s_CalcAdd5CharDef(aaABC, aCharsetSel, text, ind);
		}

		public override char CalcCheckChar(char[] acText, int cc)
		{	
			return UPCA.s_CalcCheckChar(acText, cc);
		}
	}
}
