/*
 * Wraps a barcode symbology engine in a designer component. Data and captions are copied into char
 * arrays and validated through a BarcodeSymbol, which is built from the spec class registered for
 * the chosen BarcodeType; visible changes raise BarcodeChanged. The short Draw overloads merge
 * property-derived flags with caller flags and pass them to the full Draw. That overload sizes and
 * rotates the target rectangle and hands it to a BarcodePainter, which records the rectangles it
 * used through the SetActual* methods. PrepareImage, MakeImage and SaveImage add bitmap creation,
 * encoding and file output on top of Draw. Changing the type rebuilds the symbol and replays any
 * user data, so the validity flags are recomputed for the new symbology.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Calbevan.Barcodes
{
	/// <summary>
	/// Holds the current type, the symbol that encodes its data, the display settings and the
	/// rectangles from the last drawing. The data arrays, validity flags and from-user markers are
	/// kept in step by SetData, SetAddOnData, UseDefault* and ChangeBarcodeType.
	/// </summary>
	[DescriptionAttribute("Barcode generator component.")]
	public class Barcode : Component
	{
		// Scrambling value used by special processing
		private const int _xorFilter = 19800618;
			
		/// <summary>
		/// _acAddOnMsg and _acMsg hold caption overrides. SetCaption and SetAddOnCaption store null
		/// instead of an empty array, so null means no caption was set.
		/// </summary>
		internal char[]						_acAddOnMsg;
		internal char[]						_acMsg;
		/// <summary>
		/// _acOrigAddOnData and _acOrigData keep the data as last supplied, or the symbol's default
		/// text, rather than any encoded form, so ChangeBarcodeType can replay it into a new
		/// symbol.
		/// </summary>
		internal char[]						_acOrigAddOnData;
		internal char[]						_acOrigData;
		/// <summary>
		/// True once the caller supplied add-on data; ChangeBarcodeType then re-validates that data
		/// instead of taking the new symbol's default.
		/// </summary>
		private bool						_addOnDataFromUser;
		private BarcodeTextPosition			_addOnTextAlignment;
		/// <summary>
		/// Set when the add-on data failed validation; together with _bDataInvalid it drives
		/// DrawFlagsFromProperties and GetProblemText.
		/// </summary>
		internal bool						_bAddOnDataInvalid;
		/// <summary>
		/// Maps each supported BarcodeType to a display name and spec class. ChangeBarcodeType
		/// takes the first entry whose type matches and creates the spec with
		/// Activator.CreateInstance, so each listed class needs a public parameterless constructor.
		/// A type with no entry here is rejected with ArgumentException.
		/// </summary>
		internal static BarcodeTypeInfo[]	_barcodeTypeObjects =
			{new BarcodeTypeInfo(BarcodeType.EAN13, "EAN-13", typeof(EAN13)),
				 new BarcodeTypeInfo(BarcodeType.EAN8, "EAN-8", typeof(EAN8)),
				 new BarcodeTypeInfo(BarcodeType.UPCA, "UPC-A", typeof(UPCA)),
				 new BarcodeTypeInfo(BarcodeType.CODE39CHECK, "Code 39 Check", typeof(Code39Check)),
				 new BarcodeTypeInfo(BarcodeType.CODABAR, "Codabar", typeof(Codabar)),
				 new BarcodeTypeInfo(BarcodeType.CODE39, "Code 39", typeof(Code39)),
				 new BarcodeTypeInfo(BarcodeType.C2OF5, "Code 2 of 5", typeof(C2of5)),
				 new BarcodeTypeInfo(BarcodeType.INTERLEAVED2OF5, "Interleaved 2 of 5", typeof(ITF)),
				 new BarcodeTypeInfo(BarcodeType.UPCE, "UPC-E", typeof(UPCE)),
				 new BarcodeTypeInfo(BarcodeType.EAN13_2, "EAN-13 + 2", typeof(EAN13_2)),
				 new BarcodeTypeInfo(BarcodeType.EAN13_5, "EAN-13 + 5", typeof(EAN13_5)),
				 new BarcodeTypeInfo(BarcodeType.EAN8_2, "EAN-8 + 2", typeof(EAN8_2)),
				 new BarcodeTypeInfo(BarcodeType.EAN8_5, "EAN-8 + 5", typeof(EAN8_5)),
				 new BarcodeTypeInfo(BarcodeType.UPCA_2, "UPC-A + 2", typeof(UPCA_2)),
				 new BarcodeTypeInfo(BarcodeType.UPCA_5, "UPC-A + 5", typeof(UPCA_5)),
				 new BarcodeTypeInfo(BarcodeType.UPCE_2, "UPC-E + 2", typeof(UPCE_2)),
				 new BarcodeTypeInfo(BarcodeType.UPCE_5, "UPC-E + 5", typeof(UPCE_5)),
				 new BarcodeTypeInfo(BarcodeType.EAN128A, "EAN-128 A", typeof(EAN128A)),
				 new BarcodeTypeInfo(BarcodeType.EAN128B, "EAN-128 B", typeof(EAN128B)),
				 new BarcodeTypeInfo(BarcodeType.EAN128C, "EAN-128 C", typeof(EAN128C)),
				 new BarcodeTypeInfo(BarcodeType.CODE93, "Code 93", typeof(Code93)),
				 new BarcodeTypeInfo(BarcodeType.POSTNET, "POSTNET", typeof(Postnet)),
				 new BarcodeTypeInfo(BarcodeType.CODE128A, "Code-128 A", typeof(Code128A)),
				 new BarcodeTypeInfo(BarcodeType.CODE128B, "Code-128 B", typeof(Code128B)),
				 new BarcodeTypeInfo(BarcodeType.CODE128C, "Code-128 C", typeof(Code128C)),
				 new BarcodeTypeInfo(BarcodeType.ROYALMAIL, "Royal Mail (RM4SCC)", typeof(RoyalMail)),
				 new BarcodeTypeInfo(BarcodeType.MSIPLESSEY, MSI.name, typeof(MSI)),
				 new BarcodeTypeInfo(BarcodeType.MSIPLESSEYCHECK10, MsiCheck10.name, typeof(MsiCheck10)),
				 new BarcodeTypeInfo(BarcodeType.MSIPLESSEYCHECK1010, MsiCheck1010.name, typeof(MsiCheck1010)),
				 new BarcodeTypeInfo(BarcodeType.MSIPLESSEYCHECK11, MsiCheck11.name, typeof(MsiCheck11)),
				 new BarcodeTypeInfo(BarcodeType.MSIPLESSEYCHECK1110, MsiCheck1110.name, typeof(MsiCheck1110))
			 };
		internal bool						_bDataInvalid;
		private Color						_clrBack;
		private Color						_clrFore;
		/// <summary>
		/// Static, so a value set through SetCopyrightText is shared by every Barcode instance.
		/// </summary>
		private static string				_copyrightText = null;
		private bool						_dataFromUser;
		private static string				_debugText = null;
		private Font						_font;
		private BarcodeHorizontalAlignment	_horzAlignment;
		private InvalidDataAction			_invalidDataAction;
		/// <summary>
		/// _lowerTopTextBy and _raiseBottomTextBy are caption offsets; ResetProperties sets both
		/// back to zero.
		/// </summary>
		internal float						_lowerTopTextBy;
		private BarcodeOrientation			_orientation;
		private bool						_pixelAligned;
		internal float						_raiseBottomTextBy;
		/// <summary>
		/// _rcAddOn, _rcAll and _rcMainBar are written by the SetActual* methods during painting,
		/// so they describe the most recent Draw call and stay at RectangleF.Empty until first set.
		/// </summary>
		private RectangleF					_rcAddOn;
		private RectangleF					_rcAll;
		private RectangleF					_rcMainBar;
		private bool						_retainAspectRatio;
		private bool						_showCode39StartStop;
		private bool						_stretchText;
		/// <summary>
		/// Encoder for the current type. ChangeBarcodeType replaces it rather than changing it, so
		/// settings held on the old symbol do not carry over.
		/// </summary>
		internal BarcodeSymbol				_symbol;
		private BarcodeTextPosition			_textAlignment;
		internal BarcodeType				_type;
		private bool						_uniBarHeight;
		private bool						_upcSmallFont;
		private BarcodeVerticalAlignment	_vertAlignment;
		/// <summary>
		/// Multicast delegate behind BarcodeChanged; it is null while no handler is attached, which
		/// OnBarcodeChanged checks before invoking.
		/// </summary>
		private EventHandler				_barcodeChanged;

		// Barcode changed event
		public event EventHandler BarcodeChanged
		{
			// Synchronized locks the instance while a handler is combined or removed, so
			// concurrent subscriptions do not lose each other's delegates.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {_barcodeChanged += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {_barcodeChanged -= value;}
		}

		// Constructors/destructor
		public Barcode(System.ComponentModel.IContainer container)
			: this(BarcodeType.CODE39)
		{
			// Adding the component to the designer container ties its disposal to that container.
			container.Add(this);
		}

		public Barcode()
			: this(BarcodeType.CODE39)
		{
		}

		/// <summary>
		/// _type is set first, so ChangeBarcodeType must be called with noCheck true; otherwise its
		/// equality test would skip creating the first symbol. ResetProperties raises
		/// BarcodeChanged here, but no handler can be attached yet, so nothing runs.
		/// </summary>
		public Barcode(BarcodeType type)
		{
			// Initialize data members
			_type = type;
			_bDataInvalid = false;
			_bAddOnDataInvalid = false;
			// Both from-user flags start false so ChangeBarcodeType loads the new symbol's default
			// data instead of replaying null arrays.
			_dataFromUser = false;
			_addOnDataFromUser = false;

			// Initialize event multicaster
			_barcodeChanged = null;

			// Set properties based on defaults
			ResetProperties();

			// Create collections
			ClearAreas = new ClearAreaCollection(this);
			// The bool separates the bar collection (true) from the space collection (false); both
			// hold a reference to this instance.
			BarTypeWidths = new StripeTypeWidthCollection(this, true);
			SpaceTypeWidths = new StripeTypeWidthCollection(this, false);

			// Allocate specification object
			ChangeBarcodeType(type, true);
		}

		//////////////////////////////
		// public properties
		//////////////////////////////
		[CategoryAttribute("Data"), DescriptionAttribute("Indicates the actual add-on barcode data corresponding to the add-on barcode image."), BrowsableAttribute(false)]
		public string ActualAddOnData
		{
			// Passes true to GetAddOnText, the same argument UseDefaultAddOnData uses to read the
			// symbol's defaults.
			get {return SafeStringFromArray(_symbol.GetAddOnText(true));}
		}
		[CategoryAttribute("Layout"), DescriptionAttribute("Indicates the actual rectangle occupied by the add-on barcode."), BrowsableAttribute(false)]
		public RectangleF ActualAddOnRectangle
		{
			get {return _rcAddOn;}
		}
		[CategoryAttribute("Data"), DescriptionAttribute("Indicates the actual data corresponding to the barcode image."), BrowsableAttribute(false)]
		public string ActualData
		{
			get {return SafeStringFromArray(_symbol.GetText(true));}
		}
		[CategoryAttribute("Layout"), DescriptionAttribute("Indicates the actual rectangle occupied by the main barcode."), BrowsableAttribute(false)]
		public RectangleF ActualMainRectangle
		{
			get {return _rcMainBar;}
		}
		[CategoryAttribute("Layout"), DescriptionAttribute("Indicates the actual rectangle occupied by the entire barcode."), BrowsableAttribute(false)]
		public RectangleF ActualRectangle
		{
			get {return _rcAll;}
		}
		[CategoryAttribute("Data"), BindableAttribute(true), DescriptionAttribute("Specifies the add-on barcode caption")]
		public string AddOnCaption
		{
			// Returns null, not an empty string, when no caption override is stored.
			get {return SafeStringFromArray(_acAddOnMsg);}
			set {SetAddOnCaption(SafeArrayFromString(value));}
		}
		[CategoryAttribute("Data"), BindableAttribute(true), RefreshPropertiesAttribute(RefreshProperties.All), DescriptionAttribute("Specifies the add-on barcode data.")]
		public string AddOnData
		{
			get {return SafeStringFromArray(_acOrigAddOnData);}
			// Goes through SetAddOnData, so assigning this property also marks the add-on data as
			// user-supplied and re-validates it.
			set {SetAddOnData(SafeArrayFromString(value));}
		}
		[CategoryAttribute("Data"), DescriptionAttribute("Indicates whether the barcode add-on data is valid."), BrowsableAttribute(false)]
		public bool AddOnDataInvalid
		{
			get {return _bAddOnDataInvalid;}
		}
		[CategoryAttribute("Darstellung"), DefaultValueAttribute(BarcodeTextPosition.Above), DescriptionAttribute("Specifies the position of the add-on barcode caption.")]
		public BarcodeTextPosition AddOnTextPosition
		{
			get {return _addOnTextAlignment;}
			set {_addOnTextAlignment = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Appearance"), DefaultValueAttribute("White"), DescriptionAttribute("Specifies the background color of the barcode image.")]
		public Color BackColor
		{
			get {return _clrBack;}
			set {_clrBack = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		internal BarcodeSymbol BarcodeSymbol
		{
			get {return _symbol;}
		}
		[CategoryAttribute("Barcode"), RefreshPropertiesAttribute(RefreshProperties.All), DefaultValueAttribute(BarcodeType.CODE39), DescriptionAttribute("Specifies the barcode type/symbology.")]
		public BarcodeType BarcodeType
		{
			get {return _type;}
			// When ChangeBarcodeType rebuilds the symbol, SetData and SetAddOnData may each raise
			// BarcodeChanged before this setter raises it again, so handlers can run several times
			// for one assignment.
			set {ChangeBarcodeType(value, false);  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Data"), BindableAttribute(true), DescriptionAttribute("Specifies the barcode caption")]
		public string Caption
		{
			get {return SafeStringFromArray(_acMsg);}
			set {SetCaption(SafeArrayFromString(value));}
		}
		[CategoryAttribute("Barcode"), DescriptionAttribute("Indicates the barcode characteristics."), BrowsableAttribute(false)]
		public BarcodeCharacteristics Characteristics
		{
			// Computed from the type alone, independent of the current data.
			get {return GetBarcodeCharacteristics(_type);}
		}
		[CategoryAttribute("Data"), DescriptionAttribute("Indicates the check character(s) of the barcode data.")]
		public string CheckChars
		{
			// Code 128 and EAN-128 check characters come back with bit 128 set (see
			// GetCheckChars).
			get {return SafeStringFromArray(GetCheckChars());}
		}
		internal string CopyrightText
		{
			get {return _copyrightText;}
		}
		[CategoryAttribute("Data"), BindableAttribute(true), RefreshPropertiesAttribute(RefreshProperties.All), DescriptionAttribute("Specifies the barcode data.")]
		public string Data
		{
			get {return SafeStringFromArray(_acOrigData);}
			// Null or empty values are stored and marked invalid inside SetData.
			set {SetData(SafeArrayFromString(value));}
		}
		[CategoryAttribute("Data"), BrowsableAttribute(true), DescriptionAttribute("Indicates whether the barcode data is valid.")]
		public bool DataInvalid
		{
			get {return _bDataInvalid;}
		}
		[CategoryAttribute("Data"), DescriptionAttribute("Indicates the default barcode caption."), BrowsableAttribute(false)]
		public string DefaultCaption
		{
			// Built from the current draw flags, so toggling ShowCode39StartStop changes whether
			// asterisks surround a Code 39 caption.
			get {return SafeStringFromArray(GetDefaultCaption(DrawFlagsFromProperties));}
		}
		[CategoryAttribute("Appearance"), DescriptionAttribute("Indicates the default draw flags."), BrowsableAttribute(false)]
		public BarcodeDrawFlags DefaultDrawFlags
		{
			get {return GetBarcodeDefaultDrawFlags(_type);}
		}
		[CategoryAttribute("Appearance"), DescriptionAttribute("Indicates the draw flags corresponding to the current values of the barcode properties."), BrowsableAttribute(false)]
		public virtual BarcodeDrawFlags DrawFlagsFromProperties
		{
			// Get draw flags corresponding to current properties
			get
			{
				// Each enum property maps to one positional flag, and a value outside the compared
				// members adds none. Boolean properties paired with a "No"/"Not" flag set that
				// flag when the property is false. This matches the inverted sense of those flags.
				BarcodeDrawFlags	flags;

				// Start off with nothing
				flags = 0;

				// Set flags depending on properties
				if (_textAlignment == BarcodeTextPosition.Above)
					flags |= BarcodeDrawFlags.MainTextAtTop;
				else
					if (_textAlignment == BarcodeTextPosition.Below)
						flags |= BarcodeDrawFlags.MainTextAtBottom;
					else
						if (_textAlignment == BarcodeTextPosition.NotShown)
							flags |= BarcodeDrawFlags.HideMainText;
				if (_addOnTextAlignment == BarcodeTextPosition.Above)
					flags |= BarcodeDrawFlags.AddOnTextAtTop;
				else
					if (_addOnTextAlignment == BarcodeTextPosition.Below)
						flags |= BarcodeDrawFlags.AddOnTextAtBottom;
					else
						if (_addOnTextAlignment == BarcodeTextPosition.NotShown)
							flags |= BarcodeDrawFlags.HideAddOnText;
				if (!_stretchText)
					flags |= BarcodeDrawFlags.NoStretchText;
				if (_horzAlignment == BarcodeHorizontalAlignment.Left)
					flags |= BarcodeDrawFlags.Left;
				else
					if (_horzAlignment == BarcodeHorizontalAlignment.Center)
					flags |= BarcodeDrawFlags.Center;
				else
					if (_horzAlignment == BarcodeHorizontalAlignment.Right)
					flags |= BarcodeDrawFlags.Right;
				if (_vertAlignment == BarcodeVerticalAlignment.Top)
					flags |= BarcodeDrawFlags.Top;
				else if (_vertAlignment == BarcodeVerticalAlignment.Middle)
					flags |= BarcodeDrawFlags.Middle;
				else if (_vertAlignment == BarcodeVerticalAlignment.Bottom)
					flags |= BarcodeDrawFlags.Bottom;
				if (_uniBarHeight)
					flags |= BarcodeDrawFlags.UniBarHeight;
				if (_showCode39StartStop)
					flags |= BarcodeDrawFlags.ShowCode39StartStop;
				if (!_upcSmallFont)
					flags |= BarcodeDrawFlags.NoUpcSmallFont;
				if (_retainAspectRatio)
					flags |= BarcodeDrawFlags.RetainAspectRatio;
				if (!_pixelAligned)
					flags |= BarcodeDrawFlags.NotPixelAligned;
				// Invalid data changes the flags only for two actions: DisplayNone adds
				// DrawBackgroundOnly and DisplayTextOnly adds DrawTextOnly. Under DisplayInvalid
				// neither flag is added here; Draw substitutes GetProblemText's message instead.
				if ((_bDataInvalid || _bAddOnDataInvalid) && _invalidDataAction == InvalidDataAction.DisplayNone)
					flags |= BarcodeDrawFlags.DrawBackgroundOnly;
				else if ((_bDataInvalid || _bAddOnDataInvalid) && _invalidDataAction == InvalidDataAction.DisplayTextOnly)
					flags |= BarcodeDrawFlags.DrawTextOnly;

				// Return them
				return flags;
			}
		}
		[CategoryAttribute("Appearance"), DescriptionAttribute("Indicates the default draw flags mask."), BrowsableAttribute(false)]
		public BarcodeDrawFlags DrawFlagsMask
		{
			// Per-type mask from GetBarcodeDrawFlagsMask, giving which flags matter for the
			// current symbology.
			get {return GetBarcodeDrawFlagsMask(_type);}
		}
		[CategoryAttribute("Appearance"), DefaultValueAttribute("Arial; 9pt"), DescriptionAttribute("Specifies the font to use to draw the barcode caption.")]
		public Font Font
		{
			get {return _font;}
			// A null font is ignored and raises no event, so _font stays non-null after
			// construction.
			set {if (value != null) {_font = value;  OnBarcodeChanged(EventArgs.Empty);}}
		}
		[CategoryAttribute("Appearance"), DefaultValueAttribute("Black"), DescriptionAttribute("Specifies the color of the barcode bars and caption(s).")]
		public Color ForeColor
		{
			get {return _clrFore;}
			set {_clrFore = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Data"), DescriptionAttribute("Indicates the complete barcode data including any check character(s)."), BrowsableAttribute(false)]
		public string FullData
		{
			// Differs from ActualData only in passing false to GetText.
			get {return SafeStringFromArray(_symbol.GetText(false));}
		}
		[CategoryAttribute("Darstellung"), DefaultValueAttribute(BarcodeHorizontalAlignment.Left), DescriptionAttribute("Specifies the horizontal alignment of the barcode image within the target rectangle.")]
		public BarcodeHorizontalAlignment HorizontalAlignment
		{
			get {return _horzAlignment;}
			set {_horzAlignment = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Barcode"), BrowsableAttribute(false), EditorBrowsableAttribute(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DescriptionAttribute("Specifies the inter-character spacing that applies to certain barcode types.")]
		public int InterCharSpace
		{
			// Stored on the symbol, not on this object; ChangeBarcodeType does not copy it to the
			// new symbol.
			get {return _symbol.GetInterCharExt();}
			set {_symbol.SetInterCharExt(value);  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Aktion"), DefaultValueAttribute(InvalidDataAction.DisplayInvalid), DescriptionAttribute("Specifies the action to take when the barcode data is invalid.")]
		public InvalidDataAction InvalidDataAction
		{
			get {return _invalidDataAction;}
			set {_invalidDataAction = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Appearance"), BrowsableAttribute(false), EditorBrowsableAttribute(EditorBrowsableState.Never), DescriptionAttribute("Specifies by how much to adjust the top caption lower.")]
		public float LowerTopTextBy
		{
			get {return _lowerTopTextBy;}
			set {_lowerTopTextBy = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Barcode"), DescriptionAttribute("Indicates the number of modules making up the barcode, a module being the thinnest bar or space width.")]
		public int ModuleCount
		{
			// Counted by the symbol for its current data; PrepareImage and Draw's WidthPerModule
			// path multiply widths by it.
			get {return _symbol.GetModuleNum();}
		}
		[CategoryAttribute("Darstellung"), DefaultValueAttribute(BarcodeOrientation.BottomFacing), DescriptionAttribute("Specifies the orientation of the barcode image.")]
		public BarcodeOrientation Orientation
		{
			get {return _orientation;}
			set {_orientation = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Barcode"), DefaultValueAttribute(true), DescriptionAttribute("Specifies whether to ensure the bars/spaces of the same width are all rendered with the same number of pixels.")]
		public bool PixelAligned
		{
			get {return _pixelAligned;}
			// PrepareImage forces this on while rendering a bitmap and then restores it, raising
			// BarcodeChanged both times.
			set {_pixelAligned = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		internal static BarcodeDrawFlags PropertyDrawFlagsMask
		{
			get
			{
				// Every flag that a property controls. The short Draw overloads strip these bits
				// from caller-supplied extraFlags, so the properties decide them, while other bits
				// such as WidthPerModule or NoRestoreGraphicsState pass through.
				return (BarcodeDrawFlags.Left | BarcodeDrawFlags.Right | BarcodeDrawFlags.Center | BarcodeDrawFlags.UniBarHeight | BarcodeDrawFlags.HideMainText | BarcodeDrawFlags.HideAddOnText | BarcodeDrawFlags.AddOnTextAtTop | BarcodeDrawFlags.AddOnTextAtBottom | BarcodeDrawFlags.MainTextAtTop | BarcodeDrawFlags.MainTextAtBottom | BarcodeDrawFlags.NoUpcSmallFont | BarcodeDrawFlags.RetainAspectRatio | BarcodeDrawFlags.Top | BarcodeDrawFlags.Bottom | BarcodeDrawFlags.Middle | BarcodeDrawFlags.NotPixelAligned | BarcodeDrawFlags.NoStretchText | BarcodeDrawFlags.ShowCode39StartStop);
			}
		}
		[CategoryAttribute("Appearance"), BrowsableAttribute(false), EditorBrowsableAttribute(EditorBrowsableState.Never), DescriptionAttribute("Specifies by how much to adjust the bottom caption higher.")]
		public float RaiseBottomTextBy
		{
			get {return _raiseBottomTextBy;}
			set {_raiseBottomTextBy = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Appearance"), DefaultValueAttribute(false), DescriptionAttribute("Specifies whether to adjust proportionally the barcode height when the barcode width is changed due to pixel alignment.")]
		public bool RetainAspectRatio
		{
			get {return _retainAspectRatio;}
			set {_retainAspectRatio = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Appearance"), DefaultValueAttribute(true), DescriptionAttribute("Specifies whether to use a \"*\" to start and end the caption of a Code 39 barcode.")]
		public bool ShowCode39StartStop
		{
			get {return _showCode39StartStop;}
			set {_showCode39StartStop = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Appearance"), DefaultValueAttribute(true), DescriptionAttribute("Specifies whether to stretch the barcode caption to fit the full width of the barcode.")]
		public bool StretchText
		{
			get {return _stretchText;}
			set {_stretchText = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Darstellung"), DefaultValueAttribute(BarcodeTextPosition.Below), DescriptionAttribute("Specifies the position of the barcode caption.")]
		public BarcodeTextPosition TextPosition
		{
			get {return _textAlignment;}
			set {_textAlignment = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Barcode"), DescriptionAttribute("Indicates whether the trial period has expired."), BrowsableAttribute(false), EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool TrialExpired
		{
			get {return false;}
		}
		[CategoryAttribute("Appearance"), DefaultValueAttribute(false), DescriptionAttribute("Specifies whether to use a single bar length to draw both the long and short bars.")]
		public bool UniBarHeight
		{
			get {return _uniBarHeight;}
			set {_uniBarHeight = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Appearance"), DefaultValueAttribute(true), DescriptionAttribute("Specifies whether to use a smaller font to draw the first and last characters of a UPC barcode caption.")]
		public bool UpcSmallFont
		{
			get {return _upcSmallFont;}
			set {_upcSmallFont = value;  OnBarcodeChanged(EventArgs.Empty);}
		}
		[CategoryAttribute("Darstellung"), DefaultValueAttribute(BarcodeVerticalAlignment.Top), DescriptionAttribute("Specifies the vertical alignment of the barcode image within the target rectangle.")]
		public BarcodeVerticalAlignment VerticalAlignment
		{
			get {return _vertAlignment;}
			set {_vertAlignment = value;  OnBarcodeChanged(EventArgs.Empty);}
		}

		//////////////////////////////
		// public collections
		//////////////////////////////
		[DescriptionAttribute("Barcode clear areas collection.")]
		public readonly ClearAreaCollection ClearAreas;
		/// <summary>
		/// Both collections are created once in the constructor; the fields are readonly, so
		/// callers edit their contents instead of replacing them.
		/// </summary>
		[DescriptionAttribute("Bar type widths collection.")]
		public readonly StripeTypeWidthCollection BarTypeWidths;
		[DescriptionAttribute("Space type widths collection.")]
		public readonly StripeTypeWidthCollection SpaceTypeWidths;

		//////////////////////////////
		// private methods
		//////////////////////////////
		private void ChangeBarcodeType(BarcodeType type, bool noCheck)
		{
			// Scans _barcodeTypeObjects linearly for the first matching entry. _type is assigned
			// before the data is replayed because SetAddOnData reads Characteristics, which
			// depends on _type. Replaying re-runs validation, so data that was valid for the old
			// type can become invalid for the new one.
			int				i;

			// See if anything changed
			if (noCheck || _type != type)
			{
				// Create new symbol object
				for (i = 0; i < _barcodeTypeObjects.Length &&
						 type != _barcodeTypeObjects[i].BarcodeType; ++i)
					;
				// Throwing here leaves _type and _symbol unchanged, so the object keeps its
				// previous symbology.
				if (i >= _barcodeTypeObjects.Length)
					throw new ArgumentException("Barcode type is not supported.");
				_type = type;
				// A fresh spec is created on every change; nothing from the previous symbol, such
				// as InterCharSpace, is copied across.
				_symbol = new BarcodeSymbol((BarcodeSpec) Activator.CreateInstance(_barcodeTypeObjects[i].GetSpecClass()));

				// Restore data if any
				if (_dataFromUser)
					SetData(_acOrigData);
				else
					UseDefaultData();
				if (_addOnDataFromUser)
					SetAddOnData(_acOrigAddOnData);
				else
					UseDefaultAddOnData();
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		[DescriptionAttribute("Draws the barcode to a Graphics object.")]
		public void Draw(Graphics g, RectangleF rect, BarcodeDrawFlags extraFlags, string textOnlyString)
		{
			// World units at scale 1, so rect is read in the Graphics object's current coordinate
			// space and transform.
			Draw(g, rect, GraphicsUnit.World, 1.0f, _orientation, _font, _clrFore, _clrBack,
				 DrawFlagsFromProperties | (extraFlags & ~PropertyDrawFlagsMask), textOnlyString);
		}

		[DescriptionAttribute("Draws the barcode to a Graphics object.")]
		public void Draw(Graphics g, RectangleF rect, GraphicsUnit unit, float scale,
			BarcodeOrientation orientation, Font font, Color clrFore, Color clrBack,
			BarcodeDrawFlags flags, string textOnlyString)
		{
			// Works in three stages. It first picks any text to show instead of bars. It then
			// turns rect into the barcode's own length and height for the chosen orientation. For
			// rotated orientations it rotates the Graphics about the target's centre and gives the
			// painter an upright rectangle that the rotation maps onto the target.
			float				width, height, raw;
			int					angle, i, j;
			RectangleF			rc;
			Matrix				m, x;
			PointF[]			pts;
			PointF				c;
			PointF				tmp;
			float				xs, ys;
			BarcodePainter		painter;
			GraphicsState		state = null;

			// Save GDI+ state
			if ((flags & BarcodeDrawFlags.NoRestoreGraphicsState) == 0)
				state = g.Save();

			// Form text to be drawn instead of barcode, if any
			if (textOnlyString == null)
				textOnlyString = GetProblemText();
			if (textOnlyString != null)
				flags |= BarcodeDrawFlags.DrawTextOnly;

			// Calculate real width and height depending on orientation
			width = raw = rect.Width;
			height = rect.Height;
			// With WidthPerModule, the extent along the barcode is a per-module width multiplied
			// by ModuleCount. For example, bottom-facing with rect.Width 2 and 95 modules gives
			// width 190. For sideways orientations rect.Height is the per-module value and
			// rect.Width becomes the bar height.
			if ((flags & BarcodeDrawFlags.WidthPerModule) != 0)
			{
				i = ModuleCount;
				switch (orientation)
				{
					case BarcodeOrientation.RightFacing:
					case BarcodeOrientation.LeftFacing:
						width = height * i;
						height = raw;
						break;
					case BarcodeOrientation.BottomFacing:
					case BarcodeOrientation.TopFacing:
					default:
						width *= i;
						break;
				}
			}
			else
				switch (orientation)
				{
					// A sideways barcode runs along rect.Height, so width and height are swapped
					// into barcode terms.
					case BarcodeOrientation.RightFacing:
					case BarcodeOrientation.LeftFacing:
						width = height;
						height = raw;
						break;
				}

			// Calculate final width and height
			if (orientation == BarcodeOrientation.BottomFacing || orientation == BarcodeOrientation.TopFacing)
			{
				xs = width;
				ys = height;
			}
			else
			{
				xs = height;
				ys = width;
			}

			// Set transform for orientation
			switch (unit)
			{
				default:
					break;
				case GraphicsUnit.Display:
				case GraphicsUnit.Pixel:
				case GraphicsUnit.Point:
				case GraphicsUnit.Inch:
				case GraphicsUnit.Document:
				case GraphicsUnit.Millimeter:
					g.PageUnit = unit;
					g.PageScale = scale;
					g.ResetTransform();
					break;
			}
			// Right-facing rotates 270 degrees, left-facing 90 and top-facing 180; bottom-facing
			// and any other value draw unrotated.
			angle = 0;
			switch (orientation)
			{
				case BarcodeOrientation.RightFacing:
					angle = 270;
					break;
				case BarcodeOrientation.TopFacing:
					angle = 180;
					break;
				case BarcodeOrientation.LeftFacing:
					angle = 90;
					break;
			}
			rc = new RectangleF(rect.X, rect.Y, xs, ys);
			m = null;
			if (angle != 0)
			{
				// Rotating about the target's centre keeps the rotated drawing over rect rather
				// than swinging it away from the origin.
				c = new PointF(rect.X + xs / 2, rect.Y + ys / 2);
				x = g.Transform;
				if (x == null)
					x = new Matrix();
				x.RotateAt(angle, c);
				g.Transform = x;
				x.Dispose();

				// The same rotation is applied to rect's corners to find the rectangle that lands
				// on the target once the Graphics transform is applied.
				pts = new PointF[]{
					new PointF(rect.X, rect.Y),
					new PointF(rect.X + xs, rect.Y),
					new PointF(rect.X + xs, rect.Y + ys),
					new PointF(rect.X, rect.Y + ys)
				};

				m = new Matrix();
				m.RotateAt(angle, c);
				m.TransformPoints(pts);
				m.Dispose();

				// The pairwise swaps sort the corners by Y. Each equal-Y pair is then ordered so
				// that pts[0] is top-left, pts[1] top-right and pts[3] bottom-left. Example: a 100
				// x 300 target at the origin, right-facing, gives corners spanning x -100..200 and
				// y 100..200. The result is rc (-100, 100, 300, 100), a 300-long barcode that the
				// rotation lays back onto the tall target.
				for (i = 0; i < 4; i++)
					for (j = i + 1; j < 4; j++)
						if (pts[j].Y < pts[i].Y)
						{
							tmp = pts[i];
							pts[i] = pts[j];
							pts[j] = tmp;
						}
				if (pts[0].X > pts[1].X)
				{
					tmp = pts[0];
					pts[0] = pts[1];
					pts[1] = tmp;
				}
				if (pts[3].X > pts[2].X)
				{
					tmp = pts[3];
					pts[3] = pts[2];
					pts[2] = tmp;
				}
				// The top edge length becomes the painter's width and the left edge length its
				// height, so floating-point noise from the rotation does not matter.
				xs = (float) Math.Sqrt(((pts[1].X - pts[0].X) * (pts[1].X - pts[0].X) +
										(pts[1].Y - pts[0].Y) * (pts[1].Y - pts[0].Y)));
				ys = (float) Math.Sqrt(((pts[3].X - pts[0].X) * (pts[3].X - pts[0].X) +
										(pts[3].Y - pts[0].Y) * (pts[3].Y - pts[0].Y)));
				rc = new RectangleF(pts[0], new SizeF(xs, ys));
			}

			// Create and use barcode painter object
			painter = new BarcodePainter(this, g, rc, flags, font, clrFore, clrBack);
			painter.Draw(textOnlyString);

			// Restore GDI+ state
			if (state != null)
				g.Restore(state);
		}

		[DescriptionAttribute("Draws the barcode to a Graphics object.")]
		public void Draw(Graphics g, RectangleF rect, GraphicsUnit unit, float scale, 
						 BarcodeDrawFlags extraFlags, string textOnlyString)
		{
			// Like the first overload, but with caller-chosen units and scale, which the full Draw
			// applies only for the physical units it lists.
			Draw(g, rect, unit, scale, _orientation, _font, _clrFore, _clrBack,
				 DrawFlagsFromProperties | (extraFlags & ~PropertyDrawFlagsMask), textOnlyString);
		}

		[DescriptionAttribute("Returns an enumerator to enumerate the supported barcode types/symbologies.")]
		public static BarcodeTypeEnumerator EnumerateBarcodeTypes()
		{
			return new BarcodeTypeEnumerator();
		}

		[DescriptionAttribute("Returns an enumerator to enumerate the bars in the barcode image.")]
		public BarEnumerator EnumerateBars(int moduleWidth)
		{
			return new BarEnumerator(this, moduleWidth);
		}

		// This must be called for proper cleanup
		~Barcode()
		{
			// Runs the dispose pattern with disposing false, as required on the finalizer thread.
			Dispose(false);
		}

		[DescriptionAttribute("Converts an image format to a MIME type.")]
		public static string ImageFormatToMimeType(ImageFormat format)
		{
			// Any format not listed, such as Icon or Emf, yields null.
			if (format == System.Drawing.Imaging.ImageFormat.Gif)
				return "image/gif";
			if (format == System.Drawing.Imaging.ImageFormat.Png)
				return "image/png";
			if (format == System.Drawing.Imaging.ImageFormat.Jpeg)
				return "image/jpeg";
			if (format == System.Drawing.Imaging.ImageFormat.Tiff)
				return "image/tiff";
			if (format == System.Drawing.Imaging.ImageFormat.Bmp)
				return "image/bmp";
			return null;
		}

		[DescriptionAttribute("Generates a barcode image and writes it to an output stream.")]
		public void MakeImage(ImageFormat imageFormat, int barcodeWidth, int barcodeHeight,
			bool isBarWidth, bool transparent, string textOnly, Stream os)
		{
			// Width and height follow PrepareImage's rules. The image is disposed even if saving
			// throws, and with a null stream it is rendered and then discarded.
			Image			image;

			// Create bitmap; a transparent GIF comes out with black as its transparent colour, bars included, and JPEG holds no alpha,
			// so its transparent background comes out black: both stay opaque
			image = PrepareImage(barcodeWidth, barcodeHeight, isBarWidth, transparent && imageFormat != ImageFormat.Gif && imageFormat != ImageFormat.Jpeg, textOnly);

			// Save bitmap
			try
			{
				if (os != null)
				{
					image.Save(os, imageFormat);
				}
			}
			finally
			{
				image.Dispose();
			}
		}


		[DescriptionAttribute("Raises the barcode changed event.")]
		protected internal virtual void OnBarcodeChanged(EventArgs e)
		{
			// Handlers run synchronously, before the setter that raised the event returns.
			if (_barcodeChanged != null)
				_barcodeChanged(this, e);
		}

		/// <summary>
		/// Renders to a new bitmap sized in whole modules. The caller owns the returned image and
		/// must dispose it, as MakeImage does.
		/// </summary>
		internal Image PrepareImage(int barcodeWidth, int barcodeHeight,
			bool isBarWidth, bool transparent, string textOnly)
		{
			int				rw, iw, ih;
			int				i;
			Image			b;
			Graphics		g;
			Rectangle		rc;
			bool			oldPixelAligned;
			
			// Force pixel alignment
			oldPixelAligned = PixelAligned;
			// Assigning through the property raises BarcodeChanged, here and again when the old
			// value is restored below.
			PixelAligned = true;

			// Figure out real width and height
			i = ModuleCount;
			// isBarWidth treats barcodeWidth as pixels per module, so 2 with 95 modules gives 190.
			// Otherwise the width is snapped down to a multiple of the module count: 200 becomes
			// 190, and anything under 95 is raised to 95.
			if (isBarWidth)
				barcodeWidth *= i;
			else
			{
				rw = barcodeWidth;
				if (barcodeWidth < i)
					barcodeWidth = i;
				else if (barcodeWidth > i)
					barcodeWidth = (barcodeWidth / i) * i;
				// rw is the width requested before snapping, so the height scales by the same
				// ratio with integer truncation: height 80 with 200 snapped to 190 gives
				// 190*80/200 = 76.
				if (_retainAspectRatio)
					barcodeHeight = barcodeWidth * barcodeHeight / rw;
			}

			// Figure out orientation
			if (_orientation == BarcodeOrientation.BottomFacing || _orientation == BarcodeOrientation.TopFacing)
			{
				// Sideways orientations need the bitmap's dimensions exchanged, so 190 x 76
				// becomes a 76-wide, 190-tall bitmap.
				iw = barcodeWidth;
				ih = barcodeHeight;
			}
			else
			{
				iw = barcodeHeight;
				ih = barcodeWidth;
			}

			// Create bitmap
			b = new Bitmap(width: iw, height: ih, format: transparent ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);

			// Create graphics device
			g = Graphics.FromImage(b);

			// Create rectangle
			rc = new Rectangle(0, 0, iw, ih);

			// Draw barcode
			Draw(g, rc, GraphicsUnit.World, 1, 0, textOnly);

			// MakeTransparent clears every pixel of the background colour, so bars or text drawn
			// in that same colour also become transparent.
			if (transparent)
				((Bitmap) b).MakeTransparent(_clrBack);

			// Restore properties
			PixelAligned = oldPixelAligned;

			// Destroy graphics
			g.Dispose();

			// Return image
			return b;
		}


		[DescriptionAttribute("Resets the barcode properties to default values.")]
		public void ResetProperties()
		{
			// Restores only display settings; the type, data, captions, InterCharSpace and
			// collections are left alone. A new Font is created on each call.
			_font = new Font("Arial", 9, GraphicsUnit.Point);
			_invalidDataAction = Calbevan.Barcodes.InvalidDataAction.DisplayInvalid;
			_orientation = BarcodeOrientation.BottomFacing;
			_textAlignment = BarcodeTextPosition.Below;
			_addOnTextAlignment = BarcodeTextPosition.Above;
			_horzAlignment = BarcodeHorizontalAlignment.Left;
			_vertAlignment = BarcodeVerticalAlignment.Top;
			_stretchText = true;
			_uniBarHeight = false;
			_showCode39StartStop = true;
			_upcSmallFont = true;
			_retainAspectRatio = false;
			_pixelAligned = true;
			_clrBack = Color.White;
			_clrFore = Color.Black;
			_raiseBottomTextBy = 0;
			_lowerTopTextBy = 0;
			OnBarcodeChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Null passes through, so a null property value reaches the Set* methods as a null array,
		/// which they handle like an empty one.
		/// </summary>
		private static char[] SafeArrayFromString(string str)
		{
			if (str == null)
				return null;
			return str.ToCharArray();
		}

		/// <summary>
		/// A shallow clone is enough for char arrays; callers and this object then do not share the
		/// stored arrays.
		/// </summary>
		private static char[] SafeCloneCharArray(char[] array)
		{
			if (array == null)
				return null;
			return (char[]) array.Clone();
		}

		private static string SafeStringFromArray(char[] array)
		{
			if (array == null)
				return null;
			return new string(array);
		}

		// Where Draw put the whole symbol, its main part and its add-on (BarcodePainter)
		internal void SetActualRectangle(float x, float y, float width, float height)
		{
			_rcAll = new RectangleF(x, y, width, height);
		}

		internal void SetActualMainRectangle(float x, float y, float width, float height)
		{
			_rcMainBar = new RectangleF(x, y, width, height);
		}

		internal void SetActualAddOnRectangle(float x, float y, float width, float height)
		{
			_rcAddOn = new RectangleF(x, y, width, height);
		}

		[DescriptionAttribute("Generates a barcode image and saves it to a file.")]
		public void SaveImage(ImageFormat imageType, int barcodeWidth, int barcodeHeight,
			bool isBarWidth, bool transparent, string textOnly, string pathFile)
		{
			// File.Create overwrites an existing file; the stream is closed even if rendering or
			// encoding throws.
			FileStream		fs;

			// Open output file
			fs = File.Create(pathFile);

			// Make image, then flush and close output file
			try
			{
				MakeImage(imageType, barcodeWidth, barcodeHeight, isBarWidth, transparent, textOnly, fs);
			}
			finally
			{
				fs.Close();
			}
		}

		[DescriptionAttribute("Sets the add-on barcode caption")]
		public void SetAddOnCaption(char[] caption)
		{
			// Clones the array so later edits to the caller's array do not change the caption; an
			// empty array is stored as null.
			if (caption != null && caption.Length > 0)
				_acAddOnMsg = (char[]) caption.Clone();
			else
				_acAddOnMsg = null;
			OnBarcodeChanged(EventArgs.Empty);
		}

		[DescriptionAttribute("Sets the add-on barcode data.")]
		public bool SetAddOnData(char[] data)
		{
			// The from-user marker is set before validation, so even rejected data is replayed on
			// a type change. Empty data is invalid only for types with an add-on. Non-empty data
			// for a type without an add-on is stored and counted as valid, and the method returns
			// early without raising BarcodeChanged.
			bool			hasAddOn;

			// Keep a copy of the data
			_acOrigAddOnData = SafeCloneCharArray(data);
			_addOnDataFromUser = true;
			hasAddOn = (Characteristics & BarcodeCharacteristics.HasAddOn) != 0;

			// Validate it
			if (data == null || data.Length == 0)
				_bAddOnDataInvalid = hasAddOn;
			else
			{
				if (!hasAddOn)
				{
					_bAddOnDataInvalid = false;
					return true;
				}
				// The symbol's verdict on the add-on text becomes the invalid flag.
				_bAddOnDataInvalid = !_symbol.SetAddOnText(data);
			}

			// Notify
			OnBarcodeChanged(EventArgs.Empty);
			return !_bAddOnDataInvalid;
		}

		[DescriptionAttribute("Sets the barcode caption")]
		public void SetCaption(char[] caption)
		{
			if (caption != null && caption.Length > 0)
				_acMsg = (char[]) caption.Clone();
			else
				_acMsg = null;
			OnBarcodeChanged(EventArgs.Empty);
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never), DescriptionAttribute("Sets the copyright text.")]
		public static void SetCopyrightText(string text)
		{
			// Static, so the text applies to every instance; null is accepted.
			_copyrightText = text;
		}

		[DescriptionAttribute("Sets the barcode data.")]
		public bool SetData(char[] data)
		{
			// Keep a copy of the data
			_acOrigData = SafeCloneCharArray(data);
			// Marked as user data even when invalid, so a later type change re-tests it. Null or
			// empty data is invalid regardless of type.
			_dataFromUser = true;

			// Validate it
			if (_acOrigData == null || _acOrigData.Length == 0)
				_bDataInvalid = true;
			else
				_bDataInvalid = !_symbol.SetText(_acOrigData);

			// Notify
			OnBarcodeChanged(EventArgs.Empty);
			return !_bDataInvalid;
		}

		[DescriptionAttribute("Sets the barcode properties based on the given draw flags.")]
		public void SetPropertiesFromDrawFlags(BarcodeDrawFlags flags)
		{
			// Look at main text position flags
			if ((flags & BarcodeDrawFlags.MainTextAtTop) != 0)
				_textAlignment = BarcodeTextPosition.Above;
			if ((flags & BarcodeDrawFlags.MainTextAtBottom) != 0)
				_textAlignment = BarcodeTextPosition.Below;
			if ((flags & BarcodeDrawFlags.HideMainText) != 0)
				_textAlignment = BarcodeTextPosition.NotShown;

			// Look at add-on text position flags
			if ((flags & BarcodeDrawFlags.AddOnTextAtTop) != 0)
				_addOnTextAlignment = BarcodeTextPosition.Above;
			if ((flags & BarcodeDrawFlags.AddOnTextAtBottom) != 0)
				_addOnTextAlignment = BarcodeTextPosition.Below;
			if ((flags & BarcodeDrawFlags.HideAddOnText) != 0)
				_addOnTextAlignment = BarcodeTextPosition.NotShown;

			// Look at stretch text flag
			if ((flags & BarcodeDrawFlags.NoStretchText) != 0)
				_stretchText = false;

			// Look at horizontal alignment flags
			if ((flags & BarcodeDrawFlags.Left) != 0)
				_horzAlignment = BarcodeHorizontalAlignment.Left;
			if ((flags & BarcodeDrawFlags.Center) != 0)
				_horzAlignment = BarcodeHorizontalAlignment.Center;
			if ((flags & BarcodeDrawFlags.Right) != 0)
				_horzAlignment = BarcodeHorizontalAlignment.Right;

			// Look at vertical alignment flags
			if ((flags & BarcodeDrawFlags.Top) != 0)
				_vertAlignment = BarcodeVerticalAlignment.Top;
			if ((flags & BarcodeDrawFlags.Middle) != 0)
				_vertAlignment = BarcodeVerticalAlignment.Middle;
			if ((flags & BarcodeDrawFlags.Bottom) != 0)
				_vertAlignment = BarcodeVerticalAlignment.Bottom;

			// Look at UniBarHeight flag
			if ((flags & BarcodeDrawFlags.UniBarHeight) != 0)
				_uniBarHeight = true;

			// Look at code 39 start/stop flag
			if ((flags & BarcodeDrawFlags.ShowCode39StartStop) != 0)
				_showCode39StartStop = true;

			// Look at NoSmall flag
			if ((flags & BarcodeDrawFlags.NoUpcSmallFont) != 0)
				_upcSmallFont = false;

			// Look at RetainAspectRatio flag
			if ((flags & BarcodeDrawFlags.RetainAspectRatio) != 0)
				_retainAspectRatio = true;

			// Look at NoPixAlign flag
			if ((flags & BarcodeDrawFlags.NotPixelAligned) != 0)
				_pixelAligned = false;

			// Notify
			OnBarcodeChanged(EventArgs.Empty);
		}


		[DescriptionAttribute("Do special processing."), EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static string SpecialProcess(string special)
		{
			int							val;
			int							year;
			int							month;
			int							day;

			// Special commands below

			// Return debug text
			if (special == "debug")
				return _debugText;

			// Scramble number
			if (special.Length > 8 && special.Substring(0, 8) == "scramble")
			{
				// Only the text after the eight-character prefix is parsed. "scramble" on its own
				// is too short for this branch, falls through to the number check and gets the
				// format message.
				val = int.Parse(special.Substring(8));
				val ^= _xorFilter;
				return val.ToString();
			}

			// Check parameter
			try
			{
				val = int.Parse(special);
			}
			catch (FormatException)
			{
				return "The number format is incorrect.";
			}

			// Unscramble number
			val ^= _xorFilter;

			// Process arguments
			year = val / 10000;
			// The value is read as year*10000 + month*100 + day, so 1234567 splits into year 123,
			// month 45, day 67.
			month = val / 100 % 100;
			day = val % 100;
			if (year < 2002)
				return "The number is out of acceptable range.";
			if (year > 2100)
				return "The number is out of acceptable range.";
			if (month < 1)
				return "The number is out of acceptable range.";
			if (month > 12)
				return "The number is out of acceptable range.";
			if (day < 1)
				return "The number is out of acceptable range.";
			if (day > 31)
				return "The number is out of acceptable range.";
			return "The number is out of acceptable range.";
		}

		/// <summary>
		/// Packs today's local date into the same year*10000 + month*100 + day layout that
		/// SpecialProcess splits apart.
		/// </summary>
		private static int TodaysDate()
		{
			System.DateTime			d;

			d = System.DateTime.Today;
			return (d.Year * 10000 + d.Month * 100 + d.Day);
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void UseDefaultAddOnData()
		{
			// Use defaults
			_acOrigAddOnData = SafeCloneCharArray(_symbol.GetAddOnText(true));
			_bAddOnDataInvalid = false;
			_addOnDataFromUser = false;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void UseDefaultData()
		{
			// Use defaults
			_acOrigData = SafeCloneCharArray(_symbol.GetText(true));
			// As for the add-on data: the defaults are trusted as valid and no event is raised.
			_bDataInvalid = false;
			_dataFromUser = false;
		}


		[DescriptionAttribute("Gets the actual add-on barcode data corresponding to the add-on barcode image.")]
		public char[] GetActualAddOnData()
		{
			// Clones the array so the caller cannot change the array the symbol returned.
			return SafeCloneCharArray(_symbol.GetAddOnText(true));
		}

		[DescriptionAttribute("Gets the actual data corresponding to the barcode image.")]
		public char[] GetActualData()
		{
			return SafeCloneCharArray(_symbol.GetText(true));
		}

		[DescriptionAttribute("Gets the add-on barcode caption")]
		public char[] GetAddOnCaption()
		{
			return SafeCloneCharArray(_acAddOnMsg);
		}

		[DescriptionAttribute("Gets the add-on barcode data.")]
		public char[] GetAddOnData()
		{
			return SafeCloneCharArray(_acOrigAddOnData);
		}

		[DescriptionAttribute("Gets the barcode characteristics given a barcode type.")]
		public static BarcodeCharacteristics GetBarcodeCharacteristics(BarcodeType barcodeType)
		{
			// Only the eight add-on combinations report HasAddOn; SetAddOnData uses this to decide
			// whether add-on data counts.
			BarcodeCharacteristics		c;

			// Start off with none
			c = 0;

			// Figure out based on barcode type
			switch (barcodeType)
			{
				default:
					break;

				case BarcodeType.EAN13_2:
				case BarcodeType.EAN13_5:
				case BarcodeType.EAN8_2:
				case BarcodeType.EAN8_5:
				case BarcodeType.UPCA_2:
				case BarcodeType.UPCA_5:
				case BarcodeType.UPCE_2:
				case BarcodeType.UPCE_5:
					c |= BarcodeCharacteristics.HasAddOn;
					break;
			}

			// Return characteristics
			return c;
		}

		[DescriptionAttribute("Gets the default draw flags given a barcode type.")]
		public static BarcodeDrawFlags GetBarcodeDefaultDrawFlags(BarcodeType barcodeType)
		{
			// Types not listed get no default flags.
			switch (barcodeType)
			{
				default:
					return (BarcodeDrawFlags) 0;

				case BarcodeType.POSTNET:
				case BarcodeType.PLANET:
				case BarcodeType.ROYALMAIL:
					return (BarcodeDrawFlags.HideMainText);

				case BarcodeType.CODE39:
				case BarcodeType.CODE39CHECK:
					return (BarcodeDrawFlags.ShowCode39StartStop);
			}
		}

		[DescriptionAttribute("Gets the default draw flags mask given a barcode type.")]
		public static BarcodeDrawFlags GetBarcodeDrawFlagsMask(BarcodeType barcodeType)
		{
			// The mask starts with every bit except the type-specific ones and adds back those the
			// symbology uses. For example, UPC-A gets UniBarHeight and NoUpcSmallFont but not
			// ShowCode39StartStop, while the postal types also lose the main text position flags.
			BarcodeDrawFlags		flags;

			// Start off with relevant flags
			flags = ~(BarcodeDrawFlags.UniBarHeight | BarcodeDrawFlags.HideAddOnText |
				BarcodeDrawFlags.AddOnTextAtTop | BarcodeDrawFlags.AddOnTextAtBottom | 
				BarcodeDrawFlags.NoUpcSmallFont | BarcodeDrawFlags.ShowCode39StartStop);

			// Figure out based on barcode type
			switch (barcodeType)
			{
				default:
					break;

				case BarcodeType.EAN13:
				case BarcodeType.EAN8:
					return (flags | BarcodeDrawFlags.UniBarHeight);

				case BarcodeType.UPCA:
				case BarcodeType.UPCE:
					return (flags | BarcodeDrawFlags.UniBarHeight | BarcodeDrawFlags.NoUpcSmallFont);

				case BarcodeType.POSTNET:
				case BarcodeType.PLANET:
				case BarcodeType.ROYALMAIL:
					return (flags & ~(BarcodeDrawFlags.MainTextAtTop | BarcodeDrawFlags.MainTextAtBottom | BarcodeDrawFlags.HideMainText));

				case BarcodeType.CODE39:
				case BarcodeType.CODE39CHECK:
					return (flags | BarcodeDrawFlags.ShowCode39StartStop);

				case BarcodeType.EAN13_2:
				case BarcodeType.EAN13_5:
				case BarcodeType.EAN8_2:
				case BarcodeType.EAN8_5:
					return (flags | BarcodeDrawFlags.UniBarHeight | BarcodeDrawFlags.HideAddOnText |
						BarcodeDrawFlags.AddOnTextAtTop | BarcodeDrawFlags.AddOnTextAtBottom);

				case BarcodeType.UPCA_2:
				case BarcodeType.UPCA_5:
				case BarcodeType.UPCE_2:
				case BarcodeType.UPCE_5:
					return (flags | BarcodeDrawFlags.UniBarHeight | BarcodeDrawFlags.HideAddOnText |
						BarcodeDrawFlags.AddOnTextAtTop | BarcodeDrawFlags.AddOnTextAtBottom | BarcodeDrawFlags.NoUpcSmallFont);
			}

			// Return the mask
			return (flags);
		}

		[DescriptionAttribute("Gets the barcode caption")]
		public char[] GetCaption()
		{
			return SafeCloneCharArray(_acMsg);
		}

		[DescriptionAttribute("Gets the check character(s) of the barcode data.")]
		public char[] GetCheckChars()
		{
			// For the Code 128 and EAN-128 types, each check character gets bit 128 set, the
			// marker GetDefaultCaption treats as a special character.
			int				i;
			char[]			chk;

			// Get check characters
			chk = _symbol.GetCheckchars();
			if (chk == null)
				return null;

			// Return them
			switch (_type)
			{
				case BarcodeType.EAN128A:
				case BarcodeType.EAN128B:
				case BarcodeType.EAN128C:
				case BarcodeType.CODE128A:
				case BarcodeType.CODE128B:
				case BarcodeType.CODE128C:
					for (i = 0; i < chk.Length; i++)
						chk[i] = (char) (chk[i] | 128);
					return chk;
				default:
					return chk;
			}
		}

		[DescriptionAttribute("Gets the barcode data.")]
		public char[] GetData()
		{
			return SafeCloneCharArray(_acOrigData);
		}

		/// <summary>
		/// Starts from the full text (GetText(false)) and wraps Code 39 in asterisks when the flag
		/// asks for it. It then removes each character with bit 128 set by shifting the rest left.
		/// Example: A, a marked character, B gives s = 1; the shift yields A, B with len 2. The
		/// loop repeats until no marked character remains, and the array is trimmed only if
		/// something was removed.
		/// </summary>
		internal char[] GetDefaultCaption(BarcodeDrawFlags drawFlags)
		{
			char[]				text, result;
			int					s, t, len;
			char[]				tmp;

			// Get raw data
			text = _symbol.GetText(false);
			if (text == null)
				return null;

			// Add start/stop for code 39 barcodes, otherwise work on a copy
			if ((_type == BarcodeType.CODE39 || _type == BarcodeType.CODE39CHECK) &&
				(drawFlags & BarcodeDrawFlags.ShowCode39StartStop) != 0)
			{
				result = new char[text.Length + 2];
				result[0] = '*';
				Array.Copy(text, 0, result, 1, text.Length);
				result[text.Length + 1] = '*';
				text = result;
			}
			else
			{
				// Copies the text so the removal loop writes to its own array rather than the one
				// GetText returned.
				tmp = new char[text.Length];
				Array.Copy(text, 0, tmp, 0, text.Length);
				text = tmp;
			}

			// Remove special characters
			len = text.Length;
			for (;;)
			{
				for (s = 0; s < len && (text[s] & 128) == 0; s++)
					;
				if (s >= len)
					break;
				s++;
				for (t = s; t < len; t++)
					text[t - 1] = text[t];
				len--;
			}

			// Return an array of right size
			if (len >= text.Length)
				return text;
			result = new char[len];
			Array.Copy(text, 0, result, 0, len);
			return result;
		}

		[DescriptionAttribute("Gets the default barcode caption.")]
		public char[] GetDefaultCaption()
		{
			// The internal overload may return its working array unchanged, and the clone gives
			// the caller a separate array.
			return SafeCloneCharArray(GetDefaultCaption(DrawFlagsFromProperties));
		}

		[DescriptionAttribute("Gets the full barcode data including any check character(s).")]
		public char[] GetFullData()
		{
			return SafeCloneCharArray(_symbol.GetText(false));
		}

		private string GetProblemText()
		{
			// Text is substituted only under DisplayInvalid; the other actions are expressed as
			// flags in DrawFlagsFromProperties.
			if (!_bDataInvalid && !_bAddOnDataInvalid)
				return null;
			if (_invalidDataAction != Calbevan.Barcodes.InvalidDataAction.DisplayInvalid)
				return null;
			return "Invalid Data";
		}
	}


}
