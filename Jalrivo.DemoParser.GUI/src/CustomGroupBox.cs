/*
 * Draws a header for a panel: its Text at the top left, a horizontal rule running from the end of
 * the text to the right edge, and an optional 24×24 image or icon inside the padding. Layout
 * defaults are set in InitializeComponent and the style flags in SetStyles; both constructors run
 * them in that order. Every property setter that affects the picture calls Invalidate, so the
 * Paint handler redraws from the current fields.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public class CustomGroupBox : Panel
    {
        private IContainer components = null;

        private Image _image = null;
        private Icon _icon = null;
        private bool _isTransparent = false;
        /// <summary>
        /// Default colour of the header rule; LineColor replaces it.
        /// </summary>
        private Color _lineColor = Color.FromArgb(153, 180, 209);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The top padding of 22 keeps docked or laid-out children below the header band that the
        /// Paint handler draws.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Font = new Font("Segoe UI Symbol", 9, FontStyle.Bold);
            this.ForeColor = Color.DarkSlateBlue;
            this.Padding = new Padding(4, 22, 4, 4);
            this.Paint += new PaintEventHandler(OutlookGroupBox_Paint);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hides the base Text so that a change also calls Invalidate, which repaints the header.
        /// </summary>
        [Browsable(true)]
        public new string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set 
            { 
                _lineColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Image and Icon exclude each other: setting one clears the other. A null value is
        /// ignored, so neither can be cleared through its setter.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        public Image Image
        {
            get { return _image; }
            set
            {
                if (value != null) 
                {
                    _image = value;
                    _icon = null;
                    Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        public Icon Icon
        {
            get { return _icon; }
            set
            {
                if (value != null)
                {
                    _icon = value;
                    _image = null;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Setting false only stores the flag; it does not restore an earlier BackColor.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        public bool IsTransparent
        {
            get { return _isTransparent; }
            set
            {
                _isTransparent = value;
                if (_isTransparent)
                {
                    SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                    BackColor = Color.Transparent;
                }
                Invalidate();
            }
        }

        public CustomGroupBox()
        {
            InitializeComponent();
            SetStyles();
        }

        /// <summary>
        /// Adding the control to the container ties its disposal to the container's lifetime.
        /// </summary>
        public CustomGroupBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            SetStyles();
        }

        private void SetStyles()
        {
            // ResizeRedraw matters because the header rule's end point depends on Width.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The rule sits halfway down the measured text height plus 3. For text measuring 60×15 it
        /// runs from x=63 to Width−5 at y=9.
        /// </summary>
        private void OutlookGroupBox_Paint(object sender, PaintEventArgs e)
        {
            Font font = this.Font;
            SizeF textSize = e.Graphics.MeasureString(Text, font);

            Brush b = new SolidBrush(this.ForeColor);
            Pen p = new Pen(this._lineColor);

            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.DrawString(Text, font, b, 1, 1);
            e.Graphics.SmoothingMode = SmoothingMode.Default;

            e.Graphics.DrawLine(p, textSize.Width + 3, (textSize.Height + 3) / 2, Width - 5, (textSize.Height + 3) / 2);

            if (_image != null)
            {
                // Drawn at the padding's top left (4, 22 by default), just under the header band.
                e.Graphics.DrawImage(_image, new Rectangle(Padding.Left, Padding.Top, 24, 24));
            }
            else if (_icon != null)
            {
                e.Graphics.DrawIcon(_icon, new Rectangle(Padding.Left, Padding.Top, 24, 24));
            }
            // The brush and pen are created on each paint, so they are disposed here.
            b.Dispose();
            p.Dispose();
        }
    }
}
