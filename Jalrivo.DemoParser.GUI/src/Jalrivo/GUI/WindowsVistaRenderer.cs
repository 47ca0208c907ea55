/*
 * A tool strip renderer in the Windows Vista style: a light silver gradient behind the strip and
 * soft blue highlights behind hot and pressed buttons.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jalrivo.GUI
{
    public class WindowsVistaRenderer : ToolStripProfessionalRenderer
    {
        private static readonly Color BackStart = Color.FromArgb(250, 250, 253);
        private static readonly Color BackEnd = Color.FromArgb(221, 227, 236);
        private static readonly Color Hot = Color.FromArgb(229, 243, 251);
        private static readonly Color Pressed = Color.FromArgb(196, 229, 246);
        private static readonly Color Border = Color.FromArgb(112, 192, 231);

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (e.AffectedBounds.Width < 1 || e.AffectedBounds.Height < 1)
                return;

            using (LinearGradientBrush brush = new LinearGradientBrush(e.AffectedBounds, BackStart, BackEnd, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            bool pressed = e.Item.Pressed || (button != null && button.Checked);
            if (!e.Item.Selected && !pressed)
                return;

            Rectangle rect = new Rectangle(0, 0, e.Item.Width - 1, e.Item.Height - 1);
            using (Brush brush = new SolidBrush(pressed ? Pressed : Hot))
            using (Pen pen = new Pen(Border))
            {
                e.Graphics.FillRectangle(brush, rect);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }
    }
}
