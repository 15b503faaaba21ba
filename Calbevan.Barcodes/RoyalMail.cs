using System;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Royal Mail barcode symbology
	/// </summary>
	internal class RoyalMail : BarcodeSpec
	{
		// Barcode definitions
		static private readonly CharDef[] _chardef_royalmail = {
			new CharDef((char)130, 40),
			new CharDef((char)0, 0),
			new CharDef((char)129, 7	/*00111 = 7*/),
			new CharDef((char)0, 0),
			new CharDef((char)0, 0),
			
			new CharDef((char)176, _RMC(0, 0, 3, 3) ),	// 0
			new CharDef((char)177, _RMC(0, 1, 2, 3) ),	// 1
			new CharDef((char)178, _RMC(0, 1, 3, 2) ),	// 2
			
			new CharDef((char)179, _RMC(1, 0, 2, 3) ),	// 3
			new CharDef((char)180, _RMC(1, 0, 3, 2) ),	// 4
			new CharDef((char)181, _RMC(1, 1, 2, 2) ),	// 5
			
			new CharDef((char)182, _RMC(0, 2, 1, 3) ),	// 6
			new CharDef((char)183, _RMC(0, 3, 0, 3) ),	// 7
			new CharDef((char)184, _RMC(0, 3, 1, 2) ),	// 8
			
			new CharDef((char)185, _RMC(1, 2, 0, 3) ),	// 9
			new CharDef((char)193, _RMC(1, 2, 1, 2) ),	// A
			new CharDef((char)194, _RMC(1, 3, 0, 2) ),	// B

			new CharDef((char)195, _RMC(0, 2, 3, 1) ),	// C
			new CharDef((char)196, _RMC(0, 3, 2, 1) ),	// D
			new CharDef((char)197, _RMC(0, 3, 3, 0) ),	// E

			new CharDef((char)198, _RMC(1, 2, 2, 1) ),	// F
			new CharDef((char)199, _RMC(1, 2, 3, 0) ),	// G
			new CharDef((char)200, _RMC(1, 3, 2, 0) ),	// H

			new CharDef((char)201, _RMC(2, 0, 1, 3) ),	// I
			new CharDef((char)202, _RMC(2, 1, 0, 3) ),	// J
			new CharDef((char)203, _RMC(2, 1, 1, 2) ),	// K

			new CharDef((char)204, _RMC(3, 0, 0, 3) ),	// L
			new CharDef((char)205, _RMC(3, 0, 1, 2) ),	// M
			new CharDef((char)206, _RMC(3, 1, 0, 2) ),	// N
			
			new CharDef((char)207, _RMC(2, 0, 3, 1) ),	// O
			new CharDef((char)208, _RMC(2, 1, 2, 1) ),	// P
			new CharDef((char)209, _RMC(2, 1, 3, 0) ),	// Q

			new CharDef((char)210, _RMC(3, 0, 2, 1) ),	// R
			new CharDef((char)211, _RMC(3, 0, 3, 0) ),	// S
			new CharDef((char)212, _RMC(3, 1, 2, 0) ),	// T

			new CharDef((char)213, _RMC(2, 2, 1, 1) ),	// U
			new CharDef((char)214, _RMC(2, 3, 0, 1) ),	// V
			new CharDef((char)215, _RMC(2, 3, 1, 0) ),	// W

			new CharDef((char)216, _RMC(3, 2, 0, 1) ),	// X
			new CharDef((char)217, _RMC(3, 2, 1, 0) ),	// Y
			new CharDef((char)218, _RMC(3, 3, 0, 0) ),	// Z
		
		};

		/// <summary>
		/// Each character is 4 six-bit groups, with d lowest. A group holds a zero space in its low
		/// 3 bits, a bar bit, and a 2-bit height above that. Heights above 3 would spill into the
		/// next group. For example, _RMC(0,0,3,3) = 0x208E38.
		/// </summary>
		static private uint _RMC(uint a, uint b, uint c, uint d)
		{
			// Bars of height kinds a, b, c, d, each followed by a space; a 3-bit stripe is the bar bit and the height kind above it
			return (d<<4)|0x8u|(c<<10)|0x200u|(b<<16)|0x8000u|(a<<22)|0x200000u;
		}

		public RoyalMail()
		{			
			bdType			 = BarcodeType.ROYALMAIL;	// type of barcode
			bdTypeName		 = "Royal Mail (RM4SCC)";	// type name of barcode
			bdStyle			 = 205338;	// Flags
			bdLongBars		 = 0;		// number of long bars(without start and stop)
			bdCharBitNum	 = 8;		// number of bits of each character
			bdCharNum		 = 36;		// number of charaters in the barcode character set
			bdTextLen		 = 10;		// number of data characters pre-defined by Barcode Formula
			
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
			bdCharset		= new CharDef[][]{_chardef_royalmail, null, null};
			bdCharsetSel	= null;

			bdStyle2		= 0;		// Flags	
			bdTextLen2		= 0;		// number of data characters in the second part pre-defined by Barcode Formula

			bdCharset2		= null;
			bdCharsetSel2	= null;
		}


		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// -1 gives the start entry 0 and -3 gives the stop entry 2. Any other negative index
			// gives null.
			if (ind < 0)
			{	// for start and stop 
				if (ind == -1 || ind == -3)
				{
					ind = -ind-1;
					return aaABC[0][ind];
				}
				return null;
			}

			// Reading past the text returns null, which ends the data.
			if (ind >= text.Length)
				return null;

			// Bit 0x80 is dropped and lower case is folded, so 'a' and 'A' share one entry.
			char c = (char) (text[ind]&0x7F);

			// convert to upper case
			if (c >= 'a' && c <= 'z')
				c = (char)(c-'a'+'A');

			// Digits sit at entries 5 to 14 and letters at 15 to 40, so the table order must be 0
			// to 9 and then A to Z.
			if (c >= '0' && c <= '9')	// 0-9
				return aaABC[0][c-'0'+5];
			else if (c < 'A')			// not capital characters, return null
				return null;
			else if (c <= 'Z')			// A-Z
				return aaABC[0][c-'A'+15];

			// Characters above 'Z' have no bars.
			return null;

		}

		public override char CalcCheckChar(char[] acText, int cc)
		{
			char c;
			int v;
			int h, l;
			int sum_h, sum_l;
			sum_h = sum_l = 0;	// clear sum
			for (int i=0; i<cc; i++)
			{
				c = (char) (acText[i]&0x7F);
				
				// convert to upper case
				if (c>='a' && c<='z')
					c = (char)(c-'a'+'A');

				// Only digits and A to Z are expected here. Any other character is treated as a
				// letter.
				if (c >= '0' && c <= '9')	// 0-9
					v = c-'0';
				else	// A-Z
					v = c-'A'+10;

				// Each value maps to a row l and a column h, each from 1 to 6, with 6 stored as 0.
				// For 'A' (v=10): l = 10%6+1 = 5 and h = 10/6+1 = 2.
				l = v%6+1;
				if (l==6)	// no 6-row
					l = 0;	// 6-row => 0-row
				h = v/6+1;
				if (h==6)	// no 6-column
					h = 0;	// 6-column => 0-column

				sum_h += h;
				sum_l += l;
			}
				 
			// The sums are taken modulo 6, with 0 turned back into 6 so the decode below inverts
			// the mapping. For "12": sum_h=2 and sum_l=5, so v = 1*6+4 = 10, giving 'A'.
			h = sum_h%6;	// h-modulo-6
			if (h==0)	// no 0-h
				h = 6;	// 0-h => 6-h
			l = sum_l%6;	// l-modulo-6
			if (l==0)	// no 0-l
				l = 6;	// 0-l => 6-l

			// decode
			v = (h-1)*6+l-1;

			// Values 10 to 35 become 'A' to 'Z'.
			if (v>=10)
				return (char)(v-10+'A');
			else
				return (char)(v+'0');
		}

		// Validate and extract data from raw user data, return null for error
		public override char[] ValidateData(char[] data, int cc)
		{
			int i;
			// The length limit counts spaces, so only 1 to 29 raw characters are accepted. newdata
			// is as long as data, so the compacted text always fits.
			char[] newdata = new char[data.Length];
			// first, copy meaningful data to newdata and count cc
			if (cc < 1 || cc >= 30)	// too long
				return null;

			// Spaces are dropped, and j counts only the characters kept.
			int j=0;
			for (i=0; i<cc; i++)
				if (data[i] != ' ')
				{
					newdata[j]=data[i];
					j++;
				}

			// Base validation sees only the j non-space characters. The unused tail of newdata
			// stays '\0'.
			return base.ValidateData(newdata, j);
		}
	}
}
