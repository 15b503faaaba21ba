/*
 * Turns the main text and, for patched symbols, a second add-on text into a sequence of character
 * definitions, one item per NextBars call, each placed at a running pixel offset. Each call uses
 * the spec's style flags and the enumerator's state to choose the next item: a start, second
 * start, central, stop or separator character, a regular character, or an interleaved pair. It
 * then sums that item's bar and space widths and passes the offset, width and style to
 * Bars.SetAll. The character count, the special-character flags and the next offset carry over
 * from one call to the next. When the main text ends and the spec is patched, it switches to the
 * add-on text, resets the counters and continues after a central margin; a false return means
 * nothing is left.
 */
namespace Calbevan.Barcodes
{
	/// Walks the text of a barcode symbol and yields the bars of one
	/// character at a time, inserting the special characters the symbology needs.
	internal class BarCharEnumerator
	{
		// Indices passed to CalcCharDef / CalcCharDef2 for the special characters.
		private const int StartCharIndex = -1;
		private const int CentralCharIndex = -2;
		private const int StopCharIndex = -3;
		private const int SeparatorCharIndex = -4;
		private const int SecondStartCharIndex = -5;

		private char[]	 _acText;
		private char[]	 _acText2;
		/// <summary>
		/// False while the main text is emitted; set once, when a patched symbol switches to the
		/// add-on text.
		/// </summary>
		private bool _bInAddOn;
		/// <summary>
		/// Set after the second start character is emitted so it is produced only once per section.
		/// </summary>
		private bool _bPrev2ndStartChar;
		/// <summary>
		/// True when the last item was a special character; it keeps two special characters from
		/// following each other and, with _cPrevChars, tells whether the section has emitted
		/// anything yet.
		/// </summary>
		private bool _bPrevSpecialChar;
		/// <summary>
		/// Index in the current text of the next character to encode; it advances by one, by two
		/// for an interleaved pair, or past characters that cannot be encoded.
		/// </summary>
		private int _cPrevChars;
		/// <summary>
		/// Pixel offset where the next item begins, accumulated across calls.
		/// </summary>
		private int _nmPrev;
		private BarcodeSpec				_spec;

		public BarCharEnumerator(BarcodeSymbol barcodeSymbol)
		{
			_spec = barcodeSymbol._spec;
			_acText = barcodeSymbol._acText;
			_acText2 = barcodeSymbol._acText2;

			_cPrevChars = 0;
			// The left margin is counted in narrow-bar widths: a margin of 10 with bdBarExt[0] of
			// 2 puts the first item at pixel 20.
			_nmPrev = _spec.bdLeftMargin * _spec.bdBarExt[0];
			_bPrevSpecialChar = false;
			_bPrev2ndStartChar = false;
			_bInAddOn = false;
		}

		public bool NextBars(Bars bars, CharDef charDefBuffer)
		{
			if(_acText == null || _acText.Length == 0)
			{
				return false;
			}
			// A patched symbol needs both texts; an empty add-on text ends enumeration before any
			// main bars are produced.
			if((_spec.bdStyle & BarcodeSpec.BCS_PATCHED) != 0)
			{
				if(_acText2 == null || _acText2.Length == 0)
				{
					return false;
				}
			}

			uint style;
			// For a non-continuous section, an inter-character gap precedes every item except the
			// first one of that section.
			if(!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCS_CONTINUOUS) == 0
				|| _bInAddOn && (_spec.bdStyle2 & BarcodeSpec.BCS_CONTINUOUS) == 0)
			{
				if(_cPrevChars > 0 || _bPrevSpecialChar)
				{
					// inter-char space
					_nmPrev += _spec.bdInterCharExt;
				}
			}

			if(!_bInAddOn)
			{
				style = Bars.BMSETMAIN;
				// normal mode
				if(_cPrevChars == 0 && !_bPrevSpecialChar)
				{
					// begin bar-code
					style |= Bars.BMSETBEGIN;
				}
			}
			else
			{
				style = Bars.BMSETADDON;
				// add-on mode
				if(_cPrevChars == 0 && !_bPrevSpecialChar)
				{
					// begin add-on bar-code
					style |= Bars.BMSETBEGINA;
				}
			}

			// Regular characters are written into the caller's buffer; the special-character
			// branches replace charDef with the result of CalcCharDef or CalcCharDef2.
			CharDef charDef = charDefBuffer;

			if(_cPrevChars == 0)
			{
				// start char...
				if((!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCS_2STARTCHARS) != 0)
					|| (_bInAddOn && (_spec.bdStyle2 & BarcodeSpec.BCS_2STARTCHARS) != 0))
				{
					// must add second start char...
					if(_bPrevSpecialChar && !_bPrev2ndStartChar)
					{
						if(!_bInAddOn)
						{
							charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, SecondStartCharIndex);
							if((_spec.bdStyle & BarcodeSpec.BCS_2BARHEIGHTS) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLB_STARTCHAR) != 0)
							{
										// Draw bars long.
								style |= Bars.BMSETLONGBAR;
							}
						}
						else
						{
							charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, SecondStartCharIndex);
						}
						_bPrevSpecialChar = true;
						_bPrev2ndStartChar = true;
						goto MeasureChar;
					}
				}
			}
			// general char...
			if(_cPrevChars != 0 || ((_bInAddOn || (_spec.bdStyle & BarcodeSpec.BCS_STARTCHAR) == 0) && (!_bInAddOn || (_spec.bdStyle2 & BarcodeSpec.BCS_STARTCHAR) == 0)) || _bPrevSpecialChar)
			{
				// The central character is emitted only in the main section, when the count
				// reaches bdCentralCharInd and the last item was not special; the character at
				// that index follows on the next call.
				if((!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCS_CENTRALCHAR) != 0 && _cPrevChars == _spec.bdCentralCharInd) && !_bPrevSpecialChar)
				{
					// must add central char...
					if(_bInAddOn)
					{
						charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, CentralCharIndex);
					}
					else
					{
						charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, CentralCharIndex);
						if((_spec.bdStyle & BarcodeSpec.BCS_2BARHEIGHTS) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLB_CENTRALCHAR) != 0)
						{
									// Draw bars long.
							style |= Bars.BMSETLONGBAR;
						}
					}
					_bPrevSpecialChar = true;
				}
				else
				{
					// The stop character is emitted once every character of the current text has
					// been consumed.
					if(((!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCS_STOPCHAR) != 0) && _cPrevChars == _acText.Length) && !_bPrevSpecialChar || ((_bInAddOn && (_spec.bdStyle2 & BarcodeSpec.BCS_STOPCHAR) != 0) && _cPrevChars == _acText2.Length) && !_bPrevSpecialChar)
					{
						// must add stop char...
						if(_bInAddOn)
						{
							charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, StopCharIndex);
						}
						else
						{
							charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, StopCharIndex);
							if((_spec.bdStyle & BarcodeSpec.BCS_2BARHEIGHTS) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLB_STOPCHAR) != 0)
							{
										// Draw bars long.
								style |= Bars.BMSETLONGBAR;
							}
						}

						_bPrevSpecialChar = true;
					}
					else
					{
						// A separator goes between regular characters only, never after the last
						// one, because a separator only follows a regular character and only while
						// characters remain.
						if(((!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCS_SEPCHAR) != 0)
							|| (_bInAddOn && (_spec.bdStyle2 & BarcodeSpec.BCS_SEPCHAR) != 0))
							&& !_bPrevSpecialChar
							&& !((_bInAddOn || _cPrevChars >= _acText.Length)
							&& (!_bInAddOn || _cPrevChars >= _acText2.Length)))
						{
// must add separator...
							if(_bInAddOn)
							{
								charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, SeparatorCharIndex);
							}
							else
							{
								charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, SeparatorCharIndex);
							}
							_bPrevSpecialChar = true;
						}
						else
						{
							// The single-character path is used when the text is exhausted or the
							// section is not interleaved; otherwise characters are emitted in
							// pairs.
							if((_bInAddOn || _cPrevChars >= _acText.Length) && (!_bInAddOn || _cPrevChars >= _acText2.Length) || (_bInAddOn || (_spec.bdStyle & BarcodeSpec.BCS_INTERLEAVED) == 0) && (!_bInAddOn || (_spec.bdStyle2 & BarcodeSpec.BCS_INTERLEAVED) == 0))
							{
// must add next character...
								if(_bInAddOn || _cPrevChars >= _acText.Length)
								{
									if(!_bInAddOn || _cPrevChars >= _acText2.Length)
									{
										// At the end of the main text, a non-patched symbol
										// finishes; the end of the add-on text also finishes.
										if(_bInAddOn || (_spec.bdStyle & BarcodeSpec.BCS_PATCHED) == 0)
										{
											return false;
										}

										_bInAddOn = true;
										_cPrevChars = 0;
										_bPrevSpecialChar = false;
										_bPrev2ndStartChar = false;
										// The central margin between main and add-on is counted in
										// narrow-bar widths; the recursive call then emits the
										// add-on's first item.
										_nmPrev += _spec.bdCentralMargin * _spec.bdBarExt[0];
										return NextBars(bars, charDefBuffer);
									}
								}
								CharDef recCharDef = null;
								int nextChar;
								if(_bInAddOn)
								{
									// Characters that CalcCharDef2 cannot encode are skipped; the
									// loop stops at the first one it can encode.
									for(nextChar = _cPrevChars; nextChar < _acText2.Length; nextChar++)
									{
										recCharDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, nextChar);
										if(recCharDef != null)
										{
											break;
										}
									}
								}
								else
								{
									for(nextChar = _cPrevChars; nextChar < _acText.Length; nextChar++)
									{
										recCharDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, nextChar);
										if(recCharDef != null)
										{
											break;
										}
									}
									// The long-bar flag marks the first character of the main
									// text, or the character found at the last index.
									if(_cPrevChars == 0 && (_spec.bdStyle & BarcodeSpec.BCS_2BARHEIGHTS) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLB_FIRSTCHAR) != 0)
									{
													// Draw bars long.
										style |= Bars.BMSETLONGBAR;
									}
									else if(nextChar == _acText.Length - 1 && (_spec.bdStyle & BarcodeSpec.BCS_2BARHEIGHTS) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLB_LASTCHAR) != 0)
									{
													// Draw bars long.
										style |= Bars.BMSETLONGBAR;
									}
								}
								// When nothing remaining can be encoded, nextChar equals the text
								// length, so the recursive call reaches the end-of-text handling
								// (stop character, add-on switch or false).
								if(recCharDef == null)
								{
											// can't recognize the char...
									_cPrevChars = nextChar;
									return NextBars(bars, charDefBuffer);
								}

								_cPrevChars = nextChar + 1;
								charDef = charDefBuffer;
								// CopyFrom fills the caller's buffer from the definition that was
								// found, and then its stripe count is set to bdCharBitNum.
								charDef.CopyFrom(recCharDef);
// only normal code..
								charDef._BCSETNUMSTRIPE(_spec.bdCharBitNum);
								_bPrevSpecialChar = false;
							}
							else
							{
// must add interleaved pair...
								CharDef recCharDef2;
								CharDef recCharDef3;
								if(_bInAddOn)
								{
									recCharDef2 = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, _cPrevChars);
									recCharDef3 = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, _cPrevChars + 1);
								}
								else
								{
									recCharDef2 = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, _cPrevChars);
									recCharDef3 = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, _cPrevChars + 1);
								}
								// If either lookup of the pair gives null, one character is
								// skipped and the choice is made again.
								if(recCharDef2 == null || recCharDef3 == null)
								{
											// can't recognize the char, or it has no partner...
									_cPrevChars++;
									return NextBars(bars, charDefBuffer);
								}
								// The pair takes the first character's code, and its stripe count
								// is twice bdCharBitNum. With 5 bits, stripes 0,2,4,6,8 come from
								// the first character and stripes 1,3,5,7,9 come from the second
								// character after conversion to spaces.
								charDef.SetCharCode(recCharDef2.GetCharCode());
								charDef._BCSETNUMSTRIPE(_spec.bdCharBitNum << 1);
								charDef.SetStripes(0u);
								for(int nextChar = 0; nextChar < _spec.bdCharBitNum; nextChar++)
								{
									uint stripe = recCharDef3.BCGETSTRIPE(nextChar);
									stripe = CharDef._BCTURNSTRIPETOSPACE(stripe);
									charDef._BCSETSTRIPE(nextChar * 2 + 1, stripe);
									stripe = recCharDef2.BCGETSTRIPE(nextChar);
									charDef._BCSETSTRIPE(nextChar * 2, stripe);
								}

								_cPrevChars += 2;
								_bPrevSpecialChar = false;
							}
						}
					}
				}
			}
			else
			{
				// must add start char...
				if(_bInAddOn)
				{
					charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, StartCharIndex);
				}
				else
				{
					charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, StartCharIndex);
					if((_spec.bdStyle & BarcodeSpec.BCS_2BARHEIGHTS) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLB_STARTCHAR) != 0)
					{
								// Draw bars long.
						style |= Bars.BMSETLONGBAR;
					}
				}
				_bPrevSpecialChar = true;
			}
MeasureChar:
			int nM = _nmPrev;
			int nA = 0;
			for(int nS = 0; nS < charDef.BCGETNUMSTRIPE(); nS++)
			{
				// for all stripes...
				uint stripe = charDef.BCGETSTRIPE(nS);
				if(CharDef.BCSTRIPEISBAR(stripe))
				{
					if((_spec.bdStyle & BarcodeSpec.BCS_1WIDTH2HEIGHTS) == 0)
					{
						nA += _spec.bdBarExt[CharDef.BCSTRIPEWTHIND(stripe)];
					}
					else
					{
// BCS_1WIDTH2HEIGHTS -> always width index 0
						nA += _spec.bdBarExt[0];
					}
				}
				else
				{
					if((_spec.bdStyle & BarcodeSpec.BCS_1WIDTH2HEIGHTS) == 0)
					{
						nA += _spec.bdSpaceExt[CharDef.BCSTRIPEWTHIND(stripe)];
					}
					else
					{
// BCS_1WIDTH2HEIGHTS -> always width index 0
						nA += _spec.bdSpaceExt[0];
					}
				}
			}
			// Moving the offset past this item puts the next call's item, after any
			// inter-character gap, right after it.
			_nmPrev = nM + nA;
			bars.SetAll(charDef, nM, nA, style);
			return true;
		}
	}
}
