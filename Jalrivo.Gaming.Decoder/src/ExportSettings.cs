/*
 * Holds the options for exporting a cut demo: the writer to output to, the start and stop times,
 * the cut type, edit flags and a frame total. Setting DoCut to true checks the times and the
 * writer, so those must be assigned before it.
 */
using System;
using System.Text;
using System.IO;

namespace Jalrivo.Gaming.Decoder
{
    public class ExportSettings : IExportSettings
    {
        public string ExportFileName { get; set; }
        public BinaryWriter Stream { get; set; }
        public int StartTime { get; set; }
        public int StopTime { get; set; }
        public int TotalFrames { get; set; }
        public CutType Type {
            get
            {
                return this._cutType;
            }
            set
            {
                this._cutType = value;
            }
        }
        /// <summary>
        /// Sets up a copy of the whole demo, with times from 0 to int.MaxValue and no cut type.
        /// Stream and the times are assigned before DoCut so that its check passes; a null bw makes
        /// DoCut throw ArgumentException.
        /// </summary>
        public void CopyDemo(BinaryWriter bw)
        {
            this.Stream = bw;
            this.StartTime = 0;
            this.StopTime = int.MaxValue;
            this.Type = CutType.None;
            this.DoCut = true;
        }
        private bool _doCut = false;
        public bool DoCut
        {
            get
            {
                return this._doCut;
            }
            // Every assignment, true or false, first resets TotalFrames to 2000. Enabling requires
            // StartTime strictly below StopTime and a non-null Stream, while disabling is never
            // checked.
            set
            {
                this.TotalFrames = 2000;
                if (value && (this.StartTime >= this.StopTime))
                {
                    throw new ArgumentException("CutSettings::DoCut: (StartTime <= StopTime)");
                }
                else if (value && this.Stream == null)
                {
                    throw new ArgumentException("CutSettings::DoCut: (Stream == null)");
                }
                this._doCut = value;
            }
        }

        public EditFlags ExportFlags
        {
            get { return this._flags; }
            set { this._flags = value; }
        }
        
        private CutType _cutType = CutType.None;

        private EditFlags _flags = EditFlags.None;
    }   
}
