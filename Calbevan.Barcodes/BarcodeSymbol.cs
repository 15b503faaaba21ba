namespace Calbevan.Barcodes
{
	using System;

	/*
	 * BarcodeSymbol
	 *
	 * An instance of this class is used to interact with an instance of the Barcode class, which represents a
	 * barcode. It is wrapped by the Barcode instance as the back-end of the Barcode Control, but is used
	 * by it mainly to get BarCharEnumerators, which enumerate the symbol of the barcode representing the
	 * text.
	 */
	/// <summary>Wrapper for a barcode type object and its barcode text.</summary>
	/// <remarks>
	/// <para>This class abstracts the barcode type and text away from the internals (design-integrity)
	/// of the barcode type object ("spec"). It also serves as the entry point for enumerating all characters
	/// in a barcode.</para>
	/// <para>Do not thread-synchronize instances of this class. The class is not thread-safe.</para>
	/// </remarks>
	/// <seealso cref="Calbevan.Barcodes.BarcodeSpec">Barcode Specification Interface</seealso>
	/// <seealso cref="Calbevan.Barcodes.BarcodeType">Barcode Types</seealso>
	/// <seealso cref="Calbevan.Barcodes.BarCharEnumerator">Bar Character Enumerator</seealso>
	/// <seealso cref="Calbevan.Barcodes.Barcode">Barcode</seealso>
	/// <seealso cref="Calbevan.Barcodes.BarcodeImage">Barcode Image</seealso>
	internal class BarcodeSymbol
	{
		/// <summary>
		/// GetText can hand out this array itself. SetText replaces it with the array from
		/// ValidateData rather than copying into it.
		/// </summary>
		internal char[]		_acText;				// Barcode text.
		/// <summary>
		/// Stays null for types without BCS_PATCHED.
		/// </summary>
		internal char[]		_acText2;				// Secondary bar code text, e.g. add-on text)

		/// <summary>
		/// SetBarExt, SetSpaceExt, SetInterCharExt and SetMargin write into this object, so any
		/// other symbol built on the same spec instance sees the change.
		/// </summary>
		internal BarcodeSpec	_spec;				// Barcode instance of derived barcode spec class

		/*
		 * Overload BarcodeSymbol constructor, which accepts a BarcodeSpec derived class specifier.
		 */
		/// <summary>Constructor (overload), a BarcodeSpec derived class specifier.</summary>
		/// <param name="barcodeSpecClassName">The class name of a specific barcode specification type implementation.</param>
		public BarcodeSymbol(string barcodeSpecClassName)
			: this((BarcodeSpec)Activator.CreateInstance(Type.GetType(barcodeSpecClassName)))
		{
			// Type.GetType returns null for a name it cannot resolve, and Activator.CreateInstance
			// then throws ArgumentNullException. A resolved type that is not a BarcodeSpec fails
			// the cast with InvalidCastException, and the type needs a public parameterless
			// constructor.
			return;
		}

		/*
		 * BarcodeSymbol
		 *
		 * Constructor that uses a specific barcode specification.
		 */
		/// <summary>Constructor.</summary>
		/// <param name="spec">The barcode type's implementation of BarcodeSpec.</param>
		public BarcodeSymbol(BarcodeSpec spec)
		{
			// Spec and text length (default barcode text is completely empty).
			this._spec = spec;
			// A bdTextLen of 0 means no fixed length, so a 6-character default is used instead.
			int cc = this._spec.bdTextLen;

			// No barcode text; use a 6-character default.
			if (0 == cc)
			{
				cc = 6;
			}

			// Main text buffer (primary bar code).
			this._acText = new char[cc];

			// All default characters have a value of '0'.
			for (int i = 0; i < cc; i++)
			{
				// The default text is built directly and is not passed through ValidateData.
				this._acText[i] = '0';
			}

			// Some barcode types use dual check characters.
			if (0 != (this._spec.bdStyle & BarcodeSpec.BCS_2CHECKCHARS))
			{
				// Check characters take the last one or two slots and are computed over the zeros
				// before them. With the 6-character default and two checks, four zeros are
				// followed by the two checks; with one check, five zeros precede it.
				// CalcCheckChar's result is stored before Calc2ndCheckChar runs.
				this._acText[cc - 2] = this._spec.CalcCheckChar(this._acText, cc - 2);
				this._acText[cc - 1] = this._spec.Calc2ndCheckChar(this._acText, cc - 2);
			}
			else if (0 != (this._spec.bdStyle & BarcodeSpec.BCS_CHECKCHAR))
			{
				// All other types use a single check character.
				this._acText[cc - 1] = this._spec.CalcCheckChar(this._acText, cc - 1);
			}

			// Set additional pack characters (add-on text); default text for add-ons these is all '0' characters, too.
			int cc2;
			if (0 != (this._spec.bdStyle & BarcodeSpec.BCS_PATCHED))
			{
				// The add-on length comes from bdStyle2, not bdStyle. Without BCS_FIXEDLENGTH
				// there, the default is six zeros.
				if (0 != (this._spec.bdStyle2 & BarcodeSpec.BCS_FIXEDLENGTH))
				{
					cc2 = this._spec.bdTextLen2;
				}
				else
				{
					// No text was specified; use a default 6-character barcode text.
					cc2 = 6;
				}
				this._acText2 = new char[cc2];
				for (int i = 0; i < cc2; i++)
				{
					this._acText2[i] = '0';
				}
			}
			else
			{
				cc2 = 0;
			}
		}

		/*
		 * EnumerateBars
		 *
		 * Returns a barcode character enumerator that encapsulates the bars of he primary barcode symbol.
		 */
		/// <summary>Gets a barcode character enumerator that encapsulates the barcode's primary barcode symbol.</summary>
		/// <returns>A barcode character enumerator.</returns>
		public BarCharEnumerator EnumerateBars()
		{
			return new BarCharEnumerator(this);
		}

		/*
		 * GetAddOnText
		 *
		 * Gets the value of the add-on characters for barcode types that have add-ons. This method is equivalent to GetText( )
		 * for barcode types that don't have add-on characters (the return value is always null).
		 *
		 * Returns a character array containing the text (both the user and non-user data). It is important to note
		 * that this function always returns the complete, underlying barcode text; non-user data is never
		 * excluded. However, the barcode image can have the check character displayed, etc.
		 */
		/// <summary>Gets the text of the barcode's add-on barcode.</summary>
		/// <param name="bUserData">Yes, get just the user's data if BCS_HIDECHECKCHAR is set.</param>
		/// <returns>
		/// Add-on or secondary barcode text.
		/// </returns>
		public char[] GetAddOnText(bool bUserData)
		{
			// bUserData is ignored. The stored array itself is returned, not a copy, and it is
			// null for types without add-ons.
			return this._acText2;
		}

		/*
		 * GetBarExt
		 *
		 * Gets the width of a bar, in barcode elements, at a specific index.
		 */
		/// <summary>Gets the width of a bar, in barcode elements ("modules"), at a specific index.</summary>
		/// <param name="iBarTypeInd">The index of the bar in the catalog of bars (BarExt[ ]).</param>
		/// <returns>The barcode bar width, in barcode elements ("modules").</returns>
		public int GetBarExt(int iBarTypeInd)
		{
			// Out-of-range indexes give 0 instead of throwing, so a 0 result does not prove the
			// index was valid.
			if (iBarTypeInd < 0)
			{
				return 0;
			}

			if (iBarTypeInd < this._spec.bdBarExtNum)
			{
				return this._spec.bdBarExt[iBarTypeInd];
			}

			return 0;
		}

		/*
		 * GetBarExts
		 *
		 * Gets up to two bar types.
		 *
		 * Speed Considerations: Calling this function once is much faster than GetBarExt twice. It should be used
		 * where possible.
		 *
		 * Returns the number of bars returned.
		 */
		/// <summary>Gets the pattern values for all barcode bar widths.</summary>
		/// <param name="acExts">An array of buffers receiving the values of all of the barcode's bars.</param>
		/// <param name="c">The dimension of the acExts array parameter.</param>
		/// <returns>The number of pattern values filled, from 0 to the number of bar widths (bdBarExtNum).</returns>
		/// <exception cref="IndexOutOfRangeException">If the given array is shorter than c and the barcode has more widths.</exception>
		/// <exception cref="ArgumentNullException">If the acExts parameter is null.</exception>
		/// <remarks>
		/// <para>Most barcodes (all except a few barcode types, such as the alternating, interleaved, and aperiodic, have 1 bar type).</para>
		/// <para>A return value of zero means that acExts does not point to memory that can be changed.</para>
		/// </remarks>
		public int GetBarExts(int[] acExts, int c)
		{
			// c is clamped to bdBarExtNum, so acExts needs only min(c, bdBarExtNum) slots. A
			// negative c writes nothing and is returned unchanged.
			c = Math.Min(c, this._spec.bdBarExtNum);
			for (int i = 0; i < c; i++)
			{
				acExts[i] = this._spec.bdBarExt[i];
			}

			return c;
		}

		/*
		 * GetCheckchars
		 *
		 * Gets the length and value of a barcode check character or set of characters. Barcode types that
		 * create a symbol that has more than one check character actually have more than one character value
		 * to query, hence this function is included in the Barcode symbol interface rather than the
		 * barcode type specification interface.
		 *
		 * Return value: Array containing the check characters: [0] = primary check character; [1] =
		 * secondary check character. A return value of null means that the barcode has no check character.
		 */
		/// <summary>Gets the barcode check character or check characters.</summary>
		/// <returns> An array of single-element arrays containing the barcode select character(s). If the return value is null, this barcode does not have a
		/// a check character.</returns>
		public char[] GetCheckchars()
		{
			// ind is the number of check characters to return, and cc is the index of the first
			// one.
			int ind;
			int cc;
			if (0 != (this._spec.bdStyle & BarcodeSpec.BCS_2CHECKCHARS))
			{
				if (this._acText.Length >= 2)
				{
					// Two trailing checks: for 8 characters, positions 6 and 7.
					ind = 2;
					cc = this._acText.Length - 2;
				}
				else
				{
					ind = 0;
					cc = 0;
				}
			}
			else if (0 != (this._spec.bdStyle & BarcodeSpec.BCS_CHECKCHAR))
			{
				if (this._acText.Length > 0)
				{
					// One trailing check: for 13 characters, position 12.
					ind = 1;
					cc = this._acText.Length - 1;
				}
				else
				{
					ind = 0;
					cc = 0;
				}
			}
			else
			{
				ind = 0;
				cc = 0;
			}

			if (ind == 0)
			{
				// Null also covers text too short to hold its check characters.
				return null;
			}

			char[] ac = new char[ind];
			for (int i = 0; i < ind; i++)
			{
				ac[i] = this._acText[i + cc];
			}

			return ac;
		}

		/*
		 * GetInterCharExt
		 *
		 * Gets the width inside a character.
		 */
		/// <summary>Gets the inter-character extension of the barcode, in barcode elements ("modules").</summary>
		/// <returns>The width of the barcode's inter-character, in barcode elements ("modules").</returns>
		/// <remarks>
		/// <para>For barcode types other than continuous barcodes, the inter-character extension is the width of the space between characters.</para>
		/// <para>Because the inter-character count only applies when BCS_CONTINUOUS is set, few barcode types set this attribute.</para>
		/// </remarks>
		public int GetInterCharExt()
		{
			return this._spec.bdInterCharExt;
		}

		/*
		 * GetMargin
		 *
		 * Gets the value of the specified clear-area (margin or central gap).
		 *
		 * Returns the clear area, or 0 if the parameter passed is invalid.
		 */
		/// <summary>Gets a barcode clear area value.</summary>
		/// <param name="marginID">The BarcodeClearArea value which determines which value is retrieved.</param>
		/// <returns>One of:
		/// <list type="bullet">
		/// <item><description>The number of modules in the left quiet zone (BarcodeClearArea.Left).</description></item>
		/// <item><description>The number of modules in the top quiet zone (BarcodeClearArea.Top).</description></item>
		/// <item><description>The number of modules in the right quiet zone (BarcodeClearArea.Right).</description></item>
		/// <item><description>The number of modules in the bottom quiet zone (BarcodeClearArea.Bottom).</description></item>
		/// <item><description>The number of modules in the central gap (BarcodeClearArea.Middle).</description></item>
		/// <item><description>0, if the value doesn't match one of the BarcodeClearArea values.</description></item>
		/// </list>
		/// </returns>
		public int GetMargin(BarcodeClearArea marginID)
		{
			switch (marginID)
			{
				case BarcodeClearArea.Left:
					return this._spec.bdLeftMargin;

				case BarcodeClearArea.Top:
					return this._spec.bdTopMargin;

				case BarcodeClearArea.Right:
					return this._spec.bdRightMargin;

				case BarcodeClearArea.Bottom:
					return this._spec.bdBottomMargin;

				case BarcodeClearArea.Middle:
					return this._spec.bdCentralMargin;

				default:
					return 0;
			}
		}

		/*
		 * GetModuleNum
		 *
		 * Gets the total number of modules that this barcode needs Note: Doesn't include add-ons and/or secondary symbols.
		 */
		/// <summary>Gets the total number of barcode elements ("modules") in the entire barcode, excluding add-ons.</summary>
		/// <returns>The number of barcode elements in the barcode.</returns>
		public int GetModuleNum()
		{
			// The enumerator walks the primary symbol only, so add-ons are not counted.
			BarCharEnumerator bce = this.EnumerateBars();
			Bars b = new Bars();
			CharDef chardef = new CharDef();

			if (false == bce.NextBars(b, chardef))
			{
				return 0;
			}

			// b and chardef are reused across calls, and the total is read from b once the
			// enumerator reports no more bars. A last bar at offset 90 with width 2, a right
			// margin of 10 and a bdBarExt[0] of 1 give 90 + 2 + 10 = 102.
			while (bce.NextBars(b, chardef))
			{
			}
			
			// Right margin is added here.
			return b.GetOffset() + b.GetWidth() + _spec.bdRightMargin * _spec.bdBarExt[0];
		}

		/*
		 * GetNumBarTypes
		 *
		 * Gets the number of bar columns.
		 */
		/// <summary>Gets the number of barcode bar widths.</summary>
		/// <returns>The number of barcode bar widths.</returns>
		public int GetNumBarTypes()
		{
			return this._spec.bdBarExtNum;
		}

		/*
		 * GetNumSpaceTypes
		 *
		 * Gets the number of space columns.
		 */
		/// <summary>Gets the number of barcode space widths.</summary>
		/// <returns>The number of barcode space widths.</returns>
		public int GetNumSpaceTypes()
		{
			return this._spec.bdSpaceExtNum;
		}

		/*
		 * GetSpaceExt
		 *
		 * Gets the width of a space, in barcode elements, at a specific index.
		 */
		/// <summary>Gets the width of a space, in barcode elements ("modules"), at a specific index.</summary>
		/// <param name="iSpaceTypeInd">The index of the bar in the catalog of bars (SpaceExt[ ]).</param>
		/// <returns>The width of the space, in barcode elements ("modules").</returns>
		public int GetSpaceExt(int iSpaceTypeInd)
		{
			if (iSpaceTypeInd < 0)
			{
				return 0;
			}
			else if (iSpaceTypeInd < this._spec.bdSpaceExtNum)
			{
				return this._spec.bdSpaceExt[iSpaceTypeInd];
			}

			return 0;
		}

		/*
		 * GetSpaceExts
		 *
		 * Gets up to two space types.
		 *
		 * Speed Considerations: Calling this function once is much faster than GetSpaceExt twice. It should be used
		 * where possible.
		 *
		 * Returns the number of spaces returned.
		 */
		/// <summary>Gets the pattern values for all barcode space widths.</summary>
		/// <param name="acExts">An array of buffers receiving the pattern values of all of the barcode's spaces.</param>
		/// <param name="c">The dimension of the acExts array parameter.</param>
		/// <returns>The number of pattern values filled, from 0 to the number of space widths (bdSpaceExtNum).</returns>
		/// <exception cref="IndexOutOfRangeException">If the given array is shorter than c and the barcode has more widths.</exception>
		/// <exception cref="ArgumentNullException">If the acExts parameter is null.</exception>
		/// <remarks>
		/// <para>Most barcodes (with the exception of the interleaved and continuous barcode types) have 1 space type.</para>
		/// <para>A return value of zero means that acExts does not refer to typed memory that can be changed.</para>
		/// </remarks>
		/// <seealso cref="Calbevan.Barcodes.Codabar">Codabar</seealso>
		public int GetSpaceExts(int[] acExts, int c)
		{
			c = Math.Min(c, this._spec.bdSpaceExtNum);
			for (int i = 0; i < c; i++)
			{
				acExts[i] = this._spec.bdSpaceExt[i];
			}

			return c;
		}

		/*
		 * GetStyle
		 *
		 * Gets the style (BCS_XXX) of the barcode. Some client code will need to use this value.
		 */
		/// <summary>Gets the barcode style.</summary>
		/// <returns>The sum of zero or more barcode style constants
		/// indicating the barcode style.</returns>
		public uint GetStyle()
		{
			return this._spec.bdStyle;
		}

		/*
		 * GetText
		 *
		 * Gets the value of the barcode text in this barcode.
		 *
		 * Returns a character array containing the text. When BCS_HIDECHECKCHAR is set or only the user's data
		 * is requested, the check character(s) are left out.
		 */
		/// <summary>Gets the value of the barcode text in this barcode.</summary>
		/// <param name="bUserData">Yes, get just the user's data if BCS_HIDECHECKCHAR is set.</param>
		/// <returns>Barcode text.</returns>
		public char[] GetText(bool bUserData)
		{
			if (this._acText == null)
			{
				return null;
			}

			int textLen = this._acText.Length;

			int cc;
			// Check characters are trimmed when the type hides them or when the caller asks for
			// user data only.
			if (0 != (this._spec.bdStyle & BarcodeSpec.BCS_HIDECHECKCHAR) || bUserData)
			{
				if (0 != (this._spec.bdStyle & BarcodeSpec.BCS_2CHECKCHARS))
				{
					if (textLen >= 2)
					{
						// For 8 characters with two checks, 6 are returned.
						cc = textLen - 2;
					}
					else
					{
						// Text shorter than its check characters is returned whole.
						cc = textLen;
					}
				}
				else if (0 != (this._spec.bdStyle & BarcodeSpec.BCS_CHECKCHAR))
				{
					if (textLen > 0)
					{
						cc = textLen - 1;
					}
					else
					{
						cc = textLen;
					}
				}
				else
				{
					cc = textLen;
				}
			}
			else
			{
				cc = textLen;
			}

			if (cc == textLen)
			{
				// When nothing is trimmed, the stored array itself is returned, so the caller's
				// changes reach the symbol.
				return this._acText;
			}

			// Trimmed text is copied, so the returned array is independent of the stored one.
			char[] acCopy = new char[cc];
			Array.Copy(this._acText, acCopy, cc);

			return acCopy;
		}

		/*
		 * SetAddOnText
		 *
		 * Sets the secondary (add-on) bar code text for a barcode type that accepts add-on text (not all barcode types can have
		 * add-ons). For barcode types that have no add-on barcode, only empty text is accepted.
		 *
		 * Returns bool: true if the text was set, false if there was an error of some sort-- called with null string?, garbage in
		 * the string, etc.
		 */
		/// <summary>Sets the add-on bar code text for barcode types that can have an add-on.</summary>
		/// <param name="text">The add-on text to set.</param>
		/// <returns>
		/// <list type="bullet">
		/// <item><description><b>true</b> if the add-on text was set successfully.</description></item>
		/// <item><description><b>false</b> if the text is null or empty for a barcode type with an add-on.</description></item>
		/// <item><description><b>false</b> if any of the characters in the value parameter are invalid for the current barcode type.</description></item>
		/// <item><description><b>false</b> if the given length of value would result in an invalid barcode for the current barcode type.</description></item>
		/// </list>
		/// </returns>
		/// <seealso cref="Calbevan.Barcodes.UPCA">UPC-A</seealso>
		/// <seealso cref="Calbevan.Barcodes.EAN13">EAN-13</seealso>
		/// <seealso cref="Calbevan.Barcodes.UPCE">UPC-E</seealso>
		public bool SetAddOnText(char[] text)
		{
			int cc = (text == null) ? 0 : text.Length;

			// No pack characters, but text was still supplied?
			if (0 == (this._spec.bdStyle & BarcodeSpec.BCS_PATCHED))
			{
				// Without add-on support, only null or empty text succeeds, and nothing is stored.
				if (cc == 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			// From here on the barcode type has add-ons; empty add-on text is rejected.
			if (text == null || cc == 0)
			{
				return false;
			}

			int i;
			int j;

			// Validation: Check range of text first.
			for (i = 0; i < cc; i++)
			{
				j = 0;
				for (; j < this._spec.bdCharNum; j++)
				{
					// Comparison is case-sensitive against the add-on table, from entry 5,
					// regardless of BCS_CASESENSITIVE. No check character is computed or appended
					// here.
					if (text[i] == this._spec.bdCharset2[0][j + 5]._BCGETCHARCODE())
					{
						break;
					}
				}

				if (j >= this._spec.bdCharNum)
				{
					return false;
				}
			}

			// If the value (length) indicates a fixed-length barcode, return failure if it's too long or short.
			if (0 != (this._spec.bdStyle2 & BarcodeSpec.BCS_FIXEDLENGTH) && cc != this._spec.bdTextLen2)
			{
				// Length rules for add-on text come from bdStyle2.
				return false;
			}

			// Interleaved ADD-ON text must have an even number of text characters (2, 4, 8, 12, ... they're in pairs, e.g. "13 13 13"
			if (0 != (this._spec.bdStyle2 & BarcodeSpec.BCS_INTERLEAVED) && cc % 2 != 0)
			{
				return false;
			}

			// Need to allocate or resize buffer-- different from current length of text?
			if (this._acText2 == null || this._acText2.Length != cc)
			{
				// A buffer of the same length is reused and overwritten in place, so an array
				// returned earlier by GetAddOnText shows the new text. All validation happens
				// before this point, so a rejected call leaves the old add-on text intact.
				this._acText2 = new char[cc];
			}

			Array.Copy(text, this._acText2, cc);

			return true;
		}

		/*
		 * SetBarExt
		 *
		 * Changes the width of a bar at some index to a value (in barcode elements "modules").
		 *
		 * Returns the previous value of the bar, in barcode elements ("modules").
		 */
		/// <summary>Changes the width of a barcode bar at a specific index to a value, in barcode elements ("modules").</summary>
		/// <param name="iBarTypeInd">The index of the bar list to replace.</param>
		/// <param name="iNumModules">The new width of the bar, in barcode elements ("modules").</param>
		/// <returns>The previous width of the bar, in barcode elements ("modules").</returns>
		public int SetBarExt(int iBarTypeInd, int iNumModules)
		{
			if (iBarTypeInd < 0)
			{
				return 0;
			}

			if (iBarTypeInd >= this._spec.bdBarExtNum)
			{
				// An index of bdBarExtNum or higher also returns 0 and changes nothing.
				return 0;
			}

			int prev = this._spec.bdBarExt[iBarTypeInd];
			// The cast keeps the low eight bits, so 300 is stored as 44 and -1 as 255.
			this._spec.bdBarExt[iBarTypeInd] = (byte)iNumModules;

			return prev;
		}

		/*
		 * SetInterCharExt
		 *
		 * Changes the width inside a character.
		 *
		 * Returns the previous width.
		 */
		/// <summary>Sets the inter-character extension value, in barcode elements ("modules"), when the "continuous" style is specified.</summary>
		/// <param name="iNumModules">The new width of the inter-character extension, in barcode elements ("modules").</param>
		/// <returns>The old width of the inter-character extension, in barcode elements ("modules").</returns>
		/// <remarks>
		/// <para>For barcode types other than continuous barcodes, the inter-character extension is the width of the space between characters.</para>
		/// <para>Because the inter-character count only applies when BCS_CONTINUOUS is set, few barcode types set this attribute.</para>
		/// </remarks>
		/// <seealso cref="Calbevan.Barcodes.Code128A">Code 128</seealso>
		public int SetInterCharExt(int iNumModules)
		{
			int prev = this._spec.bdInterCharExt;
			// The value is truncated to a byte like the other setters, so 256 is stored as 0.
			this._spec.bdInterCharExt = (byte)iNumModules;

			return prev;
		}

		/*
		 * SetMargin
		 *
		 * Changes the width of the specified margin (clear area) to a value.
		 *
		 * Returns the previous value of the margin.
		 */
		/// <summary>Sets the width of a barcode clear area.</summary>
		/// <param name="marginID">The BarcodeClearArea value which determines which clear area to set.</param>
		/// <param name="iValue">The new width of the quiet zone or central clear area, in barcode elements ("modules").</param>
		/// <returns>One of:
		/// <list type="bullet">
		/// <item><description>The old number of modules in the left quiet zone (BarcodeClearArea.Left).</description></item>
		/// <item><description>The old number of modules in the top quiet zone (BarcodeClearArea.Top).</description></item>
		/// <item><description>The old number of modules in the right quiet zone (BarcodeClearArea.Right).</description></item>
		/// <item><description>The old number of modules in the bottom quiet zone (BarcodeClearArea.Bottom).</description></item>
		/// <item><description>The old number of modules in the central gap (BarcodeClearArea.Middle).</description></item>
		/// <item><description>0, if &quot;marginID&quot; doesn't match one of the BarcodeClearArea values.</description></item>
		/// </list>
		/// </returns>
		/// <seealso cref="Calbevan.Barcodes.Codabar">Codabar</seealso>
		public int SetMargin(BarcodeClearArea marginID, int iValue)
		{
			int prev;

			switch (marginID)
			{
				case BarcodeClearArea.Left:
				{
					prev = this._spec.bdLeftMargin;
					// Each case stores iValue truncated to a byte (260 becomes 4) and returns the
					// previous width.
					this._spec.bdLeftMargin = (byte)iValue;

					return prev;
				}

				case BarcodeClearArea.Top:
				{
					prev = this._spec.bdTopMargin;
					this._spec.bdTopMargin = (byte)iValue;

					return prev;
				}

				case BarcodeClearArea.Right:
				{
					prev = this._spec.bdRightMargin;
					this._spec.bdRightMargin = (byte)iValue;

					return prev;
				}

				case BarcodeClearArea.Bottom:
				{
					prev = this._spec.bdBottomMargin;
					this._spec.bdBottomMargin = (byte)iValue;

					return prev;
				}

				case BarcodeClearArea.Middle:
				{
					prev = this._spec.bdCentralMargin;
					this._spec.bdCentralMargin = (byte)iValue;

					return prev;
				}

				default:
					// An unknown marginID changes nothing and returns 0.
					return 0;
			}
		}

		/*
		 * SetSpaceExt
		 *
		 * Changes the width of a space at some index to a value (in barcode elements "modules").
		 *
		 * Returns the previous value of the space, in barcode elements ("modules").
		 */
		/// <summary>Changes the width of a barcode space at a specific index to a value, in barcode elements ("modules").</summary>
		/// <param name="iSpaceTypeInd">The index of the bar list to replace.</param>
		/// <param name="iNumModules">The new width of the space, in barcode elements ("modules").</param>
		/// <returns>The previous width of the space, in barcode elements ("modules").</returns>
		public int SetSpaceExt(int iSpaceTypeInd, int iNumModules)
		{
			if (iSpaceTypeInd < 0)
			{
				return 0;
			}

			if (iSpaceTypeInd >= this._spec.bdSpaceExtNum)
			{
				return 0;
			}

			int prev = this._spec.bdSpaceExt[iSpaceTypeInd];
			// Truncated to a byte as in SetBarExt.
			this._spec.bdSpaceExt[iSpaceTypeInd] = (byte)iNumModules;

			return prev;
		}

		/*
		 * SetText
		 *
		 * Sets the barcode text for this barcode.
		 *
		 * Returns bool: true if the text was set, false if there was an error of some sort-- called with null string?
		 */
		/// <summary>Sets the barcode text for this barcode.</summary>
		/// <param name="text">The text to set; if null, the current text is unaffected and no exception is raised.</param>
		/// <returns>
		/// <list type="bullet">
		/// <item><description><b>true</b> if the text was set successfully.</description></item>
		/// <item><description><b>false</b> if the text is null or not valid for the current barcode type.</description></item>
		/// </list>
		/// </returns>
		public bool SetText(char[] text)
		{
			if (text == null)
			{
				return false;
			}

			// The whole array is validated. On success ValidateData supplies a new array, possibly
			// with a check character appended, which replaces the stored text.
			char[] acNewValue = this._spec.ValidateData(text, text.Length);
			if (acNewValue != null)
			{
				this._acText = acNewValue;
			}

			// On rejection the previous text stays in place.
			if (acNewValue == null)
			{
				return false;
			}

			return true;
		}
	}
}
