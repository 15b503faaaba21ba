namespace Calbevan.Barcodes
{
	using System;

	/*
	 * BarcodeSpec
	 *
	 * Abstract internal class that must be implemented by all barcode specification classes.
	 *
	 * This component library supports one- and two-dimensional barcode types. One-dimensional barcodes
	 * consist of lines of various lengths separated by spaces of various lengths, where the lengths are
	 * arrays of integers. The various bars make up characters defined by patterns of widths.
	 *
	 * Based on experience with barcodes, I decided to try an open-ended class structure for
	 * representing the barcode types: a BarcodeSpec base class with various derived classes with
	 * behaviors specific to various barcode types. Obviously, a one-dimensional barcode is fundamentally
	 * different than a two-dimensional barcode. On the lowest level, a 2D barcode is a simple matrix of
	 * 1's and 0's. But, 2D barcode types like PDF417 have a structure inside the matrix. In fact, this
	 * structure is so complex it can only be represented as a class. In addition, I wanted to consider
	 * some of the fundamental criteria that barcodes have to be able to support (variable bar lengths,
	 * optional characters, character pattern tables, etc.)
	 *
	 * As I was developing new barcode types and just barely getting this structure going, I realized that
	 * the whole project was too complex. So, I decided to simplify things by providing a set of attributes
	 * and characteristics, built into the base class, and defined a set of rules for exercising these
	 * attributes and characteristics.
	 *
	 * This does not preclude the other approach. In fact, the barcode rendering component library can
	 * support barcodes that exercise a combination of these attributes and characteristics by supplying
	 * specification classes that extend the rules defined by the base class.
	 *
	 * bdStyle = properties of the barcode:
	 *
	 *	BCS_INTERLEAVED			The barcode type is interleaved.
	 *	BCS_CONTINUOUS			The barcode is continuously encoded; the bars are based on a sequence
 *							of digits.
	 *	BCS_FIXEDLENGTH			The barcode type has a fixed length.
	 *	BCS_STARTCHAR			The barcode type includes a start character.
	 *	BCS_STOPCHAR			The barcode type includes a stop character.
	 *	BCS_CENTRALCHAR			The barcode type includes a character in the middle of the barcode text.
	 *	BCS_SEPCHAR				The barcode type includes a single separator character (instead of a space)
	 *							between characters.
	 *	BCS_CHECKCHAR			The barcode type includes a check character.
	 *	BCS_1WIDTHxHEIGHTS		The width of the barcode is the times the number of characters in its
	 *							text.
	 *	BCS_1WIDTH2HEIGHTS		The width of the barcode is twice the number of characters in its text.
	 *	BCS_2BARHEIGHTS			The barcode type uses two different bar lengths.
	 *	BCS_PATCHED				The barcode type supports a two-character add-on pattern.
	 *	BCS_HIDECHECKCHAR		The check character of the barcode type is not displayed as part of the
	 *							text of the barcode.
	 *	BCS_2CHECKCHARS			The barcode type has twin check characters.
	 *	BCS_2STARTCHARS			The barcode type has a two-character start character pattern.
	 *	BCS_2CHARSETS			The barcode type has an alternating character set.
	 *	BCS_3CHARSETS			The barcode type has three character sets.
	 *	BCS_CASESENSITIVE		The barcode type encodes both uppercase and lowercase letters. Otherwise,
	 *							the barcode type is assumed to not care about case.
	 *	BCS_NOCAPTION			The barcode type has no text caption
	 *
	 * bdCharNum				The number of characters in the font (or character set); i.e., the
	 *							number of rows in the bdCharset table-- including the help row.
	 *
	 * bdCharBitNum				The number of bits required to encode all characters in the bdCharset
	 *							table, including the help row.
	 *
	 * bdType					The BarcodeType enumeration for the barcode type.
	 *
	 * Other characteristics specified by data members:
	 *
	 * Changed from 2.0: IMPORTANT: All width properties in modules (bdBarExt, bdSpaceExt, bdBottomMargin,
	 * bdCentralMargin, bdLeftMargin, ...) are now byte values (they were integer). I could not think of
	 * ANY legitimite 'sane' barcode with a width of 255, so I changed this to allow bare bones
	 * implemntations, saving method calls and bounds checking. Everyting 'seems' to work just fine.
	 *
	 * The Barcode class interface encapsulates these fields with many getters and setters that do verify
	 * parameter correctness.
	 */
	/// <summary>Specification for all barcode types.</summary>
	internal abstract class BarcodeSpec
	{
		// --- varables set by specific barcode types when they are created... ---
		public const byte BCLB_CENTRALCHAR	= 4;	// Flag for bdLongBars: the bars of the central character are long.
		/// <summary>
		/// The BCLB_* values are single bits that are OR'd together into bdLongBars. All five fit
		/// in its byte; start plus stop, for example, is 1 | 2 = 3.
		/// </summary>
		public const byte BCLB_FIRSTCHAR	= 8;	// Flag for bdLongBars: the bars of the first data character are long.
		public const byte BCLB_LASTCHAR		= 16;	// Flag for bdLongBars: the bars of the last data character are long.
		public const byte BCLB_STARTCHAR	= 1;	// Flag for bdLongBars: the bars of the start character are long.
		public const byte BCLB_STOPCHAR		= 2;	// Flag for bdLongBars: the bars of the stop character are long.

		/// <summary>
		/// Each BCS_* value is a distinct bit, so several combine with | into bdStyle or bdStyle2
		/// and are tested with &amp;. The values are not listed in bit order.
		/// </summary>
		public const uint BCS_1WIDTH2HEIGHTS = 0x00010000;	// If can only be drawn in a Width : Height ratio of 1:2.
		public const uint BCS_1WIDTHxHEIGHTS = 0x00040000;	// If can be any ratio.
		public const uint BCS_2BARHEIGHTS	= 0x00000800; 	// If there are 2 heights of bars.
		public const uint BCS_2CHARSETS		= 0x00000080;	// If has two character sets, one with bars on top and one with bars on the bottom
		public const uint BCS_2CHECKCHARS	= 0x00004000;	// If has a second check character.
		public const uint BCS_2STARTCHARS	= 0x00001000;	// If there are 2 start chars instead of 1.
		public const uint BCS_3CHARSETS		= 0x00000100;	// If has THREE, non-alternating character sets.
		public const uint BCS_CASESENSITIVE	= 0x00008000;	// If can be case sensitve.
		public const uint BCS_CENTRALCHAR	= 0x00000020;	// If has a central character that sits in the middle of a barcode.
		public const uint BCS_CHECKCHAR		= 0x00000200;	// If has a check character.
		public const uint BCS_CONTINUOUS	= 0x00000002; 	// If it's continuously encoded; the bars are based on a sequence of digits.
		public const uint BCS_FIXEDLENGTH	= 0x00000004;	// If has a fixed length.
		public const uint BCS_HIDECHECKCHAR	= 0x00002000; 	// If it doesn't display the check char.
		public const uint BCS_INTERLEAVED	= 0x00000001; 	// If it's interleaved.
		public const uint BCS_NOCAPTION		= 0x00020000;	// If no text caption.
		public const uint BCS_PATCHED		= 0x00000400; 	// If it has add-on bar codes.
		public const uint BCS_SEPCHAR		= 0x00000040;	// If has single separator character between barcode characters.
		public const uint BCS_STARTCHAR		= 0x00000008; 	// If has a start char.
		public const uint BCS_STOPCHAR		= 0x00000010; 	// If has a stop char.

		/// <summary>
		/// Widths are bytes, so BarcodeSymbol's setters keep only the low eight bits of what they
		/// are given. GetModuleNum scales the right margin by bdBarExt[0], so this array needs at
		/// least one entry.
		/// </summary>
		internal byte[]		bdBarExt;		// List of various bar lengths (widths) that is selected for each character and rotates through all 4 states for any given barcode.  If has bdBarExtNum = 2, then the 2 types are selected in an alternating pattern.
		/// <summary>
		/// Readers bound their index by this count rather than by bdBarExt.Length, so it must not
		/// exceed the array's length.
		/// </summary>
		internal byte		bdBarExtNum;	// Length of the bdBarExt list, which is usually 1.
		internal byte		bdBottomMargin;	// Number of modules in the bottom margin of the barcode (the quiet zone-- all 4 zones must be clear).
		internal byte		bdCentralCharInd;	// Index of the central character in the barcode text for barcode types that use a central charachter (BCS_CENTRALCHAR).
		internal byte		bdCentralMargin;	// Number of modules in the center of the barcode between character pairs (there can only be two).
		internal byte		bdCharBitNum;	// Number of bits required to code all characters in the barcode type.
		/// <summary>
		/// ValidateData and BarcodeSymbol.SetAddOnText compare text against entries 5 through
		/// bdCharNum + 4 of the first character-set row. That row therefore needs at least
		/// bdCharNum + 5 entries.
		/// </summary>
		internal short 		bdCharNum;		// Number of characters in the barcode font.
		internal CharDef[][]	bdCharset;	// First character set.
		internal CharDef[][]	bdCharset2;	// Second character set, if there is one (2 alternating character sets).
		internal byte[]		bdCharsetSel;	// Character set selector; 1, 2, or 3).
		internal byte[]		bdCharsetSel2;	// Character set selector for second character set.
		internal byte		bdInterCharExt;	// Width of the bars and spaces between chars (0=none, within character separation)..
		internal byte		bdLeftMargin;	// Number of modules of 'quiet zone' on the left side of a barcode.
		/// <summary>
		/// Holds a combination of BCLB_* bits.
		/// </summary>
		internal byte		bdLongBars;		// Which characters have long bars (BCLB_* flags). Only applicable if BCS_2BARHEIGHTS is set.
		internal byte		bdRightMargin;	// Number of modules of 'quiet zone' on the right side of a barcode.

		internal byte[]		bdSpaceExt;	// List of various space lengths (widths) that can be selected for each character and rotates through all 4 states for any given barcode.
		internal byte		bdSpaceExtNum;	// Length of the bdSpaceExt list.
		internal uint		bdStyle;		// The barcode style; uses symbology style constants; determines things like a check digit, interleaved, etc.
		internal uint		bdStyle2;		// Additional style features for the add-on text (2D barcodes don't need these)
		/// <summary>
		/// In ValidateData this is the exact length for BCS_FIXEDLENGTH types, with the check
		/// character counted. BarcodeSymbol substitutes 6 when it is 0.
		/// </summary>
		internal short		bdTextLen;		// The default text length for this barcode type (_acText[]).
		/// <summary>
		/// Read only when bdStyle2 has BCS_FIXEDLENGTH, both for the default add-on text and by
		/// SetAddOnText.
		/// </summary>
		internal short		bdTextLen2;		// The default text length for add-on text (_acText2[ ]).
		internal byte		bdTopMargin;	// Number of modules in the top margin of the barcode (the quiet zone-- all 4 zones must be clear)

		internal BarcodeType	bdType;		// The barcode type enumeration.
		internal string		bdTypeName;	// The barcode type name (e.g. "Code 128").
		// ... variables set by specific barcode types when they are created.

		/*
		 * CalcCharDef
		 *
		 * Calculates the pattern of the character at ind within the array of array of characters (aabc) given the
		 * character set selector particular to the character.
		 *
		 * Returns the CharDef for the character pattern.
		 */
		/// <summary>Calculates the pattern of the character at a specific index within a text string.</summary>
		/// <param name="aaABC">The character sets.</param>
		/// <param name="aCharsetSel">The character set selectors.</param>
		/// <param name="text">The text.</param>
		/// <param name="ind">The character index to analyze.</param>
		/// <returns>The pattern of the character-- and maybe one or two more--of the barcode type.</returns>
		public abstract CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind);

		/*
		 * BarcodeSpec protected constructor.
		 */
		/// <summary>Constructor (protected).</summary>
		/// <remarks>This constructor is protected to allow derived classes to call it, and prevent users from accessing it.</remarks>
		protected BarcodeSpec()
			: base()
		{
			return;
		}

		/*
		 * Calc2ndCheckChar
		 *
		 * Calculates a second barcode check character, given the string of barcode characters (accb, where there
		 * are cc of them). Only some barcode types have two check characters.
		 *
		 * Returns the second check character.
		 */
		/// <summary>Calculates the second barcode check character.</summary>
		/// <param name="acText">The characters in the barcode text.</param>
		/// <param name="cc">The number of characters in the barcode text.</param>
		/// <returns>The second check character.</returns>
		/// <remarks>
		/// This method only applies to barcode types with two check characters.
		/// </remarks>
		public virtual char Calc2ndCheckChar(char[] acText, int cc)
		{
			// The base yields character 0. ValidateData and BarcodeSymbol store that as the second
			// check character unless a derived type overrides this.
			return (char)(0);
		}

		/*
		 *  CalcCharDef2
		 *
		 * This function calculates the character set, width, etc. for the add-on barcode character at ind. Only
		 * certain barcode types use add-ons (currently).
		 *
		 * Returns the add-on character definition.
		 */
		/// <summary>Calculates the add-on bar pattern for the character at a specific index in the add-on text.</summary>
		/// <param name="aaABC">The add-on character sets.</param>
		/// <param name="aCharsetSel">The add-on character set selectors.</param>
		/// <param name="text">The add-on text.</param>
		/// <param name="ind">The index of the character.</param>
		/// <returns>The add-on pattern for the character.</returns>
		/// <remarks>
		/// This method only applies to barcode types with add-ons.
		/// </remarks>
		public virtual CharDef CalcCharDef2(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			// Types without add-ons get null from the base.
			return null;
		}

		/*
		 * CalcCheckChar
		 *
		 * Calculates a barcode check character, given the string of barcode characters (accb, where there are cc
		 * of them).
		 *
		 * Note: The base class method has no implementation. Derived classes can override this if they
		 * require a check character.
		 *
		 * Returns the check character.
		 */
		/// <summary>Calculates the barcode check character.</summary>
		/// <param name="acText">The characters in the barcode text.</param>
		/// <param name="cc">The number of characters in the barcode text.</param>
		/// <returns>The barcode check character.</returns>
		/// <remarks>
		/// This method only applies to barcode types that use a check character.
		/// </remarks>
		public virtual char CalcCheckChar(char[] acText, int cc)
		{
			// For any type that sets BCS_CHECKCHAR without overriding this, character 0 becomes
			// the stored check character.
			return (char)(0);
		}

		/*
		 * ValidateData
		 *
		 * Determines if a string of characters can be used with this barcode type, and if necessary, appends a
		 * check character.
		 */
		/// <summary>Validates barcode text, or optionally, appends a valid check character.</summary>
		/// <param name="data">A list of valid barcode characters.</param>
		/// <param name="cc">The number of characters in data.</param>
		/// <returns>One of:
		/// <list type="bullet">
		/// <item><description><b>null</b> if the text does not contain valid characters
		/// for this barcode type.</description></item>
		/// <item><description>data, if BCS_CHECKCHAR is not set for this type of barcode.</description></item>
		/// <item><description>data with an appended, correct check character (if cc == textLen - 1), or
		/// a corrected check character (if cc == textLen).</description></item>
		/// </list>
		/// </returns>
		/// <exception cref="System.InvalidCastException">If any element in data cannot be cast to a character.</exception>
		public virtual char[] ValidateData(char[] data, int cc)
{

			// Barcode type's default data length and text length.
			int textLen = this.bdTextLen;

			// Validated data; parameter data[ ] if the text isn't modified, a new array of chars otherwise.
			char[] vdata = null;

			// Reject empty text.
			if (null == data || cc <= 0)
			{
				// Null data and non-positive counts are rejected before anything else. Only the
				// first cc characters are examined, and cc must not exceed data.Length.
				return null;
			}

			// For all characters in data, make sure they exist in charset[0][...ASCII....]. If there are some characters that don't validate, return null.
			for (int k = 0; k < cc; k++)
			{
				// Every character is checked before any length rule, so a bad character fails even
				// when the length is also wrong. A character with bit 0x80 set is rejected without
				// a table lookup.
				if (0 == (data[k] & 0x80))
				{
					// 1 byte (official 'ascii') character; but text is case insensitive? convert both character and charset[0][i] to upper case! Watch out for extra chars
					if (0 == (this.bdStyle & BarcodeSpec.BCS_CASESENSITIVE))
					{
						int i;

						// For all characters in data, make sure they exist in charset[0][...ASCII....].
						for (i = 0; i < this.bdCharNum; i++)
						{
							// The table entries start at index 5. Both sides are upper-cased
							// invariantly, so 'a' matches a table entry of 'A' and the reverse.
							if (char.ToUpperInvariant(data[k]) != char.ToUpperInvariant(this.bdCharset[0][i + 5]._BCGETCHARCODE()))
							{
								continue;
							}
							break;
						}

						// If the data[k] character doesn't match any in charset[0][...ASCII....], reject it.
						if (i >= this.bdCharNum)
						{
							// The loop ran through all bdCharNum entries without a match.
							return null;
						}
					}
					else
					{
						int i;

						/// Case-sensitve! Make sure there are no extra characters in this frickin' charset!!
						// For all characters in data, make sure they exist in charset[0][...ASCII....].
						for (i = 0; i < this.bdCharNum; i++)
						{
							// Exact comparison: 'a' does not match 'A'.
							if (data[k] == this.bdCharset[0][i + 5]._BCGETCHARCODE())
							{
								break;
							}
						}

						// If the data[k] character doesn't match any in charset[0][...ASCII....], reject it.
						if (i >= this.bdCharNum)
						{
							return null;
						}
					}
				}
				else
				{
					// A character with bit 0x80 set is in no set: stored values come only from the check character calculations...
					return null;
				}
			}

			// Trim the text so that none is left over...
			if (0 != (this.bdStyle & BarcodeSpec.BCS_FIXEDLENGTH))
			{
				// Fixed length takes precedence, so an interleaved fixed-length type never reaches
				// the even-length rule below.
				if (0 != (this.bdStyle & BarcodeSpec.BCS_CHECKCHAR))
				{
					// If the given text is the correct length already without the check character, scrape it off, then re-calculate it.
					if (cc != textLen - 1 && cc != textLen)
					{
						// Only the bare text or the text with its check character is accepted. For
						// textLen 13, 12 characters get a check appended, and 13 have their last
						// character verified.
						return null;
					}

					// Value of check character!
					char check = CalcCheckChar(data, textLen - 1);

					// If original check character is there, make sure it's correct.
					if (cc == textLen && check != data[this.bdTextLen - 1])
					{
						// A supplied check character that differs from the one computed over the
						// first textLen - 1 characters rejects the text instead of being replaced.
						return null;
					}

					// Copy.
					vdata = new char[textLen];
					// After the loop, i is textLen - 1, the last slot, which receives the computed
					// check character.
					int i;
					for (i = 0; i < vdata.Length - 1; i++)
					{
						vdata[i] = data[i];
					}

					// Add the check character.
					vdata[i] = check;

					// Every accepted branch in this method returns a newly allocated array, never
					// data itself.
					return vdata;
				}

				// Without a check character the length must match exactly.
				if (cc != textLen)
				{
					return null;
				}

				vdata = new char[cc];
				for (int i = 0; i < vdata.Length; i++)
				{
					vdata[i] = data[i];
				}

				return vdata;
			}

			// If barcode bars are interlaced (and not fixed-length, which is assumed in the if section above), the text must
			// containe an even number of characters. It would be invalid to have an odd number of characters here.
			if (0 != (this.bdStyle & BarcodeSpec.BCS_INTERLEAVED))
			{
				// An even count is taken to end in its check character, an odd count to lack one.
				// For "12345" the check over all five is appended, giving six characters. For
				// "123456" the check over "12345" must equal '6'.
				if (0 != (this.bdStyle & BarcodeSpec.BCS_CHECKCHAR))
				{
					// Text of even length already ends in a check character, which is not counted.
					char check = CalcCheckChar(data, (0 == cc % 2) ? (cc - 1) : cc);

					// If input text has a check character, but the length minus this character is not an even number, it's invalid.
					if (0 == cc % 2 && check != data[cc - 1])
					{
						return null;
					}

					// Add one to the length if the text doesn't have a check character.
					int newCC = (0 == cc % 2) ? cc : (cc + 1);

					// The result length is always even: 6 stays 6, and 5 becomes 6.
					vdata = new char[newCC];
					// For an even count, the copied last character is overwritten by the check,
					// which was just verified to be equal.
					for (int i = 0; i < cc; i++)
					{
						vdata[i] = data[i];
					}

					// If there was no check character in this text originall, append it.
					vdata[newCC - 1] = check;

					return vdata;
				}

				// Even number of characters?
				if (cc % 2 != 0)
				{
					// Without a check character to make up the pair, an odd count is rejected.
					return null;
				}

				/// Allocate space; text already contains the check character.
				vdata = new char[cc];
				for (int i = 0; i < vdata.Length; i++)
				{
					vdata[i] = data[i];
				}

				return vdata;
			}

			/// Copy input text; it's validated...

			// Size of image allocated for the provided data.
			int allocSize = cc;

			// Additional space for check character(s) that don't occur in the input data.
			if (0 != (this.bdStyle & BarcodeSpec.BCS_CHECKCHAR))
			{
				// Each check flag adds one slot after the text; with both set, a cc of 10
				// allocates 12.
				allocSize++;
			}
			if (0 != (this.bdStyle & BarcodeSpec.BCS_2CHECKCHARS))
			{
				allocSize++;
			}

			// Copy the charaters in (that exist).
			vdata = new char[allocSize];
			for (int i = 0; i < cc; i++)
			{
				vdata[i] = data[i];
			}

			// Add the required part of the check character(s), if they're specified.
			if (0 != (this.bdStyle & BarcodeSpec.BCS_CHECKCHAR))
			{
				// The check is computed over the caller's cc characters only.
				vdata[cc] = CalcCheckChar(data, cc);
			}
			if (0 != (this.bdStyle & BarcodeSpec.BCS_2CHECKCHARS))
			{
				// The second check is also computed from data over cc characters, so it never
				// includes the first check. Index cc + 1 lies inside the array only when
				// BCS_CHECKCHAR is also set.
				vdata[cc + 1] = Calc2ndCheckChar(data, cc);
			}

			// Return in-spec character data (with required check character(s)).
			return vdata;
		}
	}
}
