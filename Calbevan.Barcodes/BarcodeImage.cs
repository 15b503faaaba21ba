/*
 * Wraps a Barcode object in an ASP.NET Image control so that a page can declare a barcode and have
 * it emitted as an img tag. The tag's src carries the barcode settings as a query string. Many
 * properties and methods pass straight through to the private Barcode instance, which holds the
 * symbology, data, captions and colors. The control itself keeps only the image size, the bar
 * width, the image format and the transparency. At render time MakeFullImageUrl joins the resolved
 * ImageUrl with MakeImageUrlParams, which first copies the control's FontInfo into the barcode's
 * Font and then URL-encodes the pairs built by BarcodeWeb.MakeHttpQueryString. The Draw, MakeImage
 * and SaveImage methods act directly on that same Barcode instance and do not go through a URL.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
namespace Calbevan.Barcodes
{
    /// <summary>
    /// The designer treats Data as the default property, and the toolbox inserts a bare
    /// runat=server tag for this control.
    /// </summary>
    [DefaultProperty("Data")]
    [ToolboxData("<{0}:BarcodeImage runat=server></{0}:BarcodeImage>")]
    public class BarcodeImage : System.Web.UI.WebControls.Image
    {
        /// <summary>
        /// Creates the Barcode that backs every pass-through member, then seeds the control's own
        /// state from it so that both start out agreeing. The barcode's font is copied into the
        /// control's FontInfo, and the color setters write the barcode's colors into the base
        /// control's style as well. The readonly collection fields are set to the barcode's own
        /// collection objects, so adding items to ClearAreas, BarTypeWidths or SpaceTypeWidths on
        /// the control changes what the barcode draws.
        /// </summary>
        public BarcodeImage()
        {
            // create barcode and pick up some of its defaults
            _barcode = new Barcode();

            // FontInfo is the web-side font description. The copy keeps the name, the size in
            // points and the style flags, so FontFromFontInfo can later rebuild an equivalent font
            // when the URL is made.
            SetFontInfoFromFont(Font, _barcode.Font);
            // Goes through the overridden setter, which stores the color in the base control as
            // well as in the barcode. The rendered style and the generated image therefore start
            // with the same background.
            this.BackColor = _barcode.BackColor;
            this.ForeColor = _barcode.ForeColor;


            // Default target for the src attribute. MakeImageUrlBase resolves it relative to the
            // control, and MakeFullImageUrl appends the encoded barcode settings as its query
            // string.
            this.ImageUrl = "Barcode.aspx";
            // GIF is the format sent in the query string unless ImageFormat is changed.
            _imageFormat = ImageFormat.Gif;

            // initialize other values
            _barWidth = 1; // 1 pixel
            // Zero means no pixel image width is given. MakeImageUrlParams uses this value only
            // when BarWidth is zero or negative.
            _barcodeWidth = 0;	// use barWidth to specify image width
            // Image height in pixels that is sent in the query string; the barcode itself is never
            // given this value.
            _barcodeHeight = 40;
            _transparent = false;

            // make references to barcode custom generation lists
            ClearAreas = _barcode.ClearAreas;
            BarTypeWidths = _barcode.BarTypeWidths;
            SpaceTypeWidths = _barcode.SpaceTypeWidths;
        }

        #region Properties

        /// <summary>
        /// Read-only results such as this one come from the Barcode instance and are hidden from
        /// the property grid; the control adds nothing to them.
        /// </summary>
        [System.ComponentModel.Description("Indicates the actual add-on barcode data corresponding to the add-on barcode image.")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Browsable(false)]
        public string ActualAddOnData
        {
            get { return _barcode.ActualAddOnData; }
        }

        [System.ComponentModel.Description("Indicates the actual rectangle occupied by the add-on barcode.")]
        [System.ComponentModel.Category("Layout")]
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.RectangleF ActualAddOnRectangle
 {
            get { return _barcode.ActualAddOnRectangle; }
        }

        [System.ComponentModel.Description("Indicates the actual data corresponding to the barcode image.")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Browsable(false)]
        public string ActualData
        {
            get { return _barcode.ActualData; }
        }

        [System.ComponentModel.Description("Indicates the actual rectangle occupied by the main barcode.")]
        [System.ComponentModel.Category("Layout")]
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.RectangleF ActualMainRectangle
 {
            get { return _barcode.ActualMainRectangle; }
        }

        [System.ComponentModel.Description("Indicates the actual rectangle occupied by the entire barcode.")]
        [System.ComponentModel.Category("Layout")]
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.RectangleF ActualRectangle
 {
            get { return _barcode.ActualRectangle; }
        }

        [System.ComponentModel.Description("Specifies the add-on barcode caption")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        public string AddOnCaption
        {
            get { return _barcode.AddOnCaption; }
            set
            {
                _barcode.AddOnCaption = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// RefreshProperties.All tells the designer to re-query every property after this one
        /// changes.
        /// </summary>
        [System.ComponentModel.Description("Specifies the add-on barcode data.")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string AddOnData
        {
            get { return _barcode.AddOnData; }
            set
            {
                _barcode.AddOnData = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Indicates whether the barcode add-on data is valid.")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Browsable(false)]
        public bool AddOnDataInvalid
        {
            get { return _barcode.AddOnDataInvalid; }
        }

        [System.ComponentModel.Description("Specifies the position of the add-on barcode caption.")]
        [System.ComponentModel.Category("Darstellung")]
        [System.ComponentModel.DefaultValue(BarcodeTextPosition.Above)]
        public BarcodeTextPosition AddOnTextPosition
        {
            get { return _barcode.AddOnTextPosition; }
            set
            {
                _barcode.AddOnTextPosition = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The getter reads the barcode, not the base control. Only this setter writes both, so
        /// setting the color through the Barcode property leaves the base style holding the old
        /// value.
        /// </summary>
        [System.ComponentModel.Description("Specifies the background color of the barcode image.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("White")]
        public override System.Drawing.Color BackColor
        {
            get { return _barcode.BackColor; }
            set
            {
                base.BackColor = value;
                _barcode.BackColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Exposes the backing instance itself. Changes made through it show up in later URLs and
        /// drawings, because every pass-through member reads this same object.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Barcode Barcode
        {
            get { return _barcode; }
        }

        /// <summary>
        /// Stored on the control, not in the barcode, so it reaches the image only through
        /// MakeImageUrlParams. Draw, MakeImage and SaveImage ignore it and take their sizes from
        /// their arguments.
        /// </summary>
        [System.ComponentModel.Description("Specifies the height of the barcode image.")]
        [System.ComponentModel.Category("Appearance")]
        public int BarcodeHeight
        {
            get { return _barcodeHeight; }
            set
            {
                _barcodeHeight = value;
            }
        }

        [System.ComponentModel.Description("Specifies the barcode type/symbology.")]
        [System.ComponentModel.Category("Barcode")]
        [System.ComponentModel.DefaultValue(BarcodeType.CODE39)]
        [RefreshProperties(RefreshProperties.All)]
        public BarcodeType BarcodeType
        {
            get { return _barcode.BarcodeType; }
            set
            {
                _barcode.BarcodeType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Pixel width of the image, used only when BarWidth is zero or negative. For example,
        /// BarWidth 0 with BarcodeWidth 300 sends width 300 with isBarWidth false.
        /// </summary>
        [System.ComponentModel.Description("Specifies the width of the barcode image.")]
        [System.ComponentModel.Category("Appearance")]
        public int BarcodeWidth
        {
            get { return _barcodeWidth; }
            set
            {
                _barcodeWidth = value;
            }
        }

        /// <summary>
        /// Width of the narrowest bar in pixels. Any positive value overrides BarcodeWidth in the
        /// query string and marks the sent width as a bar width. With the defaults of 1 and 0, the
        /// URL carries width 1 with isBarWidth true.
        /// </summary>
        [System.ComponentModel.Description("Specifies the width of the narrowest bar.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public int BarWidth
        {
            get { return _barWidth; }
            set
            {
                _barWidth = value;
            }
        }

        [System.ComponentModel.Description("Specifies the barcode caption")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        public string Caption
        {
            get { return _barcode.Caption; }
            set
            {
                _barcode.Caption = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Indicates the barcode characteristics.")]
        [System.ComponentModel.Category("Barcode")]
        [System.ComponentModel.Browsable(false)]
        public BarcodeCharacteristics Characteristics
        {
            get { return _barcode.Characteristics; }
        }

        [System.ComponentModel.Description("Indicates the check character(s) of the barcode data.")]
        [System.ComponentModel.Category("Data")]
        public string CheckChars
        {
            get { return _barcode.CheckChars; }
        }

        [System.ComponentModel.Description("Specifies the barcode data.")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string Data
        {
            get { return _barcode.Data; }
            set
            {
                _barcode.Data = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Indicates whether the barcode data is valid.")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Browsable(true)]
        public bool DataInvalid
        {
            get { return _barcode.DataInvalid; }
        }

        [System.ComponentModel.Description("Indicates the default barcode caption.")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Browsable(false)]
        public string DefaultCaption
        {
            get { return _barcode.DefaultCaption; }
        }

        [System.ComponentModel.Description("Indicates the default draw flags.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(false)]
        public BarcodeDrawFlags DefaultDrawFlags
        {
            get { return _barcode.DefaultDrawFlags; }
        }


        [System.ComponentModel.Description("Indicates the draw flags corresponding to the current values of the barcode properties.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(false)]
        public virtual BarcodeDrawFlags DrawFlagsFromProperties
        {
            get { return _barcode.DrawFlagsFromProperties; }
        }

        [System.ComponentModel.Description("Indicates the default draw flags mask.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(false)]
        public BarcodeDrawFlags DrawFlagsMask
        {
            get { return _barcode.DrawFlagsMask; }
        }

        /// <summary>
        /// Only the getter is overridden, and the returned FontInfo is edited in place. Those edits
        /// reach the barcode only when MakeImageUrlParams converts the FontInfo, so Draw or
        /// MakeImage called before any URL is built still uses the barcode's earlier font.
        /// </summary>
        [System.ComponentModel.Description("Specifies the font to use to draw the barcode caption.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("Arial, 9pt")]
        [System.ComponentModel.Browsable(true)]
        public override FontInfo Font
        {
            get { return base.Font; }
        }


        [System.ComponentModel.Description("Specifies the color of the barcode bars and caption(s).")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("Black")]
        public override System.Drawing.Color ForeColor
        {
            // Like BackColor, the getter reads the barcode, and this setter keeps the base style
            // and the barcode in step.
            get { return _barcode.ForeColor; }
            set
            {
                base.ForeColor = value;
                _barcode.ForeColor = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Indicates the complete barcode data including any check character(s).")]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Browsable(false)]
        public string FullData
        {
            get { return _barcode.FullData; }
        }

        /// <summary>
        /// Held by the control and sent only in the query string. MakeImage and SaveImage take
        /// their format as an argument instead.
        /// </summary>
        [System.ComponentModel.Description("Specifies the image format the barcode is to be generated in.")]
        [System.ComponentModel.Category("Appearance")]
        public ImageFormat ImageFormat
        {
            get { return _imageFormat; }
            set
            {
                _imageFormat = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Specifies the inter-character spacing that appies to certain barcode types.")]
        [System.ComponentModel.Category("Barcode")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int InterCharSpace
        {
            get { return _barcode.InterCharSpace; }
            set
            {
                _barcode.InterCharSpace = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Specifies the action to take when the barcode data is invalid.")]
        [System.ComponentModel.Category("Aktion")]
        [System.ComponentModel.DefaultValue(InvalidDataAction.DisplayInvalid)]
        public InvalidDataAction InvalidDataAction
        {
            get { return _barcode.InvalidDataAction; }
            set
            {
                _barcode.InvalidDataAction = value;
            }
        }

        [System.ComponentModel.Description("Specifies by how much to adjust the top caption lower.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public float LowerTopTextBy
        {
            get { return _barcode.LowerTopTextBy; }
            set
            {
                _barcode.LowerTopTextBy = value;
            }
        }

        [System.ComponentModel.Description("Indicates the number of modules making up the barcode, a module being the thinnest bar or space width.")]
        [System.ComponentModel.Category("Barcode")]
        public int ModuleCount
        {
            get { return _barcode.ModuleCount; }
        }

        [System.ComponentModel.Description("Specifies the orientation of the barcode image.")]
        [System.ComponentModel.Category("Darstellung")]
        [System.ComponentModel.DefaultValue(BarcodeOrientation.BottomFacing)]
        public BarcodeOrientation Orientation
        {
            get { return _barcode.Orientation; }
            set
            {
                _barcode.Orientation = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Specifies whether to ensure the bars/spaces of the same width are all rendered with the same number of pixels.")]
        [System.ComponentModel.Category("Barcode")]
        [System.ComponentModel.DefaultValue(true)]
        public bool PixelAligned
        {
            get { return _barcode.PixelAligned; }
            set
            {
                _barcode.PixelAligned = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Specifies by how much to adjust the bottom caption higher.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public float RaiseBottomTextBy
        {
            get { return _barcode.RaiseBottomTextBy; }
            set
            {
                _barcode.RaiseBottomTextBy = value;
            }
        }

        [System.ComponentModel.Description("Specifies whether to adjust proportionally the barcode height when the barcode width is changed due to pixel alignment.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(false)]
        public bool RetainAspectRatio
        {
            get { return _barcode.RetainAspectRatio; }
            set
            {
                _barcode.RetainAspectRatio = value;
                OnPropertyChanged();
            }
        }
        [System.ComponentModel.Description("Specifies whether to use a \"*\" to start and end the caption of a Code 39 barcode.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowCode39StartStop
        {
            get { return _barcode.ShowCode39StartStop; }
            set
            {
                _barcode.ShowCode39StartStop = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Specifies whether to stretch the barcode caption to fit the full width of the barcode.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
        public bool StretchText
        {
            get { return _barcode.StretchText; }
            set
            {
                _barcode.StretchText = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Specifies the position of the barcode caption.")]
        [System.ComponentModel.Category("Darstellung")]
        [System.ComponentModel.DefaultValue(BarcodeTextPosition.Below)]
        public BarcodeTextPosition TextPosition
        {
            get { return _barcode.TextPosition; }
            set
            {
                _barcode.TextPosition = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like ImageFormat, this is held by the control and used only when the URL is built.
        /// </summary>
        [System.ComponentModel.Description("Specifies the barcode image generated should be transparent.")]
        [System.ComponentModel.Category("Appearance")]
        public bool Transparent
        {
            get { return _transparent; }
            set
            {
                _transparent = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Indicates whether the trial period has expired.")]
        [System.ComponentModel.Category("Barcode")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public bool TrialExpired
        {
            get { return _barcode.TrialExpired; }
        }


        [System.ComponentModel.Description("Specifies whether to use a single bar length to draw both the long and short bars.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(false)]
        public bool UniBarHeight
        {
            get { return _barcode.UniBarHeight; }
            set
            {
                _barcode.UniBarHeight = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("Specifies whether to use a smaller font to draw the first and last characters of a UPC barcode caption.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
        public bool UpcSmallFont
        {
            get { return _barcode.UpcSmallFont; }
            set
            {
                _barcode.UpcSmallFont = value;
                OnPropertyChanged();
            }
        }
        #endregion

        public override void Dispose()
        {
            base.Dispose();
        }

        #region Methods

        /// <summary>
        /// Draws using the barcode's current settings into the given rectangle. The control's
        /// BarcodeWidth, BarcodeHeight and BarWidth play no part here, because the rectangle fixes
        /// the size.
        /// </summary>
        [System.ComponentModel.Description("Draws the barcode to a Graphics object.")]
        public void Draw(Graphics g, RectangleF rect, BarcodeDrawFlags extraFlags, string textOnlyString)
        {
            _barcode.Draw(g, rect, extraFlags, textOnlyString);
        }

        [System.ComponentModel.Description("Draws the barcode to a Graphics object.")]
        public void Draw(Graphics g, RectangleF rect, GraphicsUnit unit, float scale, BarcodeDrawFlags extraFlags, string textOnlyString)
        {
            _barcode.Draw(g, rect, unit, scale, extraFlags, textOnlyString);
        }

        /// <summary>
        /// Unlike the other two overloads, which pass only extra flags, this one takes the
        /// orientation, font, colors and full flag set from its arguments and passes them on.
        /// </summary>
        [System.ComponentModel.Description("Draws the barcode to a Graphics object.")]
        public void Draw(Graphics g, RectangleF rect, GraphicsUnit unit, float scale, BarcodeOrientation orientation,
           System.Drawing.Font font, Color clrFore, Color clrBack, BarcodeDrawFlags flags, string textOnlyString)
        {
            _barcode.Draw(g, rect, unit, scale, orientation,
               font, clrFore, clrBack, flags , textOnlyString);
        }

        /// <summary>
        /// Static, so the supported types can be listed without creating a control.
        /// </summary>
        [System.ComponentModel.Description("Returns an enumerator to enumerate the supported barcode types/symbologies.")]
        public static BarcodeTypeEnumerator EnumerateBarcodeTypes()
        {
            return Barcode.EnumerateBarcodeTypes();
        }

        [System.ComponentModel.Description("Returns an enumerator to enumerate the bars in the barcode image.")]
        public BarEnumerator EnumerateBars(int moduleWidth)
        {
            return _barcode.EnumerateBars(moduleWidth);
        }

        /// <summary>
        /// Rebuilds a GDI+ font from the web control's FontInfo. The size is used only when the
        /// FontUnit is an explicit point value. A pixel size such as 12px, a named size such as
        /// Large, or an unset size all fall back to defaultSizeInPoints, which MakeImageUrlParams
        /// passes as 9. Overline has no FontStyle counterpart and is dropped.
        /// </summary>
        static private Font FontFromFontInfo(FontInfo fontInfo,
                                             float defaultSizeInPoints)
        {
            FontUnit unit = fontInfo.Size;
            float    sizeInPoints = defaultSizeInPoints;

            // Both checks are needed: unit.Type separates named sizes from explicit units, and
            // Unit.Type separates points from other units such as pixels.
            if (unit.Unit.Type == UnitType.Point &&
                unit.Type == FontSize.AsUnit)
                sizeInPoints = (float) unit.Unit.Value;

            // Starts with no flags, and each set FontInfo flag is ORed in; for example, Bold and
            // Italic together give Bold | Italic.
            FontStyle  style = new FontStyle();

            if (fontInfo.Bold)
                style |= FontStyle.Bold;
            if (fontInfo.Italic)
                style |= FontStyle.Italic;
            if (fontInfo.Underline)
                style |= FontStyle.Underline;
            if (fontInfo.Strikeout)
                style |= FontStyle.Strikeout;
            if (style == 0)
                style = FontStyle.Regular;

            // The unit is always Point, which matches how the size was read above.
            return new Font(fontInfo.Name,
                            sizeInPoints,
                            style,
                            GraphicsUnit.Point);
        }

        [Description("Gets the actual add-on barcode data corresponding to the add-on barcode image.")]
        public char[] GetActualAddOnData()
        {
            return _barcode.GetActualAddOnData();
        }

        [Description("Gets the actual data corresponding to the barcode image.")]
        public char[] GetActualData()
        {
            return _barcode.GetActualData();
        }

        [Description("Gets the add-on barcode caption")]
        public char[] GetAddOnCaption()
        {
            return _barcode.GetAddOnCaption();
        }

        [Description("Gets the add-on barcode data.")]
        public char[] GetAddOnData()
        {
            return _barcode.GetAddOnData();
        }

        [Description("Gets the barcode characteristics given a barcode type.")]
        public static BarcodeCharacteristics GetBarcodeCharacteristics(BarcodeType barcodeType)
        {
            return Barcode.GetBarcodeCharacteristics(barcodeType);
        }

        [Description("Gets the default draw flags given a barcode type.")]
        public static BarcodeDrawFlags GetBarcodeDefaultDrawFlags(BarcodeType barcodeType)
        {
            return Barcode.GetBarcodeDefaultDrawFlags(barcodeType);
        }

        [Description("Gets the default draw flags mask given a barcode type.")]
        public static BarcodeDrawFlags GetBarcodeDrawFlagsMask(BarcodeType barcodeType)
        {
            return Barcode.GetBarcodeDrawFlagsMask(barcodeType);
        }

        [Description("Gets the barcode caption")]
        public char[] GetCaption()
        {
            return _barcode.GetCaption();
        }

        [Description("Gets the check character(s) of the barcode data.")]
        public char[] GetCheckChars()
        {
            return _barcode.GetCheckChars();
        }

        [Description("Gets the barcode data.")]
        public char[] GetData()
        {
            return _barcode.GetData();
        }

        [Description("Gets the default barcode caption.")]
        public char[] GetDefaultCaption()
        {
            return _barcode.GetDefaultCaption();
        }

        [Description("Gets the full barcode data including any check character(s).")]
        public char[] GetFullData()
        {
            return _barcode.GetFullData();
        }

        [Description("Converts an image format to a MIME type.")]
        public static string ImageFormatToMimeType(ImageFormat format)
        {
            return Barcode.ImageFormatToMimeType(format);
        }

        // Make full URL for the static image, encoding the Barcode, ImageFormat, width and height
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string MakeFullImageUrl()
        {
            // Both parts are computed fresh on each call, so the URL reflects the property values
            // at render time. Building the parameters also updates the barcode's font as a side
            // effect.
            string baseUrl = MakeImageUrlBase();
            string queryStringPlus = MakeImageUrlParams();

            // With no parameters, the bare resolved URL is returned so that no trailing ? appears.
            // Otherwise a resolved base of /app/Barcode.aspx and parameters a=1&b=2 give
            // /app/Barcode.aspx?a=1&b=2.
            if (queryStringPlus == null || queryStringPlus.Equals(""))
                return baseUrl;
            else
                return baseUrl + "?" + queryStringPlus;
        }

        /// <summary>
        /// Writes an image straight to the given stream using only the size, format, transparency
        /// and text passed in. The control's stored BarcodeWidth, BarcodeHeight, ImageFormat and
        /// Transparent values are not consulted.
        /// </summary>
        [System.ComponentModel.Description("Generates a barcode image and writes it to an output stream.")]
        public void MakeImage(ImageFormat imageType, int barcodeWidth,
                              int barcodeHeight, bool isBarWidth,
                              bool transparent,
                              string textOnly,
                              Stream os)
        {
            _barcode.MakeImage(imageType, barcodeWidth, barcodeHeight,
                               isBarWidth, transparent,
                               textOnly,
                               os);
        }

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string MakeImageUrlBase()
        {
            // ResolveUrl turns an app-relative ImageUrl such as ~/Barcode.aspx into a
            // browser-usable path. A plain relative name, like the default, is resolved against
            // the control's template directory.
            return ResolveUrl(ImageUrl);
        }

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string MakeImageUrlParams()
        {
            // The local barWidth carries whichever width gets sent, either the pixel image width
            // or the narrowest-bar width, and isBarWidth records which one it is.
            int barWidth = this.BarcodeWidth;

            // assume the user specified BarcodeWidth in terms of pixel width
            bool  isBarWidth = false;

            // but can also be in terms of barWidth in pixels, so check that
            if (_barWidth > 0)
            {
                // A positive BarWidth wins over BarcodeWidth. A zero or negative BarWidth leaves
                // the BarcodeWidth value in place with isBarWidth false.
                barWidth = _barWidth;
                isBarWidth = true;
            }

            // Keeps the sent width at least 1. With BarWidth 0 and BarcodeWidth 0, the URL carries
            // width 1 with isBarWidth false, and a negative BarcodeWidth is treated the same way.
            if (barWidth <= 0)
                barWidth = 1;

            // Pushes the FontInfo, which may have been edited in place through Font, into the
            // barcode before its settings are serialized. After construction, this is the only
            // place the control updates the barcode's font, so later Draw or MakeImage calls pick
            // up this font too.
            _barcode.Font = FontFromFontInfo(Font, 9.0f);

            // build query string
            System.Collections.Specialized.NameValueCollection qs =
               BarcodeWeb.MakeHttpQueryString(_barcode, _imageFormat, 
                                              barWidth, this.BarcodeHeight,
                                              isBarWidth, _transparent,
                                              null);

            // Joins the pairs as key=value separated by &; for example, two entries give
            // k1=v1&k2=v2. Keys are appended as given, and values are URL-encoded.
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < qs.Count; i++)
            {
                if (i != 0)
                    sb.Append("&");

                sb.Append(qs.GetKey(i));
                sb.Append("=");
                // UrlEncode turns a space into + and an & into %26, so a value containing either
                // cannot split the query string.
                sb.Append(System.Web.HttpUtility.UrlEncode(qs.Get(i)));
            }

            return sb.ToString();
        }

        private void OnPropertyChanged()
        {
        }

        /// <summary>
        /// Writes a single img tag itself instead of calling the base rendering, so only the
        /// attributes added here appear on the tag. Each AddAttribute queues an attribute that
        /// RenderBeginTag attaches to the tag, so all attributes must be added before the begin tag
        /// is written.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            System.Web.UI.WebControls.Unit unit;
            System.Web.UI.CssStyleCollection styleCollection = Style;

            // Style and alt are HTML-encoded when written, while width, height, align and src are
            // written as given.
            if (styleCollection != null && styleCollection.Count != 0)
                output.AddAttribute(HtmlTextWriterAttribute.Style,
                                    styleCollection.Value, true);

            // Width and Height set only the displayed size in the browser. The pixel size of the
            // generated image comes from BarcodeWidth, BarWidth and BarcodeHeight in the query
            // string, so if the two differ the browser scales the image.
            if (Width != System.Web.UI.WebControls.Unit.Empty)
            {
                unit = Width;
                output.AddAttribute(HtmlTextWriterAttribute.Width,
                                    unit.ToString(), false);
            }

            if (Height != System.Web.UI.WebControls.Unit.Empty)
            {
                unit = Height;
                output.AddAttribute(HtmlTextWriterAttribute.Height,
                                    unit.ToString(), false);
            }

            if (AlternateText != null && AlternateText != string.Empty)
                output.AddAttribute(HtmlTextWriterAttribute.Alt,
                                    AlternateText, true);

            if (ImageAlign != ImageAlign.NotSet)
                output.AddAttribute(HtmlTextWriterAttribute.Align,
                                    ImageAlign.ToString());

            // The src is rebuilt on every render, so property changes made earlier in the page
            // lifecycle are reflected. Encoding is off because the query values are already
            // URL-encoded.
            output.AddAttribute(HtmlTextWriterAttribute.Src, MakeFullImageUrl(),
                                false);

            output.RenderBeginTag(HtmlTextWriterTag.Img);
            output.RenderEndTag();
        }

        /// <summary>
        /// Same as MakeImage except that the result goes to the file at pathFile; the control's
        /// stored size, format and transparency are again not used.
        /// </summary>
        [System.ComponentModel.Description("Generates a barcode image and saves it to a file.")]
            public void SaveImage(ImageFormat imageType, int barcodeWidth, int barcodeHeight,
                               bool isBarWidth,
                              bool transparent,
                              string textOnly,
                              string pathFile)
        {
            _barcode.SaveImage(imageType, barcodeWidth, barcodeHeight,
                               isBarWidth, transparent,
                               textOnly,
                               pathFile);
        }

        [Description("Sets the add-on barcode caption")]
        public void SetAddOnCaption(char[] caption)
        {
            _barcode.SetAddOnCaption(caption);
            OnPropertyChanged();
        }

        [Description("Sets the add-on barcode data.")]
        public void SetAddOnData(char[] data)
        {
            _barcode.SetAddOnData(data);
            OnPropertyChanged();
        }

        [Description("Sets the barcode caption")]
        public void SetCaption(char[] caption)
        {
            _barcode.SetCaption(caption);
            OnPropertyChanged();
        }

        [Description("Sets the copyright text.")]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetCopyrightText(string text)
        {
            Barcode.SetCopyrightText(text);
        }

        [Description("Sets the barcode data.")]
        public void SetData(char[] data)
        {
            _barcode.SetData(data);
            OnPropertyChanged();
        }

        /// <summary>
        /// The reverse of FontFromFontInfo: writes the font's name, style flags and size into the
        /// FontInfo. The size is always stored as an explicit point unit, so FontFromFontInfo reads
        /// it back instead of falling to its default. Overline is cleared because FontStyle has no
        /// such flag; a 9pt bold Arial becomes Name Arial, Bold true, Size 9pt.
        /// </summary>
        static private void SetFontInfoFromFont(FontInfo fontInfo,
                                        Font font)
        {
            fontInfo.Name = font.Name;
            fontInfo.Overline  = false;
            fontInfo.Underline = font.Underline;
            fontInfo.Italic = font.Italic;
            fontInfo.Bold = font.Bold;
            fontInfo.Strikeout = font.Strikeout;
            fontInfo.Size = new FontUnit(new Unit(font.SizeInPoints,
                                                    System.Web.UI.WebControls.UnitType.Point));
        }

        /// <summary>
        /// Only the barcode's properties are set from the flags; the control's own size, format and
        /// transparency fields stay unchanged.
        /// </summary>
        [Description("Sets the barcode properties based on the given draw flags.")]
        public void SetPropertiesFromDrawFlags(BarcodeDrawFlags flags)
        {
            _barcode.SetPropertiesFromDrawFlags(flags);
            OnPropertyChanged();
        }

        [Description("Do special processing.")]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public static string SpecialProcess(string special)
        {
            return Barcode.SpecialProcess(special);
        }

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void UseDefaultAddOnData()
        {
            _barcode.UseDefaultAddOnData();
        }

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void UseDefaultData()
        {
            _barcode.UseDefaultData();
        }
        #endregion

        #region Fields
            /// <summary>
            /// The same object as the barcode's collection, assigned once in the constructor.
            /// Readonly stops the reference being replaced, but the contents can still be edited,
            /// and those edits affect the barcode.
            /// </summary>
            [System.ComponentModel.Description("Bar type widths collection.")]
            public readonly StripeTypeWidthCollection BarTypeWidths;

            /// <summary>
            /// Aliases the barcode's clear-area collection, so edits made here change the barcode's
            /// own list.
            /// </summary>
            [System.ComponentModel.Description("Barcode clear areas collection.")]
            public readonly ClearAreaCollection ClearAreas;

            /// <summary>
            /// Aliases the barcode's space width collection, in the same way as BarTypeWidths.
            /// </summary>
            [System.ComponentModel.Description("Space type widths collection.")]
            public readonly StripeTypeWidthCollection SpaceTypeWidths;

        /// <summary>
        /// Created in the constructor and never reassigned, so every pass-through member and the
        /// aliased collections refer to this one instance.
        /// </summary>
        private Barcode        _barcode;
        private int            _barcodeHeight;
        private int            _barcodeWidth;
        /// <summary>
        /// A positive value means the width sent in URLs is a narrowest-bar width; otherwise
        /// _barcodeWidth is sent, with a floor of 1.
        /// </summary>
        private int            _barWidth;
        /// <summary>
        /// Read only by the ImageFormat property and MakeImageUrlParams.
        /// </summary>
        private ImageFormat    _imageFormat;
        /// <summary>
        /// Read only by the Transparent property and MakeImageUrlParams.
        /// </summary>
        private bool           _transparent;
        #endregion
    }
}
