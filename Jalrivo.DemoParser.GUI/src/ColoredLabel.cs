/*
 * A Windows Forms label that reads caret colour codes in its text and paints each visible
 * character in the colour chosen before it. Setting Text rebuilds a cached list of coloured
 * characters, and painting walks that list beside the text, drawing one character at a
 * time left to right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Jalrivo.DemoParser.GUI {
    public class ColoredLabel : Label {

        /// <summary>
        /// Rebuilt by Colorize on every Text set and read only when painting.
        /// </summary>
        List<ColoredChar> _lst;

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Holds exactly 32 entries, so the five-bit index from GetColorForKey always falls inside
        /// it.
        /// </summary>
        string[] colors = new string[] { "#000000", "#ff0000", "#00ff00", "#ffff00", "#0000ff",
            "#00ffff", "#ff00ff", "#ffffff", "#ff7f00", "#7f7f7f", "#bfbfbf", "#bfbfbf", "#007f00",
            "#7f7f00", "#00007f", "#7f0000", "#7f3f00", "#ff9919", "#007f7f", "#7f007f", "#007fff",
            "#7f00ff", "#3399cc", "#ccffcc", "#006633", "#ff0033", "#b21919", "#993300", "#cc9933",
            "#999933", "#ffffbf", "#ffff7f"};

        public ColoredLabel() {
            InitializeComponent();
            this.AutoSize = false;
        }

        struct ColoredChar {
            public string key;
            public Color color;
        }

        public override string Text {
            get {
                return base.Text;
            }
            set {
                base.Text = value;
                _lst = Colorize(base.Text);
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            MeasureCharacterRangesRegions(e);
        }

        public void MeasureCharacterRangesRegions(PaintEventArgs e) {
            string txt = this.Text;
            float x = 0;
            for(int i = 0; i < txt.Length; i++) {
                // Drawing stops at whichever is shorter, the text or the coloured list.
                if(i >= _lst.Count) { return; }
                ColoredChar c = _lst[i];
                TextRenderer.DrawText(e.Graphics, c.key, this.Font, new Point((int)x, 0), c.color);
                // Advances by 65% of the measured width, so a character measured at 20 pixels
                // moves x by 13.
                x += e.Graphics.MeasureString(c.key, this.Font).Width - e.Graphics.MeasureString(c.key, this.Font).Width / 100 * 35;
            }
        }

        string CleanString(string token) {
            if(token == null) {
                return string.Empty;
            }
            return Regex.Replace(token.Trim(), "(\\^\\D)|(\\$\\D)|(\\^\\d)|(\\$\\d)", string.Empty);
        }

        List<ColoredChar> Colorize(string str) {
            List<ColoredChar> lst = new List<ColoredChar>();
            Color _color = Color.FromKnownColor(System.Drawing.KnownColor.ControlText);

            try {
                for(int i = 0; i < str.Length; i++) {
                    // A "^^" pair keeps the first caret as a literal character. A caret at the
                    // very end reads past the string and lands in the catch.
                    if(str[i] == '^' && str[i + 1] != '^') {
                        _color = GetColorForKey(str[i + 1]);
                        i++;
                    }
                    else {
                        ColoredChar c;
                        c.color = _color;
                        c.key = str[i].ToString();
                        lst.Add(c);
                    }
                }
            }
            catch {
                // Writing base.Text skips the Text setter, so Colorize does not run again, and the
                // list built so far is still returned.
                base.Text = CleanString(base.Text);
            }
            return lst;
        }

        Color GetColorForKey(char key) {
            // Adds 16 and keeps the low five bits. For example, '1' (49) gives 65 & 31 = 1, which
            // selects "#ff0000".
            return ColorTranslator.FromHtml(colors[((key + 16) & (32 - 1))]);
        }
    }
}
