/*
 * Switches a Graphics to ClearType grid-fitted text for the length of a using block, and restores
 * its previous text rendering hint on Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace Jalrivo.GUI
{
    public class UseClearTypeGridFit : IDisposable
    {
        private Graphics _g;
        private TextRenderingHint _old;

        public UseClearTypeGridFit(Graphics g)
        {
            _g = g;
            _old = _g.TextRenderingHint;
            _g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        }

        public void Dispose()
        {
            _g.TextRenderingHint = _old;
        }
    }
}
