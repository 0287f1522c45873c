/*
 * Plain data holder pairing four integer traffic counters (download and upload, each in a real and
 * a useful form) with the time they were taken. Every property reads and writes its field
 * directly, with no checks.
 */
using System;
using System.Windows.Forms;

namespace AppTrafficMonitor
{
    public class SpeedCalculatorRecord
    {
        private int _DownloadedTrafficReal;
        private int _DownloadedTrafficUseful;
        private int _UploadedTrafficReal;
        private int _UploadedTrafficUseful;
        private DateTime _TimerTick;

        public int DownloadedTrafficReal
        {
            get { return _DownloadedTrafficReal; }
            set { _DownloadedTrafficReal = value; }
        }

        public int DownloadedTrafficUseful
        {
            get { return _DownloadedTrafficUseful; }
            set { _DownloadedTrafficUseful = value; }
        }

        public int UploadedTrafficReal
        {
            get { return _UploadedTrafficReal; }
            set { _UploadedTrafficReal = value; }
        }

        public int UploadedTrafficUseful
        {
            get { return _UploadedTrafficUseful; }
            set { _UploadedTrafficUseful = value; }
        }

        /// <summary>
        /// Exposes the _TimerTick field under the name Time; it stays DateTime.MinValue until set.
        /// </summary>
        public DateTime Time
        {
            get { return _TimerTick; }
            set { _TimerTick = value; }
        }
    }
}
