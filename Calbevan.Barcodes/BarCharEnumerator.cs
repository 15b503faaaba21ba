namespace Calbevan.Barcodes
{
	/// Walks the text of a barcode symbol and yields the bars of one
	/// character at a time, inserting the special characters the symbology needs.
	internal class BarCharEnumerator
	{
		private const uint StyleStartChar = 8;
		private const int StartCharIndex = -1;
		private const int LongBarCentral = 4;

		private char[]	 _acText;
		private char[]	 _acText2;
		private bool _bInAddOn;
		private bool _bPrev2ndStartChar;
		private bool _bPrevSpecialChar;
		private int _cPrevChars;
		private int _nmPrev;
		private BarcodeSpec				_spec;

		public BarCharEnumerator(BarcodeSymbol barcodeSymbol)
		{
			_spec = barcodeSymbol._spec;
			_acText = barcodeSymbol._acText;
			_acText2 = barcodeSymbol._acText2;

			_cPrevChars = 0;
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
			if((_spec.bdStyle & BarcodeSpec.BCSETADDON) != 0)
			{
				if(_acText2 == null || _acText2.Length == 0)
				{
					return false;
				}
			}

			uint style;
			if(!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCSETMULTIW) == 0
				|| _bInAddOn && (_spec.bdStyle2 & BarcodeSpec.BCSETMULTIW) == 0)
			{
				if(_cPrevChars > 0 || _bPrevSpecialChar)
				{
					// inter-char space
					_nmPrev += _spec.bdInterCharExt;
				}
			}

			if(!_bInAddOn)
			{
				style = Bars.BMSETSTYLE0;
				// normal mode
				if(_cPrevChars == 0 && !_bPrevSpecialChar)
				{
					// begin bar-code
					style |= Bars.BMSETBEGIN;
				}
			}
			else
			{
				style = Bars.BMSETSTYLE1;
				// add-on mode
				if(_cPrevChars == 0 && !_bPrevSpecialChar)
				{
					// begin add-on bar-code
					style |= Bars.BMSETBEGINA;
				}
			}

			CharDef charDef = charDefBuffer;

			if(_cPrevChars == 0)
			{
				// start char...
				if((!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCSETCONTROL) != 0)
					|| (_bInAddOn && (_spec.bdStyle2 & BarcodeSpec.BCSETCONTROL) != 0))
				{
					// must add second start char...
					if(_bPrevSpecialChar && !_bPrev2ndStartChar)
					{
						if(!_bInAddOn)
						{
							charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, BarcodeSpec.BCSETEC11);
							if((_spec.bdStyle & BarcodeSpec.BCSETUPCELONG) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLONGBARLEFT) != 0)
							{
										// Draw bars long.
								style |= Bars.BMSETLONGBAR;
							}
						}
						else
						{
							charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, BarcodeSpec.BCSETEC11);
						}
						_bPrevSpecialChar = true;
						_bPrev2ndStartChar = true;
						goto STEP1;
					}
				}
			}
			// general char...
			if(_cPrevChars != 0 || ((_bInAddOn || (_spec.bdStyle & StyleStartChar) == 0) && (!_bInAddOn || (_spec.bdStyle2 & StyleStartChar) == 0)) || _bPrevSpecialChar)
			{
				if((!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCSETCENTRAL) != 0 && _cPrevChars == _spec.bdCentralCharInd) && !_bPrevSpecialChar)
				{
					// must add central char...
					if(_bInAddOn)
					{
						charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, BarcodeSpec.BCSETEC3);
					}
					else
					{
						charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, BarcodeSpec.BCSETEC3);
						if((_spec.bdStyle & BarcodeSpec.BCSETUPCELONG) != 0 && (_spec.bdLongBars & LongBarCentral) != 0)
						{
									// Draw bars long.
							style |= Bars.BMSETLONGBAR;
						}
					}
					_bPrevSpecialChar = true;
				}
				else
				{
					if(((!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCSETCHECKL) != 0) && _cPrevChars == _acText.Length) && !_bPrevSpecialChar || ((_bInAddOn && (_spec.bdStyle2 & BarcodeSpec.BCSETCHECKL) != 0) && _cPrevChars == _acText2.Length) && !_bPrevSpecialChar)
					{
						// must add LEFT-checker...
						if(_bInAddOn)
						{
							charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, BarcodeSpec.BCSETEC4);
						}
						else
						{
							charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, BarcodeSpec.BCSETEC4);
							if((_spec.bdStyle & BarcodeSpec.BCSETUPCELONG) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLONGBARLCHECK) != 0)
							{
										// Draw bars long.
								style |= Bars.BMSETLONGBAR;
							}
						}

						_bPrevSpecialChar = true;
					}
					else
					{
						if(((!_bInAddOn && (_spec.bdStyle & BarcodeSpec.BCSETDBEGIN) != 0)
							|| (_bInAddOn && (_spec.bdStyle2 & BarcodeSpec.BCSETDBEGIN) != 0))
							&& !_bPrevSpecialChar
							&& !((_bInAddOn || _cPrevChars >= _acText.Length)
							&& (!_bInAddOn || _cPrevChars >= _acText2.Length)))
						{
// must add RIGT-begin...
							if(_bInAddOn)
							{
								charDef = _spec.CalcCharDef2(_spec.bdCharset2, _spec.bdCharsetSel2, _acText2, BarcodeSpec.BCSETEC5);
							}
							else
							{
								charDef = _spec.CalcCharDef(_spec.bdCharset, _spec.bdCharsetSel, _acText, BarcodeSpec.BCSETEC5);
							}
							_bPrevSpecialChar = true;
						}
						else
						{
							if((_bInAddOn || _cPrevChars >= _acText.Length) && (!_bInAddOn || _cPrevChars >= _acText2.Length) || (_bInAddOn || (_spec.bdStyle & BarcodeSpec.BCSETDCONTINUE) == 0) && (!_bInAddOn || (_spec.bdStyle2 & BarcodeSpec.BCSETDCONTINUE) == 0))
							{
// must add NEXT-charcter...
								if(_bInAddOn || _cPrevChars >= _acText.Length)
								{
									if(!_bInAddOn || _cPrevChars >= _acText2.Length)
									{
										if(_bInAddOn || (_spec.bdStyle & BarcodeSpec.BCSETADDON) == 0)
										{
											return false;
										}

										_bInAddOn = true;
										_cPrevChars = 0;
										_bPrevSpecialChar = false;
										_bPrev2ndStartChar = false;
										_nmPrev += _spec.bdCentralMargin * _spec.bdBarExt[0];
										return NextBars(bars, charDefBuffer);
									}
								}
								CharDef recCharDef = null;
								int nextChar;
								if(_bInAddOn)
								{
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
									if(_cPrevChars == 0 && (_spec.bdStyle & BarcodeSpec.BCSETUPCELONG) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLONGBARRIGHTF) != 0)
									{
													// Draw bars long.
										style |= Bars.BMSETLONGBAR;
									}
									else if(nextChar == _acText.Length - 1 && (_spec.bdStyle & BarcodeSpec.BCSETUPCELONG) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLONGBARRIGHTL) != 0)
									{
													// Draw bars long.
										style |= Bars.BMSETLONGBAR;
									}
								}
								if(recCharDef == null)
								{
											// can't recognize the char...
									_cPrevChars = nextChar;
									return NextBars(bars, charDefBuffer);
								}

								_cPrevChars = nextChar + 1;
								charDef = charDefBuffer;
								charDef.CopyFrom(recCharDef);
// only normal code..
								charDef._BCSETNUMSTRIPE(_spec.bdCharBitNum);
								_bPrevSpecialChar = false;
							}
							else
							{
// must add CONTINUE-character...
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
								if(recCharDef2 == null || recCharDef3 == null)
								{
											// can't recognize the char, or it has no partner...
									_cPrevChars++;
									return NextBars(bars, charDefBuffer);
								}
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
					if((_spec.bdStyle & BarcodeSpec.BCSETUPCELONG) != 0 && (_spec.bdLongBars & BarcodeSpec.BCLONGBARLEFT) != 0)
					{
								// Draw bars long.
						style |= Bars.BMSETLONGBAR;
					}
				}
				_bPrevSpecialChar = true;
			}
STEP1:
			int nM = _nmPrev;
			int nA = 0;
			for(int nS = 0; nS < charDef.BCGETNUMSTRIPE(); nS++)
			{
				// for all stripes...
				uint stripe = charDef.BCGETSTRIPE(nS);
				if(CharDef.BCSTRIPEISBAR(stripe))
				{
					if((_spec.bdStyle & BarcodeSpec.BCSETBAREQUAL) == 0)
					{
						nA += _spec.bdBarExt[CharDef.BCSTRIPEWTHIND(stripe)];
					}
					else
					{
// "BCSETBAREQUAL" -> always "1" width
						nA += _spec.bdBarExt[0];
					}
				}
				else
				{
					if((_spec.bdStyle & BarcodeSpec.BCSETBAREQUAL) == 0)
					{
						nA += _spec.bdSpaceExt[CharDef.BCSTRIPEWTHIND(stripe)];
					}
					else
					{
// "BCSETBAREQUAL" -> always "1" width
						nA += _spec.bdSpaceExt[0];
					}
				}
			}
			_nmPrev = nM + nA;
			bars.SetAll(charDef, nM, nA, style);
			return true;
		}
	}
}
