/*
 * Switches a Graphics to anti-aliased drawing for the length of a using block, then restores the
 * smoothing mode it had before.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalrivo.GUI
{
    public class UseAntiAlias : IDisposable
    {
        private Graphics _g;
        private SmoothingMode _old;

        public UseAntiAlias(Graphics g)
        {
            _g = g;
            _old = _g.SmoothingMode;
            _g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        }

        public void Dispose()
        {
            _g.SmoothingMode = _old;
        }
    }
}
