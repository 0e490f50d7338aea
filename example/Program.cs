using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsApplication1;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form form = new Form { Text = "Mini_Track", ClientSize = new Size(260, 140) };
            Label label = new Label { Location = new Point(10, 100), AutoSize = true };

            // Time track: notifies through ValueChanged.
            Mini_Track timeTrack = new Mini_Track { Location = new Point(10, 10), NType = 0 };
            timeTrack.Minimum = 0;
            timeTrack.Maximum = 300;
            timeTrack.Value = 83;
            // The handler is attached only after Value is set, so the label gets its first text
            // here by hand. The cast drops any fraction.
            label.Text = ((int)timeTrack.Value).ToString();
            timeTrack.ValueChanged += delegate { label.Text = ((int)timeTrack.Value).ToString(); };

            // Percentage track: no ValueChanged handler, so it sends WM_COMMAND.
            Mini_Track percentTrack = new Mini_Track { Location = new Point(10, 50), NType = 1 };
            percentTrack.Value = 50;

            // No NType is set. Being taller than wide, this track is laid out vertically.
            Mini_Track verticalTrack = new Mini_Track { Location = new Point(220, 10), Size = new Size(20, 110) };
            verticalTrack.Value = 50;

            form.Controls.AddRange(new Control[] { timeTrack, label, percentTrack, verticalTrack });
            Application.Run(form);
        }
    }
}
