/*
 * Narrows a Graphics clip to its current clip intersected with a path or region for the length of
 * a using block; Dispose restores the clip saved at construction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jalrivo.GUI
{
    public class UseClipping : IDisposable
    {
        private Graphics _g;
        private Region _old;

        public UseClipping(Graphics g, GraphicsPath path)
        {
            _g = g;
            _old = g.Clip;
            // Intersecting a clone leaves the saved clip untouched, so Dispose can put it back.
            using (Region region = _old.Clone())
            {
                region.Intersect(path);
                _g.Clip = region;
            }
        }

        public UseClipping(Graphics g, Region region)
        {
            _g = g;
            _old = g.Clip;
            using (Region r = _old.Clone())
            {
                r.Intersect(region);
                _g.Clip = r;
            }
        }

        public void Dispose()
        {
            _g.Clip = _old;
            _old.Dispose();
        }
    }
}
