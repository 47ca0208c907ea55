/*
 * An owner-drawn progress bar: a grey track, a fill whose colour runs from StartColor to EndColor
 * as Value grows from MinValue to MaxValue, a glow over the fill (moving while Animate is on), a
 * highlight on its upper half, and OverlayText and/or the percentage drawn on top.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jalrivo.DemoParser.GUI
{
    public class ProgressBar : Control
    {
        private int _minValue;
        private int _maxValue = 100;
        private int _value;
        private string _overlayText = string.Empty;
        private bool _showText;
        private bool _showPercent;
        /// <summary>
        /// X centre of the moving glow, advanced by the timer and wrapped at the control width.
        /// </summary>
        private int _glowPosition;
        /// <summary>
        /// Owned by the control and disposed with it.
        /// </summary>
        private readonly Timer _glowTimer = new Timer();

        public ProgressBar()
        {
            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer put all drawing in OnPaint
            // into an off-screen buffer, so there is no separate background erase. ResizeRedraw
            // repaints on resize because every size depends on Width and Height.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            BackgroundColor = Color.FromArgb(201, 201, 201);
            StartColor = Color.FromArgb(210, 0, 0);
            EndColor = Color.FromArgb(0, 211, 40);
            GlowColor = Color.FromArgb(150, 255, 255, 255);
            HighlightColor = Color.White;

            // 30 ms ticks with 4 px steps move the glow about 133 px per second.
            _glowTimer.Interval = 30;
            _glowTimer.Tick += delegate
            {
                // Math.Max keeps the modulo off zero for a zero-width control; at width 200,
                // position 198 becomes 202 % 200 = 2.
                _glowPosition = (_glowPosition + 4) % Math.Max(1, Width);
                Invalidate();
            };
        }

        public bool Animate
        {
            get { return _glowTimer.Enabled; }
            set { _glowTimer.Enabled = value; }
        }

        public Color BackgroundColor { get; set; }

        public Color StartColor { get; set; }

        public Color EndColor { get; set; }

        public Color GlowColor { get; set; }

        public Color HighlightColor { get; set; }

        public int MinValue
        {
            get { return _minValue; }
            // Changing the range leaves the current Value as it is, because only the Value setter
            // clamps.
            set { _minValue = value; Invalidate(); }
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; Invalidate(); }
        }

        public int Value
        {
            get { return _value; }
            // With range 0 to 100, setting 150 gives 100 and -5 gives 0; if MinValue exceeds
            // MaxValue, the result is MinValue.
            set { _value = Math.Max(_minValue, Math.Min(_maxValue, value)); Invalidate(); }
        }

        public string OverlayText
        {
            get { return _overlayText; }
            // Null is stored as empty, so OnPaint can read Length without a check.
            set { _overlayText = value ?? string.Empty; Invalidate(); }
        }

        public bool ShowText
        {
            get { return _showText; }
            set { _showText = value; Invalidate(); }
        }

        public bool ShowPercent
        {
            get { return _showPercent; }
            set { _showPercent = value; Invalidate(); }
        }

        private float Fraction
        {
            // With range 20 to 120 and value 70, the result is 50 / 100 = 0.5; an empty or
            // inverted range gives 0 and avoids dividing by zero.
            get { return _maxValue > _minValue ? (float)(_value - _minValue) / (_maxValue - _minValue) : 0f; }
        }

        private static Color Blend(Color from, Color to, float amount)
        {
            // Each channel is interpolated linearly and truncated; red (210,0,0) to green
            // (0,211,40) at 0.5 gives (105,105,20).
            return Color.FromArgb(
                (int)(from.A + (to.A - from.A) * amount),
                (int)(from.R + (to.R - from.R) * amount),
                (int)(from.G + (to.G - from.G) * amount),
                (int)(from.B + (to.B - from.B) * amount));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The rectangle is one pixel smaller each way so DrawRectangle's outline stays inside
            // the client area.
            Rectangle track = new Rectangle(0, 0, Width - 1, Height - 1);
            if (track.Width < 1 || track.Height < 1)
            {
                return;
            }

            using (Brush back = new SolidBrush(BackgroundColor))
            {
                g.FillRectangle(back, track);
            }

            // A 199-pixel track at 0.5 fills 99 pixels.
            int fillWidth = (int)(track.Width * Fraction);
            if (fillWidth > 0)
            {
                Rectangle fill = new Rectangle(0, 0, fillWidth, track.Height);
                Color current = Blend(StartColor, EndColor, Fraction);
                // The gradient ends at the blended colour for the current fraction, so only a full
                // bar reaches EndColor.
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, fillWidth + 1, track.Height), StartColor, current, LinearGradientMode.Horizontal))
                {
                    g.FillRectangle(brush, fill);
                }

                // The glow is a quarter of the track wide, and at least one pixel.
                int glowWidth = Math.Max(1, track.Width / 4);
                // When animated the glow is centred on the timer position; otherwise its right
                // edge meets the end of the fill.
                Rectangle glow = new Rectangle(Animate ? _glowPosition - glowWidth / 2 : fillWidth - glowWidth, 0, glowWidth, track.Height);
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(glow.X, 0, glow.Width + 1, track.Height), Color.Transparent, GlowColor, LinearGradientMode.Horizontal))
                {
                    // The blend peaks at the middle, so the glow is transparent at both edges and
                    // full GlowColor at its centre.
                    brush.SetBlendTriangularShape(0.5f);
                    // Clipping to the fill keeps the glow off the empty track, and resetting it
                    // lets the border and text draw unclipped.
                    g.SetClip(fill);
                    g.FillRectangle(brush, glow);
                    g.ResetClip();
                }

                Rectangle highlight = new Rectangle(0, 0, fillWidth, Math.Max(1, track.Height / 2));
                // The highlight covers the upper half and fades from alpha 120 at the top to 20
                // lower down.
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, fillWidth, highlight.Height + 1), Color.FromArgb(120, HighlightColor), Color.FromArgb(20, HighlightColor), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, highlight);
                }
            }

            using (Pen border = new Pen(ControlPaint.Dark(BackgroundColor)))
            {
                g.DrawRectangle(border, track);
            }

            string text = string.Empty;
            if (ShowText)
            {
                text = OverlayText;
            }
            if (ShowPercent)
            {
                // OverlayText "Parsing" at 0.426 gives "Parsing 42%"; Trim drops the leading space
                // when no overlay text is shown.
                text = (text + " " + (int)(Fraction * 100) + "%").Trim();
            }
            if (text.Length > 0)
            {
                TextRenderer.DrawText(g, text, Font, track, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _glowTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
