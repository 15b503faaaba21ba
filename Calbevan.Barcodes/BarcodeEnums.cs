using System;
using System.Windows.Forms;
using System.Web.UI;
using System.Drawing.Design;

namespace Calbevan.Barcodes
{
	#region Constants

	/// <summary>
	/// Specify how invalid data generates barcode
	/// </summary>
	[Serializable]
	public enum InvalidDataAction
	{
		/// <summary>
		/// Nothing will be drawn if data is not valid.
		/// </summary>
		DisplayNone,
		/// <summary>
		/// Only text data will be drawned, other barcode stripes and text won't be drawned
		/// if data is not valid. 
		/// </summary>
		DisplayTextOnly,
		/// <summary>
		/// Barcode with default data but same orientation and stripe widths is drawned
		/// If data is not valid.
		/// </summary>
		DisplayDefaultBarcode,
		/// <summary>
		/// Text with "Invalid" is drawned if data is not valid. @"Invalid" should be localized.
		/// </summary>
		DisplayInvalid
	}

	/// <summary>
	/// Specify the position of text
	/// </summary>
	[Serializable]
	public enum BarcodeTextPosition
	{
		/// <summary>
		/// Text at top of the barcode
		/// </summary>
		Above,
		/// <summary>
		/// Text at bottom of the barcode
		/// </summary>
		Below,
		/// <summary>
		/// Text is not shown
		/// </summary>
		NotShown
	}

	/// <summary>
	/// Specify barcode formula type
	/// </summary>
	[Serializable]
	public enum BarcodeType
	{
		/// <summary>
		/// The explicit numbers are what a serialized value stores, so renumbering a member changes
		/// how persisted values read back. The range has gaps: 30, 32 to 45 and 47 to 51 are
		/// unused. Do not treat the values as a dense range or use them as an array index.
		/// </summary>
		EAN13				 = 1,
		EAN8				 = 2,
		UPCA				 = 3,
		CODE39CHECK  = 4,
		CODABAR				 = 5,
		CODE39				 = 6,
		C2OF5				 = 7,
		INTERLEAVED2OF5  = 8,
		UPCE				 = 9,
		
		/// <summary>
		/// Values 10 to 17 pair each of EAN13, EAN8, UPCA and UPCE with a _2 and then a _5 suffix,
		/// in the same order as values 1, 2, 3 and 9.
		/// </summary>
		EAN13_2 			 = 10,
		EAN13_5 			 = 11,
		EAN8_2  			 = 12,
		EAN8_5  			 = 13,
		UPCA_2  			 = 14,
		UPCA_5  			 = 15,
		UPCE_2  			 = 16,
		UPCE_5  			 = 17,
		EAN128A				 = 18,
		EAN128B				 = 19,
		EAN128C				 = 20,
		CODE93				 = 21,
		POSTNET              = 22,
		CODE128A = 23,
		CODE128B = 24,
		CODE128C = 25,
		/// <summary>
		/// The four suffixed MSIPLESSEY members sit at 26 to 29, apart from plain MSIPLESSEY at 52,
		/// so code that groups them cannot rely on one numeric range.
		/// </summary>
		MSIPLESSEYCHECK10    = 26,
		MSIPLESSEYCHECK1010  = 27,
		MSIPLESSEYCHECK11    = 28,
		MSIPLESSEYCHECK1110  = 29,
		ROYALMAIL			= 31,
		PLANET = 46,
		MSIPLESSEY = 52,

	}

	/// <summary>
	/// Some settings of barcode, read-only.
	/// </summary>
	[Serializable]
	[Flags]
	public enum BarcodeCharacteristics : uint
	{
		/// <summary>
		/// Symbol has add-on type bars
		/// </summary>
		HasAddOn			 = 1,
	}

	/// <summary>
	/// Some style of bar, such as UPC bar style
	/// This is read-only.
	/// </summary>
	[Serializable]
	[Flags]
	public enum BarcodeBarStyles : uint
	{
		/// <summary>
		/// Each value is a distinct power of two, so styles can be combined with | and tested with
		/// &amp;. Bits 1, 2 and 4 are left unused, and zero means no style.
		/// </summary>
		AddOnBar			  = 8,
		LongBar				  = 16,
		LowerBar			  = 32,
		HigherBar			  = 64,
	}
	
	/// <summary>
	/// The area selection to clear the barcode background
	/// </summary>
	[Serializable]
	public enum BarcodeClearArea
	{
		/// <summary>
		/// left
		/// </summary>
		Left = 1,
		/// <summary>
		/// top
		/// </summary>
		Top = 2,
		/// <summary>
		/// right
		/// </summary>
		Right = 3,
		/// <summary>
		/// bottom
		/// </summary>
		Bottom = 4,
		/// <summary>
		/// middle
		/// </summary>
		Middle = 5
	}


	/// <summary>
	/// Bitmask of drawing options
	/// </summary>
	[Serializable]
	[Flags]
	public enum BarcodeDrawFlags : ulong
	{
		/// <summary>
		/// align left of the barcode with the left specified in bounds
		/// </summary>
		Left = 0x1L,
		/// <summary>
		/// align right of the barcode with the right specified in bounds
		/// </summary>
		Right = 0x2L,
		/// <summary>
		/// align center of the barcode with the center specified in bounds
		/// </summary>
		Center = 0x4L,
		/// <summary>
		/// don't paint background
		/// </summary>
		NoDrawBackground = 0x8L,
		/// <summary>
		/// Force all bar stripes to have the same height
		/// </summary>
		UniBarHeight = 0x10L,
		/// <summary>
		/// do not paint main text even if the barcode has it. It will affect the calculated size.
		/// </summary>
		HideMainText = 0x20L,
		/// <summary>
		/// do not paint secondary text even if the barcode has it. It will affect the calculated size.
		///
		/// </summary>
		HideAddOnText = 0x40L,
		/// <summary>
		/// align Add-on text at the top, influencing the calculated size
		/// </summary>
		AddOnTextAtTop = 0x80L,
		/// <summary>
		/// align add-on text at the bottom, influencing the calculated size
		/// </summary>
		AddOnTextAtBottom = 0x100L,
		/// <summary>
		/// align main text at the top, influencing the calculated size
		/// </summary>
		MainTextAtTop = 0x200L,
		/// <summary>
		/// align main text at the bottom, influencing the calculated size
		/// </summary>
		MainTextAtBottom = 0x400L,
		/// <summary>
		/// do not use the small secondary font for UPC/EAN add-ons
		/// </summary>
		NoUpcSmallFont = 0x800L,
		/// <summary>
		/// respect the aspect ratio while drawing the barcode
		/// </summary>
		RetainAspectRatio = 0x1000L,
		/// <summary>
		/// align top of the barcode with the top specified in bounds
		/// </summary>
		Top = 0x2000L,
		/// <summary>
		/// align bottom of the barcode with the bottom specified in bounds
		/// </summary>
		Bottom = 0x4000L,
		/// <summary>
		/// align middle of the barcode with the middle specified in bounds
		/// </summary>
		Middle = 0x8000L,
		/// <summary>
		/// do not draw, only calculate the required size
		/// </summary>
		CalculateSizeOnly = 0x10000L,
		/// <summary>
		/// draw the barcode with its natural size, ignoring the bounds
		/// </summary>
		NotPixelAligned = 0x20000L,
		/// <summary>
		/// do not stretch test horizontally to fit the desired width
		/// </summary>
		NoStretchText = 0x40000L,
		/// <summary>
		/// show the '*' symbols for code 39
		/// </summary>
		ShowCode39StartStop = 0x80000L,
		/// <summary>
		/// clip the barcode to the bounds
		/// </summary>
		Clip = 0x100000L,
		/// <summary>
		/// if not, only the main part rectangle will be repainted
		/// </summary>
		PaintWholeRect = 0x200000L,
		/// <summary>
		/// don't draw anything but text, to extract text image
		/// </summary>
		DrawTextOnly = 0x400000L,
		/// <summary>
		/// no barcode and text, only background
		/// </summary>
		DrawBackgroundOnly = 0x800000L,
		/// <summary>
		/// left a minimum pixel width per module, try to provide better look
		/// </summary>
		WidthPerModule = 0x1000000L,
		/// <summary>
		/// no matter what is changed, don't restore graphics state which is set in SetupGraphics
		/// </summary>
		NoRestoreGraphicsState = 0x2000000L,
		/// <summary>
		/// on screen, a module is never narrower than one device pixel
		/// </summary>
		ForceMinimumCellWidth = 0x4000000L
	}
	
	/// <summary>
	/// specify a horizontal barcode alignment
	/// </summary>
	[Serializable]
	public enum BarcodeHorizontalAlignment
	{
		/// <summary>
		/// align to the left
		/// </summary>
		Left = 0,
		/// <summary>
		/// align to center
		/// </summary>
		Center = 1,
		/// <summary>
		/// align to the right
		/// </summary>
		Right = 2
	}

	/// <summary>
	/// specify a vertical barcode alignment
	/// </summary>
	[Serializable]
	public enum BarcodeVerticalAlignment
	{
		/// <summary>
		/// align to the top
		/// </summary>
		Top = 0,
		/// <summary>
		/// align to the middle
		/// </summary>
		Middle = 1,
		/// <summary>
		/// align to the bottom
		/// </summary>
		Bottom = 2
	}

	/// <summary>
	/// Specify the orientation of barcode image
	/// </summary>
	[Serializable]
	public enum BarcodeOrientation
	{
		/// <summary>
		/// The members run 0 to 3, so a field never assigned reads as BottomFacing, which agrees
		/// with the DefaultValue on BarcodeImage.Orientation. Each step up moves the facing side a
		/// quarter of the way round: bottom, right, top, left.
		/// </summary>
		BottomFacing = 0,
		RightFacing = 1,
		TopFacing = 2,
		LeftFacing = 3
	}
	#endregion constants

}
