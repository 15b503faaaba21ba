using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

namespace Calbevan.Barcodes {
	// ============================================================
	// Barcode as a Control
	// ============================================================

	// Barcode control
	public class BarcodeControl : Control {

		#region Constructors
		// Constructors

		/////////////////////////////////////////////////////////////////
		// Instance construction
		public BarcodeControl() {

			// Create the Barcode instance
			_barcode = new Barcode();

			// Initialize certain default property values
			base.Font = _barcode.Font;
			// The Font, BackColor and ForeColor defaults are written to base rather than through
			// the overrides. Each override setter writes both base and the Barcode, so going
			// through base only syncs the Control's own copies without assigning the Barcode's
			// values back into itself. The Barcode must already exist at this point, because every
			// value is read from it.
			base.BackColor = _barcode.BackColor;
			base.ForeColor = _barcode.ForeColor;
			// These three fields are readonly, so the constructor is the only place they can be
			// set. They hold whatever the Barcode's members return here and are never reassigned
			// afterwards, even by ResetProperties or a BarcodeType change.
			ClearAreas = _barcode.ClearAreas;
			BarTypeWidths = _barcode.BarTypeWidths;
			SpaceTypeWidths = _barcode.SpaceTypeWidths;

			// We need it this way for the display to update with changes.
			base.ResizeRedraw = true;

			// Barcode changed event from Barcode.
			_barcode.BarcodeChanged += new EventHandler(this.Barcode_BarcodeChanged);

		}

		#endregion

		#region Properties
		// Properties

		/// <summary>
		/// Indicates the barcode characteristics.
		/// </summary>
		[Browsable(false)]
		[Category("Barcode")]
		[Description("Indicates the barcode characteristics.")]
		public BarcodeCharacteristics Characteristics { get { return _barcode.Characteristics; } }

		/// <summary>
		/// Indicates the default barcode caption.
		/// </summary>
		[Browsable(false)]
		[Category("Data")]
		[Description("Indicates the default barcode caption.")]
		public string DefaultCaption { get { return _barcode.DefaultCaption; } }

		/// <summary>
		/// Specifies the barcode caption
		/// </summary>
		[Bindable(true)]
		[Category("Data")]
		[Description("Specifies the barcode caption")]
		public string Caption {
			// Only the Barcode stores the caption. This setter does not call Invalidate, so a
			// repaint comes only through OnBarcodeChanged, a resize or an explicit Invalidate.
			get { return _barcode.Caption; }
			set { _barcode.Caption = value; }
		}

		/// <summary>
		/// Indicates the actual data corresponding to the barcode image.
		/// </summary>
		[Browsable(false)]
		[Category("Data")]
		[Description("Indicates the actual data corresponding to the barcode image.")]
		public string ActualData { get { return _barcode.ActualData; } }

		/// <summary>
		/// Specifies the barcode data.
		/// </summary>
		[Bindable(true)]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Data")]
		[Description("Specifies the barcode data.")]
		public string Data {
			// RefreshProperties.All makes the property grid re-read every property after Data is
			// set. This keeps derived read-only values such as DataInvalid, CheckChars and
			// FullData current in the designer.
			get { return _barcode.Data; }
			set { _barcode.Data = value; }
		}

		/// <summary>
		/// Indicates whether the barcode data is valid.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[Description("Indicates whether the barcode data is valid.")]
		public bool DataInvalid { get { return _barcode.DataInvalid; } }

		/// <summary>
		/// Indicates the check character(s) of the barcode data.
		/// </summary>
		[Category("Data")]
		[Description("Indicates the check character(s) of the barcode data.")]
		public string CheckChars { get { return _barcode.CheckChars; } }

		/// <summary>
		/// Indicates the complete barcode data including any check character(s).
		/// </summary>
		[Browsable(false)]
		[Category("Data")]
		[Description("Indicates the complete barcode data including any check character(s).")]
		public string FullData { get { return _barcode.FullData; } }

		/// <summary>
		/// Specifies the add-on barcode caption
		/// </summary>
		[Bindable(true)]
		[Category("Data")]
		[Description("Specifies the add-on barcode caption")]
		public string AddOnCaption {
			// The add-on caption is stored only in the Barcode. As with Caption, this setter does
			// not invalidate the control.
			get { return _barcode.AddOnCaption; }
			set { _barcode.AddOnCaption = value; }
		}

		/// <summary>
		/// Indicates the actual add-on barcode data corresponding to the add-on barcode image.
		/// </summary>
		[Browsable(false)]
		[Category("Data")]
		[Description("Indicates the actual add-on barcode data corresponding to the add-on barcode image.")]
		public string ActualAddOnData { get { return _barcode.ActualAddOnData; } }

		/// <summary>
		/// Specifies the add-on barcode data.
		/// </summary>
		[Bindable(true)]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Data")]
		[Description("Specifies the add-on barcode data.")]
		public string AddOnData {
			// RefreshProperties.All on this property makes the designer re-read ActualAddOnData
			// and AddOnDataInvalid after the add-on data changes.
			get { return _barcode.AddOnData; }
			set { _barcode.AddOnData = value; }
		}

		/// <summary>
		/// Indicates whether the barcode add-on data is valid.
		/// </summary>
		[Category("Data")]
		[Browsable(false)]
		[Description("Indicates whether the barcode add-on data is valid.")]
		public bool AddOnDataInvalid { get { return _barcode.AddOnDataInvalid; } }

		/// <summary>
		/// Specifies the barcode type/symbology.
		/// </summary>
		[DefaultValue(BarcodeType.CODE39)]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Barcode")]
		[Description("Specifies the barcode type/symbology.")]
		public BarcodeType BarcodeType {
			// Changing the type can change the characteristics, default draw flags and mask
			// reported by other properties. RefreshProperties.All makes the property grid re-query
			// all of them.
			get { return _barcode.BarcodeType; }
			set { _barcode.BarcodeType = value; }
		}

		/// <summary>
		/// Indicates the default draw flags corresponding to the barcode type.
		/// </summary>
		[Category("Appearance")]
		[Description("Indicates the default draw flags.")]
		[Browsable(false)]
		public BarcodeDrawFlags DefaultDrawFlags { get { return _barcode.DefaultDrawFlags; } }

		/// <summary>
		/// Indicates the default draw flags mask.
		/// </summary>
		[Category("Appearance")]
		[Description("Indicates the default draw flags mask.")]
		[Browsable(false)]
		public BarcodeDrawFlags DrawFlagsMask { get { return _barcode.DrawFlagsMask; } }

		/// <summary>
		/// Indicates the draw flags corresponding to the current values of the barcode properties.
		/// </summary>
		[Category("Appearance")]
		[Description("Indicates the draw flags corresponding to the current values of the barcode properties.")]
		[Browsable(false)]
		public virtual BarcodeDrawFlags DrawFlagsFromProperties { get { return _barcode.DrawFlagsFromProperties; } }

		/// <summary>
		/// Specifies the inter-character spacing that appies to certain barcode types.
		/// </summary>
		[Browsable(false)]
		[Category("Barcode")]
		[Description("Specifies the inter-character spacing that appies to certain barcode types.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int InterCharSpace {
			// DesignerSerializationVisibility.Hidden keeps this value out of designer-generated
			// code. A value set at design time is not persisted, so it must be set in code to take
			// effect at run time.
			get { return _barcode.InterCharSpace; }
			set { _barcode.InterCharSpace = value; }
		}

		/// <summary>
		/// Indicates the number of modules making up the barcode, a module being the thinnest bar or space width.
		/// </summary>
		[Category("Barcode")]
		[Description("Indicates the number of modules making up the barcode, a module being the thinnest bar or space width.")]
		public int ModuleCount { get { return _barcode.ModuleCount; } }

		/// <summary>
		/// Specifies whether to ensure the bars/spaces of the same width are all rendered with the same number of pixels.
		/// </summary>
		[DefaultValue(true)]
		[Category("Barcode")]
		[Description("Specifies whether to ensure the bars/spaces of the same width are all rendered with the same number of pixels.")]
		public bool PixelAligned { get { return _barcode.PixelAligned; } set { _barcode.PixelAligned = value; } }

		/// <summary>
		/// Specifies whether to stretch the barcode caption to fit the full width of the barcode.
		/// </summary>
		[DefaultValue(true)]
		[Category("Appearance")]
		[Description("Specifies whether to stretch the barcode caption to fit the full width of the barcode.")]
		public bool StretchText { get { return _barcode.StretchText; } set { _barcode.StretchText = value; } }

		/// <summary>
		/// Specifies the action to take when the barcode data is invalid.
		/// </summary>
		[DefaultValue(InvalidDataAction.DisplayInvalid)]
		[Category("Aktion")]
		[Description("Specifies the action to take when the barcode data is invalid.")]
		public InvalidDataAction InvalidDataAction { get { return _barcode.InvalidDataAction; } set { _barcode.InvalidDataAction = value; } }

		/// <summary>
		/// Specifies the orientation of the barcode image.
		/// </summary>
		[DefaultValue(BarcodeOrientation.BottomFacing)]
		[Category("Darstellung")]
		[Description("Specifies the orientation of the barcode image.")]
		public BarcodeOrientation Orientation { get { return _barcode.Orientation; } set { _barcode.Orientation = value; } }

		/// <summary>
		/// Specifies the font to use to draw the barcode caption.
		/// </summary>
		[DefaultValue("Arial; 9pt")]
		[Category("Appearance")]
		[Description("Specifies the font to use to draw the barcode caption.")]
		public override Font Font { get { return _barcode.Font; } set { base.Font = value; _barcode.Font = value; } }

		/// <summary>
		/// Specifies the background color of the barcode image.
		/// </summary>
		[DefaultValue("White")]
		[Category("Appearance")]
		[Description("Specifies the background color of the barcode image.")]
		public override Color BackColor { get { return _barcode.BackColor; } set { base.BackColor = value; _barcode.BackColor = value; } }

		/// <summary>
		/// Specifies the color of the barcode bars and caption(s).
		/// </summary>
		[DefaultValue("Black")]
		[Category("Appearance")]
		[Description("Specifies the color of the barcode bars and caption(s).")]
		public override Color ForeColor { get { return _barcode.ForeColor; } set { base.ForeColor = value; _barcode.ForeColor = value; } }

		/// <summary>
		/// Specifies the position of the barcode caption.
		/// </summary>
		[DefaultValue(BarcodeTextPosition.Below)]
		[Category("Darstellung")]
		[Description("Specifies the position of the barcode caption.")]
		public BarcodeTextPosition TextPosition { get { return _barcode.TextPosition; } set { _barcode.TextPosition = value; } }

		/// <summary>
		/// EditorBrowsable Never and Browsable false hide this from IntelliSense and the property
		/// grid. It remains public, though, and can still be read and written from code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Specifies by how much to adjust the top caption lower.")]
		[Category("Appearance")]
		[Browsable(false)]
		public float LowerTopTextBy { get { return _barcode.LowerTopTextBy; } set { _barcode.LowerTopTextBy = value; } }

		/// <summary>
		/// This is hidden the same way as LowerTopTextBy and is equally settable from code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Specifies by how much to adjust the bottom caption higher.")]
		[Category("Appearance")]
		[Browsable(false)]
		public float RaiseBottomTextBy { get { return _barcode.RaiseBottomTextBy; } set { _barcode.RaiseBottomTextBy = value; } }

		/// <summary>
		/// Specifies the position of the add-on barcode caption.
		/// </summary>
		[DefaultValue(BarcodeTextPosition.Above)]
		[Category("Darstellung")]
		[Description("Specifies the position of the add-on barcode caption.")]
		public BarcodeTextPosition AddOnTextPosition { get { return _barcode.AddOnTextPosition; } set { _barcode.AddOnTextPosition = value; } }

		/// <summary>
		/// Specifies whether to adjust proportionally the barcode height when the barcode width is changed due to pixel alignment.
		/// </summary>
		[DefaultValue(false)]
		[Category("Appearance")]
		[Description("Specifies whether to adjust proportionally the barcode height when the barcode width is changed due to pixel alignment.")]
		public bool RetainAspectRatio { get { return _barcode.RetainAspectRatio; } set { _barcode.RetainAspectRatio = value; } }

		/// <summary>
		/// Specifies whether to use a single bar length to draw both the long and short bars.
		/// </summary>
		[DefaultValue(false)]
		[Description("Specifies whether to use a single bar length to draw both the long and short bars.")]
		[Category("Appearance")]
		public bool UniBarHeight { get { return _barcode.UniBarHeight; } set { _barcode.UniBarHeight = value; } }

		/// <summary>
		/// Specifies whether to use a smaller font to draw the first and last
		///		characters of a UPC barcode caption.
		/// </summary>
		[DefaultValue(true)]
		[Category("Appearance")]
		[Description("Specifies whether to use a smaller font to draw the first and last characters of a UPC barcode caption.")]
		public bool UpcSmallFont { get { return _barcode.UpcSmallFont; } set { _barcode.UpcSmallFont = value; } }

		/// <summary>
		/// Specifies whether to use a "*" to start and end the caption of a Code 39 barcode.
		/// </summary>
		[DefaultValue(true)]
		[Category("Appearance")]
		[Description("Specifies whether to use a \"*\" to start and end the caption of a Code 39 barcode.")]
		public bool ShowCode39StartStop { get { return _barcode.ShowCode39StartStop; } set { _barcode.ShowCode39StartStop = value; } }

		/// <summary>
		/// Specifies the horizontal alignment of the barcode image within the target rectangle.
		/// </summary>
		[DefaultValue(BarcodeHorizontalAlignment.Left)]
		[Category("Darstellung")]
		[Description("Specifies the horizontal alignment of the barcode image within the target rectangle.")]
		public BarcodeHorizontalAlignment HorizontalAlignment { get { return _barcode.HorizontalAlignment; } set { _barcode.HorizontalAlignment = value; } }

		/// <summary>
		/// Specifies the vertical alignment of the barcode image within the target rectangle.
		/// </summary>
		[DefaultValue(BarcodeVerticalAlignment.Top)]
		[Category("Darstellung")]
		[Description("Specifies the vertical alignment of the barcode image within the target rectangle.")]
		public BarcodeVerticalAlignment VerticalAlignment { get { return _barcode.VerticalAlignment; } set { _barcode.VerticalAlignment = value; } }

		/// <summary>
		/// Indicates the actual rectangle occupied by the entire barcode.
		/// </summary>
		[Browsable(false)]
		[Category("Layout")]
		[Description("Indicates the actual rectangle occupied by the entire barcode.")]
		public RectangleF ActualRectangle { get { return _barcode.ActualRectangle; } }

		/// <summary>
		/// Indicates the actual rectangle occupied by the main barcode.
		/// </summary>
		[Browsable(false)]
		[Category("Layout")]
		[Description("Indicates the actual rectangle occupied by the main barcode.")]
		public RectangleF ActualMainRectangle { get { return _barcode.ActualMainRectangle; } }

		/// <summary>
		/// Indicates the actual rectangle occupied by the add-on barcode.
		/// </summary>
		[Browsable(false)]
		[Category("Layout")]
		[Description("Indicates the actual rectangle occupied by the add-on barcode.")]
		public RectangleF ActualAddOnRectangle { get { return _barcode.ActualAddOnRectangle; } }

		/// <summary>
		/// Barcode clear areas collection.
		/// </summary>
		[Description("Barcode clear areas collection.")]
		public readonly ClearAreaCollection ClearAreas;

		/// <summary>
		/// Bar type widths collection.
		/// </summary>
		[Description("Bar type widths collection.")]
		public readonly StripeTypeWidthCollection BarTypeWidths;

		/// <summary>
		/// Space type widths collection.
		/// </summary>
		[Description("Space type widths collection.")]
		public readonly StripeTypeWidthCollection SpaceTypeWidths;

		/// <summary>
		/// Indicates whether the trial period has expired.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Category("Barcode")]
		[Description("Indicates whether the trial period has expired.")]
		[Browsable(false)]
		public bool TrialExpired { get { return _barcode.TrialExpired; } }

		/// <summary>
		/// Gets a reference to the Barcode instance owned by this control.
		/// </summary>
		[Browsable(false)]
		public Barcode Barcode { get { return _barcode; } }

		#endregion

		#region Functions
		// Functions

		/// <summary>
		/// Converts an image format to a MIME type.
		/// </summary>
		/// <param name="format"> image format (can be a RawFormat of a previously instantiated
		///		image)
		/// </param>
		/// <returns>image format MIME type</returns>
		[Description("Converts an image format to a MIME type.")]
		public static string ImageFormatToMimeType(ImageFormat format) {
			// This is static and forwards to Barcode, so callers can use it without creating a
			// control.
			return Barcode.ImageFormatToMimeType(format);
		}

		/// <summary>
		/// Generates a barcode image and writes it to an output stream.
		/// </summary>
		/// <param name="imageType"> image output format</param>
		/// <param name="barcodeWidth"> negative barcode width is interpreted as bar width, in pixels</param>
		/// <param name="barcodeHeight"> negative barcode height is interpreted as character height, in pixels</param>
		/// <param name="isBarWidth"> indicates whether the barcode width/height specifies bar width/character height</param>
		/// <param name="transparent">whether the background of the barcode should be transparent</param>
		/// <param name="textOnly">if non-null, only draws the the
		///		<paramref name="textOnly"/> string; otherwise, draws the
		///		whole barcode.
		/// </param>
		/// <param name="os">output stream</param>
		[Description("Generates a barcode image and writes it to an output stream.")]
		public void MakeImage(ImageFormat imageType, int barcodeWidth, int barcodeHeight, bool isBarWidth, bool transparent, string textOnly, Stream os) {
			// Only the owned Barcode is used here. The control's window, size and painted state
			// play no part, so the image reflects the Barcode's properties plus the arguments
			// given. A negative width or height switches to the per-bar or per-character meaning
			// described in the parameter notes.
			_barcode.MakeImage(imageType, barcodeWidth, barcodeHeight, isBarWidth, transparent, textOnly, os);
		}

		/// <summary>
		/// Generates a barcode image and saves it to a file.
		/// </summary>
		/// <param name="imageType"> image output format</param>
		/// <param name="barcodeWidth"> negative barcode width is interpreted as bar width, in pixels</param>
		/// <param name="barcodeHeight"> negative barcode height is interpreted as character height, in pixels</param>
		/// <param name="isBarWidth"> indicates whether the barcode width/height specifies bar width/character height</param>
		/// <param name="transparent">whether the background of the barcode should be transparent</param>
		/// <param name="textOnly">if non-null, only draws the the
		///		<paramref name="textOnly"/> string; otherwise, draws the
		///		whole barcode.
		/// </param>
		/// <param name="pathFile">barcode image filepath + name</param>
		[Description("Generates a barcode image and saves it to a file.")]
		public void SaveImage(ImageFormat imageType, int barcodeWidth, int barcodeHeight, bool isBarWidth, bool transparent, string textOnly, string pathFile) {
			// This works like MakeImage, but writes the result to the path given instead of a
			// caller-supplied stream.
			_barcode.SaveImage(imageType, barcodeWidth, barcodeHeight, isBarWidth, transparent, textOnly, pathFile);
		}

		/// <summary>
		/// Gets the barcode characteristics given a barcode type.
		/// </summary>
		/// <param name="barcodeType">barcode type</param>
		/// <returns>barcode characteristics</returns>
		[Description("Gets the barcode characteristics given a barcode type.")]
		public static BarcodeCharacteristics GetBarcodeCharacteristics(BarcodeType barcodeType) {
			// This is a static pass-through, so a type's characteristics can be queried without
			// changing this control's BarcodeType.
			return Barcode.GetBarcodeCharacteristics(barcodeType);
		}

		/// <summary>
		/// Gets the default draw flags given a barcode type.
		/// </summary>
		/// <param name="barcodeType">barcode type</param>
		/// <returns>default draw flags</returns>
		[Description("Gets the default draw flags given a barcode type.")]
		public static BarcodeDrawFlags GetBarcodeDefaultDrawFlags(BarcodeType barcodeType) {
			// This is static and takes the type as an argument. It can therefore differ from
			// DefaultDrawFlags, which follows the control's current BarcodeType.
			return Barcode.GetBarcodeDefaultDrawFlags(barcodeType);
		}

		/// <summary>
		/// Gets the default draw flags mask given a barcode type.
		/// </summary>
		/// <param name="barcodeType">barcode type</param>
		/// <returns>default draw flags mask</returns>
		[Description("Gets the default draw flags mask given a barcode type.")]
		public static BarcodeDrawFlags GetBarcodeDrawFlagsMask(BarcodeType barcodeType) {
			// This static counterpart of DrawFlagsMask answers for any type, not just the
			// control's current one.
			return Barcode.GetBarcodeDrawFlagsMask(barcodeType);
		}

		/// <summary>
		/// Draws the barcode to a Graphics object.
		/// </summary>
		/// <param name="g"> Graphics object</param>
		/// <param name="rect"> target drawing area</param>
		/// <param name="unit"> target drawing area rect units</param>
		/// <param name="scale"> scale the entire render by a factor</param>
		/// <param name="orientation"> barcode orientation</param>
		/// <param name="font"> font to use for caption</param>
		/// <param name="clrFore"> foreground color</param>
		/// <param name="clrBack"> background color</param>
		/// <param name="flags"> element to paint and extra behavior flags</param>
		/// <param name="textOnlyString">if non-null, only draws the
		///		<paramref name="textOnlyString"/> string; otherwise, draws the
		///		whole barcode.
		/// </param>
		[Description("Draws the barcode to a Graphics object.")]
		public void Draw(Graphics g, RectangleF rect, GraphicsUnit unit, float scale, BarcodeOrientation orientation, Font font, Color clrFore, Color clrBack, BarcodeDrawFlags flags, string textOnlyString) {
			// This overload takes orientation, font and colors as explicit arguments. It forwards
			// them unchanged to the Barcode, and nothing on this control is modified by the call.
			_barcode.Draw(g, rect, unit, scale, orientation, font, clrFore, clrBack, flags, textOnlyString);
		}

		/// <summary>
		/// Draws the barcode to a Graphics object.
		/// </summary>
		/// <param name="g">Graphics object</param>
		/// <param name="rect">target drawing area</param>
		/// <param name="unit">target drawing area rect units</param>
		/// <param name="scale">scale the entire render by a factor</param>
		/// <param name="extraFlags">extra behavior flags</param>
		/// <param name="textOnlyString">if non-null, only draws the
		///		<paramref name="textOnlyString"/> string; otherwise, draws the
		///		whole barcode.
		/// </param>
		[Description("Draws the barcode to a Graphics object.")]
		public void Draw(Graphics g, RectangleF rect, GraphicsUnit unit, float scale, BarcodeDrawFlags extraFlags, string textOnlyString) {
			// There is no explicit orientation, font or colors here. Only the unit, scale and
			// extra flags are passed on, together with the target rectangle.
			_barcode.Draw(g, rect, unit, scale, extraFlags, textOnlyString);
		}

		/// <summary>
		/// Draws the barcode to a Graphics object.
		/// </summary>
		/// <param name="g"> Graphics object</param>
		/// <param name="rect"> target drawing area</param>
		/// <param name="extraFlags"> extra behavior flags</param>
		/// <param name="textOnlyString">if non-null, only draws the
		///		<paramref name="textOnlyString"/> string; otherwise, draws the
		///		whole barcode.
		/// </param>
		[Description("Draws the barcode to a Graphics object.")]
		public void Draw(Graphics g, RectangleF rect, BarcodeDrawFlags extraFlags, string textOnlyString) {
			// This is the overload OnPaint uses, passing the client rectangle, PaintWholeRect and
			// a null text-only string.
			_barcode.Draw(g, rect, extraFlags, textOnlyString);
		}

		/// <summary>
		/// Resets the barcode properties to default values.
		/// </summary>
		[Description("Resets the barcode properties to default values.")]
		public void ResetProperties() {
			// Only the Barcode is reset. The base Control's Font, BackColor and ForeColor keep
			// their last values, while the overridden getters report the Barcode's values. The
			// ClearAreas, BarTypeWidths and SpaceTypeWidths fields are not reassigned.
			_barcode.ResetProperties();
		}

		/// <summary>
		/// Do special processing.
		/// </summary>
		/// <param name="special">
		///		Special indicator string.
		/// </param>
		/// <returns>
		///		A CSV string.
		/// </returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Do special processing.")]
		public static string SpecialProcess(string special) {
			// This is hidden from IntelliSense and forwarded as a static call. The return value is
			// whatever string Barcode.SpecialProcess produces for the given indicator.
			return Barcode.SpecialProcess(special);
		}

		/// <summary>
		/// Sets the barcode caption
		/// </summary>
		[Description("Sets the barcode caption")]
		public void SetCaption(char[] caption) {
			_barcode.SetCaption(caption);
		}

		/// <summary>
		/// Gets the barcode caption
		/// </summary>
		[Description("Gets the barcode caption")]
		public char[] GetCaption() {
			return _barcode.GetCaption();
		}

		/// <summary>
		/// Sets the barcode data.
		/// </summary>
		[Description("Sets the barcode data.")]
		public void SetData(char[] data) {
			_barcode.SetData(data);
		}

		/// <summary>
		/// Gets the barcode data.
		/// </summary>
		[Description("Gets the barcode data.")]
		public char[] GetData() {
			return _barcode.GetData();
		}

		/// <summary>
		/// Gets the default barcode caption.
		/// </summary>
		[Description("Gets the default barcode caption.")]
		public char[] GetDefaultCaption() {
			return _barcode.GetDefaultCaption();
		}

		/// <summary>
		/// Sets the add-on barcode caption
		/// </summary>
		[Description("Sets the add-on barcode caption")]
		public void SetAddOnCaption(char[] caption) {
			_barcode.SetAddOnCaption(caption);
		}

		/// <summary>
		/// Gets the add-on barcode caption
		/// </summary>
		[Description("Gets the add-on barcode caption")]
		public char[] GetAddOnCaption() {
			return _barcode.GetAddOnCaption();
		}

		/// <summary>
		/// Sets the add-on barcode data.
		/// </summary>
		[Description("Sets the add-on barcode data.")]
		public void SetAddOnData(char[] data) {
			_barcode.SetAddOnData(data);
		}

		/// <summary>
		/// Gets the add-on barcode data.
		/// </summary>
		[Description("Gets the add-on barcode data.")]
		public char[] GetAddOnData() {
			return _barcode.GetAddOnData();
		}

		/// <summary>
		/// Gets the actual data corresponding to the barcode image.
		/// </summary>
		[Description("Gets the actual data corresponding to the barcode image.")]
		public char[] GetActualData() {
			return _barcode.GetActualData();
		}

		/// <summary>
		/// Gets the actual add-on barcode data corresponding to the add-on barcode image.
		/// </summary>
		[Description("Gets the actual add-on barcode data corresponding to the add-on barcode image.")]
		public char[] GetActualAddOnData() {
			return _barcode.GetActualAddOnData();
		}

		/// <summary>
		/// Gets the check character(s) of the barcode data.
		/// </summary>
		[Description("Gets the check character(s) of the barcode data.")]
		public char[] GetCheckChars() {
			return _barcode.GetCheckChars();
		}

		/// <summary>
		/// Gets the full barcode data including any check character(s).
		/// </summary>
		[Description("Gets the full barcode data including any check character(s).")]
		public char[] GetFullData() {
			return _barcode.GetFullData();
		}

		/// <summary>
		/// Sets the properties based on the given draw flags.
		/// </summary>
		[Description("Sets the barcode properties based on the given draw flags.")]
		public void SetPropertiesFromDrawFlags(BarcodeDrawFlags flags) {
			// This is the inverse direction of DrawFlagsFromProperties: flags go in and the
			// Barcode's properties are updated from them.
			_barcode.SetPropertiesFromDrawFlags(flags);
		}

		/// <summary>
		/// Returns an enumerator to enumerate the supported barcode types/symbologies.
		/// </summary>
		[Description("Returns an enumerator to enumerate the supported barcode types/symbologies.")]
		public static BarcodeTypeEnumerator EnumerateBarcodeTypes() {
			// This is static, so the supported types can be listed before any control exists.
			return Barcode.EnumerateBarcodeTypes();
		}

		/// <summary>
		/// Sets the copyright text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Sets the copyright text.")]
		public static void SetCopyrightText(string text) {
			Barcode.SetCopyrightText(text);
		}

		/// <summary>
		/// Returns an enumerator to enumerate the bars in the barcode image.
		/// </summary>
		[Description("Returns an enumerator to enumerate the bars in the barcode image.")]
		public BarEnumerator EnumerateBars(int moduleWidth) { return _barcode.EnumerateBars(moduleWidth); }

		/// <summary>
		/// This is hidden from IntelliSense, but it is public and callable. It acts only on the
		/// owned Barcode.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UseDefaultData() {
			_barcode.UseDefaultData();
		}

		/// <summary>
		/// This is the add-on counterpart of UseDefaultData and is hidden the same way.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UseDefaultAddOnData() {
			_barcode.UseDefaultAddOnData();
		}

		#endregion

		#region Events
		// Events

		/// <summary>
		/// Barcode changed event.
		/// </summary>
		public event EventHandler BarcodeChanged;

		#endregion

		#region Methods
		// Methods

		/// <summary>
		/// Raises the barcode changed event.
		/// </summary>
		[Description("Raises the barcode changed event.")]
		protected internal virtual void OnBarcodeChanged(EventArgs e) {
			// Invalidate runs before subscribers are notified, so a repaint is already queued even
			// if a handler throws. An event with no subscribers is null, hence the check before
			// raising it. The sender is this control.
			Invalidate();
			if (BarcodeChanged != null) BarcodeChanged(this, e);
		}
		#endregion

		#region Event Handlers
		// Event Handlers

		/// <summary>
		/// Barcode changed event from Barcode.
		/// </summary>
		private void Barcode_BarcodeChanged(object sender, EventArgs e) {
			// The Barcode's change is re-raised with the control as sender. Subscribers of
			// BarcodeChanged therefore see the control, and the original EventArgs pass through
			// unchanged.
			OnBarcodeChanged(e);
		}

		/// <summary>
		/// Only the base Control is disposed. The owned Barcode and the handler subscribed to it in
		/// the constructor are left as they are.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}
		#endregion

		#region Protected Overriden Methods
		// Protected Overriden Methods:

		/// <summary>
		/// Is called whenever the Paint event occurs.
		///		Fills the client area and draws the barcode over it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			// base.OnPaint raises the Paint event first, so anything a Paint handler draws is
			// covered by the gray fill that follows.
			base.OnPaint(e);
			// Gray covers the whole client area before the barcode is drawn, so it shows wherever
			// the barcode drawing leaves pixels untouched.
			e.Graphics.FillRectangle(Brushes.Gray, 0, 0, ClientSize.Width, ClientSize.Height);
			// ClientRectangle converts implicitly to RectangleF. A null text-only string draws the
			// whole barcode, and no unit or scale is given, so the shortest Draw overload applies.
			// ResizeRedraw, set in the constructor, makes this run again after every resize.
			_barcode.Draw(e.Graphics, ClientRectangle, BarcodeDrawFlags.PaintWholeRect, null);
		}

		#endregion

		#region Private Methods
		// Private Methods:

		private void OnPropertyChanged() {
			Invalidate();
		}

		#endregion		

		#region Private Instance Variables
		// Private Instance Variables:

		// Barcode instance owned by this control
		private Barcode _barcode;
		#endregion
	}

}
