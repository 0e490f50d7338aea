using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

public class MiniTrackTests
{
    static void MouseDown(Mini_Track track)
    {
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(track, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
    }

    [Fact]
    public void ValueIsClampedIntoEitherRange()
    {
        Mini_Track track = new Mini_Track { Minimum = 0, Maximum = 100 };
        track.Value = 120;
        Assert.Equal(100, track.Value);
        track.Value = -5;
        Assert.Equal(0, track.Value);

        track.Minimum = 100;
        track.Maximum = 0;
        track.Value = 120;
        Assert.Equal(100, track.Value);
        track.Value = -5;
        Assert.Equal(0, track.Value);
    }

    [Fact]
    public void MouseDownSetsValueFromTheCursorAndRaisesValueChanged()
    {
        using (Form form = new Form())
        {
            Mini_Track track = new Mini_Track { Location = new Point(10, 10), Minimum = 0, Maximum = 300 };
            form.Controls.Add(track);
            form.Show();
            Application.DoEvents();
            int changes = 0;
            track.ValueChanged += delegate { changes++; };

            Cursor.Position = track.PointToScreen(new Point(track.Width / 2, track.Height / 2));
            MouseDown(track);

            Assert.Equal(1, changes);
            Assert.InRange(track.Value, 140, 160);
        }
    }
}
