/*
 * Paints the header of a themed list view by hand while rows keep the default rendering. The
 * constructor turns on owner drawing, sets the gradient colors and hooks three draw events, but
 * only the header handler paints anything. Each header cell is cleared to the back color, filled
 * with a vertical gradient shaped by a shared Blend, outlined by a border spanning all columns,
 * given a faint left separator and then labeled. Setting any of the three color properties
 * repaints the control.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalrivo.DemoParser.GUI
{
    [ToolboxBitmap(typeof(ListView))]
    public class ThemedListViewOwnerDraw : ThemedListView
    {
        private Color _headerStartColor;
        private Color _headerEndColor;
        private Color _headerBorderColor;

        /// <summary>
        /// Shared by every header paint; each factor is the share of the end color at the matching
        /// position down the header, so a quarter of the way down the fill is 20% end color and it
        /// reaches the full end color only at the bottom.
        /// </summary>
        private Blend blend = new Blend();

        public ThemedListViewOwnerDraw()
            : base()
        {
            OwnerDraw = true;
            HeaderStartColor = Color.AliceBlue;
            HeaderEndColor = Color.AntiqueWhite;

            DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(ThemedListViewOwnerDraw_DrawColumnHeader);
            DrawItem += new DrawListViewItemEventHandler(ThemedListViewOwnerDraw_DrawItem);
            DrawSubItem += new DrawListViewSubItemEventHandler(ThemedListViewOwnerDraw_DrawSubItem);

            // Positions and Factors need the same length, with positions starting at 0 and ending
            // at 1, or GDI+ rejects the blend when it is assigned to a brush.
            blend.Positions = new float[] { 0.0f, 0.25f, 0.45f, 0.65f, 0.85f, 1.0f };
            blend.Factors = new float[] { 0.1f, 0.2f, 0.4f, 0.6f, 0.8f, 1.00f };

        }

        void ThemedListViewOwnerDraw_DrawItem(object sender, DrawListViewItemEventArgs e)
        {

            // Rows and cells use the system rendering, so owner drawing changes only the headers.
            e.DrawDefault = true;
        }

        void ThemedListViewOwnerDraw_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void ThemedListViewOwnerDraw_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            using (StringFormat sF = new StringFormat())
            {
                switch (e.Header.TextAlign)
                {
                    case HorizontalAlignment.Center:
                        sF.Alignment = StringAlignment.Center;
                        break;
                    case HorizontalAlignment.Right:
                        sF.Alignment = StringAlignment.Far;
                        break;
                }
                // Every column except index 1 is centered regardless of the switch, so only that
                // column honours Right alignment, and Left falls back to the default near
                // alignment.
                if (e.ColumnIndex != 1)
                {
                    sF.Alignment = StringAlignment.Center; // try to center it when possible
                }



                Rectangle rect = e.Bounds;
                // The gradient stops one pixel above the bottom of the cell.
                rect.Height -= 1;

                // LinearGradientBrush throws on a zero-size rectangle, so collapsed columns are
                // skipped entirely, text included.
                if (rect.Width > 0 && rect.Height > 0)
                {
                    using (LinearGradientBrush gB = new LinearGradientBrush(rect, HeaderStartColor, HeaderEndColor, 90.0f))
                    {
                        using (Pen p = new Pen(HeaderBorderColor))
                        {


                            gB.Blend = blend;

                            // Clear background
                            Rectangle r = e.Bounds;
                            // Shifting up-left by one and inflating by one each way clears past
                            // the cell; bounds (100, 0, 80, 24) become (98, -2, 82, 26).
                            r.X -= 1;
                            r.Y -= 1;
                            r.Inflate(1, 1);
                            using (Brush b = new SolidBrush(BackColor))
                            {
                                e.Graphics.FillRectangle(b, r);
                            }


                            // Fill rectangle
                            if (e.ColumnIndex == 0)
                            {
                                e.Graphics.FillRectangle(gB, rect);
                            }
                            else if (e.ColumnIndex == Columns.Count - 1)
                            {
                                e.Graphics.FillRectangle(gB, rect);
                            }
                            else
                            {
                                e.Graphics.FillRectangle(gB, rect);
                            }






                            // Draw a non filling square around the text
                            int width = 0;
                            // The outline spans all columns from x 0, so every header paint
                            // redraws the same border across the whole header; widths 100, 80 and
                            // 120 give 299 pixels.
                            foreach (ColumnHeader hdr in this.Columns)
                            {
                                width += hdr.Width;
                            }
                            width -= 1;

                            Rectangle borderRect = new Rectangle(0, rect.Top, width, rect.Height);
                            e.Graphics.DrawRectangle(p, borderRect);


                            // To the right there is a border in a slightly darker color
                            using (Pen innerP = new Pen(Color.FromArgb(180, HeaderBorderColor)))
                            {
                                // The line sits one pixel left of this cell, at 180 of 255
                                // opacity, marking its edge with the previous column.
                                e.Graphics.DrawLine(innerP, new Point(rect.X - 1, 0), new Point(rect.X - 1, rect.Height));
                            }


                            // Draw the text
                            Rectangle textRect = e.Bounds;
                            textRect.Y += 3; // 3 px from the rect top
                            textRect.X += 1; // Adjust for the border

                            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                            e.Graphics.DrawString(e.Header.Text, this.Font, Brushes.Black,
                                textRect,
                                sF);
                            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The color of the border surrounding the listview header
        /// </summary>
        public Color HeaderBorderColor
        {
            get { return _headerBorderColor; }
            // Invalidate makes the header repaint with the new color at once.
            set { _headerBorderColor = value; this.Invalidate(); }
        }

        /// <summary>
        /// The bottom color of the listview header (a gradient is created between Start and End colors).
        /// </summary>
        public Color HeaderEndColor
        {
            get { return _headerEndColor; }
            set { _headerEndColor = value; this.Invalidate(); }
        }


        /// <summary>
        /// The top color of the listview header (a gradient is created between Start and End colors).
        /// </summary>
        public Color HeaderStartColor
        {
            get { return _headerStartColor; }
            set { _headerStartColor = value; this.Invalidate(); }
        }

    }


}
