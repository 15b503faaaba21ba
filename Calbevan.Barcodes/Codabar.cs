/*
 * Describes the Codabar symbology as a BarcodeSpec. The constructor fills the layout fields and
 * points the first charset at a static table whose pattern words are packed by _BCMCAB.
 * CalcCharDef turns one input character into an entry of that table, or null when none fits.
 */
namespace Calbevan.Barcodes
{
	class Codabar: BarcodeSpec
	{
		public Codabar()
		{
			bdType = BarcodeType.CODABAR;
			bdTypeName = "Codabar";
			bdStyle = 0;
			bdLongBars = 0;
			bdCharBitNum = 7;
			bdCharNum = 24;
			bdTextLen = 0;
			bdCentralCharInd = 0;
			bdBarExtNum = 2;
			bdBarExt = new byte[] { 1, 3, 0, 0 };
			bdSpaceExtNum = 2;
			bdSpaceExt = new byte[] { 1, 3, 0, 0 };
			bdInterCharExt = 2;
			bdLeftMargin = 10;
			bdTopMargin = 1;
			bdRightMargin = 10;
			bdBottomMargin = 1;
			bdCentralMargin = 0;
			bdCharset = new CharDef[][] { _chardef_codabar, null, null };
			bdCharsetSel = null;
			bdStyle2 = 0;
			bdTextLen2 = 0;
			bdCharset2 = null;
			bdCharsetSel2 = null;
		}

		/// <summary>
		/// Packs two nibbles into one word: bits 0, 4, 8 and 12 are always set, bits of a land at
		/// 1, 5, 9 and 13, and bits of b land at 3, 7 and 11. For example, (0x1, 0x1) gives 0x111B.
		/// </summary>
		private static uint _BCMCAB(uint a, uint b)
		{
			return ((a & 0x00000001) << 1) | 0x00000001
				| ((b & 0x00000001) << 3)
				| ((a & 0x00000002) << 4) | 0x00000010
				| ((b & 0x00000002) << 6)
				| ((a & 0x00000004) << 7) | 0x00000100
				| ((b & 0x00000004) << 9)
				| ((a & 0x00000008) << 10) | 0x00001000;
		}

		/// <summary>
		/// CalcCharDef relies on this index layout: five empty slots, digits at 5–14, a–d at 15–18,
		/// punctuation at 19–24, then t, n, * and e reusing the a–d patterns.
		/// </summary>
		static CharDef[] _chardef_codabar = new CharDef[] {
			new CharDef(0, 0),
			new CharDef(0, 0),
			new CharDef(0, 0),
			new CharDef(0, 0),
			new CharDef(0, 0),
			new CharDef('0', _BCMCAB(0x1, 0x1)),
			new CharDef('1', _BCMCAB(0x2, 0x1)),
			new CharDef('2', _BCMCAB(0x1, 0x2)),
			new CharDef('3', _BCMCAB(0x8, 0x4)),
			new CharDef('4', _BCMCAB(0x4, 0x1)),
			new CharDef('5', _BCMCAB(0x8, 0x1)),
			new CharDef('6', _BCMCAB(0x1, 0x4)),
			new CharDef('7', _BCMCAB(0x2, 0x4)),
			new CharDef('8', _BCMCAB(0x4, 0x4)),
			new CharDef('9', _BCMCAB(0x8, 0x2)),
			new CharDef('a', _BCMCAB(0x4, 0x3)),
			new CharDef('b', _BCMCAB(0x1, 0x6)),
			new CharDef('c', _BCMCAB(0x1, 0x3)),
			new CharDef('d', _BCMCAB(0x2, 0x3)),
			new CharDef('-', _BCMCAB(0x2, 0x2)),
			new CharDef('$', _BCMCAB(0x4, 0x2)),
			new CharDef(':', _BCMCAB(0xb, 0x0)),
			new CharDef('/', _BCMCAB(0xd, 0x0)),
			new CharDef('.', _BCMCAB(0xe, 0x0)),
			new CharDef('+', _BCMCAB(0x7, 0x0)),
			new CharDef('t', _BCMCAB(0x4, 0x3)),
			new CharDef('n', _BCMCAB(0x1, 0x6)),
			new CharDef('*', _BCMCAB(0x1, 0x3)),
			new CharDef('e', _BCMCAB(0x2, 0x3)),
			};
		public override CharDef CalcCharDef(CharDef[][] aaABC, byte[] aCharsetSel, char[] text, int ind)
		{
			if(ind<0 || ind>=text.Length)return null;
			char ch=text[ind];
			// Digits index the table directly, so '7' yields entry 12.
			if(ch>='0' && ch<='9'){
				return aaABC[0][ch-'0'+5];
			}else if(ch>='A' && ch<='D'){
				ch+=(char)('a'-'A');
			}
			// The aliases fold onto a–d, so entries 25–28 are never returned here.
			switch(ch){
				case 'T':
				case 't':
					ch='a';
					break;
				case 'N':
				case 'n':
					ch='b';
					break;
				case '*':
					ch='c';
					break;
				case 'E':
				case 'e':
					ch='d';
					break;
			}
			if(ch>='a' && ch<='d'){
				return aaABC[0][ch-'a'+15];
			}
			// Only the punctuation slots are scanned, and any other character yields null.
			for(int i=19; i<=24; i++){
				if(aaABC[0][i]._BCGETCHARCODE()==ch){
					return aaABC[0][i];
				}
			}
			return null;
		}
	}
}
