/*
 * A Panel that fills a linear-gradient strip across its top in OnPaintBackground, using each
 * panel's own height, colours and gradient mode. The static AlternateMode turns this strip off for
 * every RPanel at once. The panel paints itself with double buffering.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

#endregion

namespace Jalrivo.DemoParser.GUI
{
    public class RPanel : Panel
    {
        public int HeaderHeight { get; set; }

        public Color HeaderEndColor { get; set; }

        public Color HeaderStartColor { get; set; }

        public LinearGradientMode HeaderBrushMode { get; set; }

        public static bool AlternateMode { get; set; }

        public RPanel()
        {
            // defaults
            HeaderHeight = 50;
            HeaderStartColor = Color.AliceBlue;
            HeaderBrushMode = LinearGradientMode.Vertical;
            HeaderEndColor = Color.FromArgb(255, 153, 180, 209);

            // Configure the default styles, so that we can perform
            // more efficient painting in the OnPaint event.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            // Repaints the whole panel on resize, so the gradient spans the new width.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
        }


        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // The base background is already painted, so alternate mode shows only the plain
            // BackColor.
            if (AlternateMode) return;

            // LinearGradientBrush rejects an empty rectangle, so a zero-size panel draws no
            // header.
            if (ClientRectangle.Width < 1 || ClientRectangle.Height < 1)
                return;

            Rectangle header_rectangle = ClientRectangle;
            header_rectangle.Height = HeaderHeight;

            // For the same reason, a HeaderHeight of 0 or less is clamped; for example, a
            // HeaderHeight of 0 still draws a strip one pixel high.
            if (header_rectangle.Height < 1)
                header_rectangle.Height = 1;

            LinearGradientBrush headerBrush = new LinearGradientBrush(header_rectangle,
                HeaderStartColor, HeaderEndColor, HeaderBrushMode);
            // The brush is disposed in finally so its GDI+ resource is freed even if the fill
            // throws.
            try
            {
                e.Graphics.FillRectangle(headerBrush, header_rectangle);
            }
            finally
            {
                if (headerBrush != null)
                    headerBrush.Dispose();
            }
        }
    }
}
