using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

public class MiniTrackTests
{
    static Form Show(params Mini_Track[] tracks)
    {
        Form form = new Form();
        form.Controls.AddRange(tracks);
        form.Show();
        // Pumping messages once creates the handles, so PointToScreen and the tooltip work.
        Application.DoEvents();
        return form;
    }

    // Puts the cursor at x on the track's middle row and presses the mouse there.
    static void Press(Mini_Track track, int x)
    {
        // The control takes its position from the real cursor, not from the event arguments, which
        // carry 0,0. So the cursor is moved first.
        Cursor.Position = track.PointToScreen(new Point(x, track.Height / 2));
        // OnMouseDown is protected, so it is reached through reflection.
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(track, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
    }

    static string ToolTipOf(Mini_Track track)
    {
        // The tooltip is a private field and can only be read through reflection.
        ToolTip toolTip = (ToolTip)typeof(Mini_Track).GetField("toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(track);
        return toolTip.GetToolTip(track);
    }

    [Fact]
    public void ValueIsClampedIntoEitherRange()
    {
        Mini_Track track = new Mini_Track { Minimum = 0, Maximum = 100 };
        track.Value = 120;
        Assert.Equal(100, track.Value);
        track.Value = -5;
        Assert.Equal(0, track.Value);

        // With Minimum above Maximum, values are still clamped into the span between the two.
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
        Mini_Track track = new Mini_Track { Location = new Point(10, 10), Minimum = 0, Maximum = 300 };
        using (Show(track))
        {
            int changes = 0;
            track.ValueChanged += delegate { changes++; };
            Press(track, track.Width / 2);
            Assert.Equal(1, changes);
            // The midpoint of 0..300 is 150. The margin allows for the thumb offset.
            Assert.InRange(track.Value, 140, 160);
        }
    }

    [Fact]
    public void ToolTipOverTheThumbShowsPercentOrTime()
    {
        Mini_Track percent = new Mini_Track { Location = new Point(10, 10), NType = 1, Minimum = 37, Maximum = 100 };
        Mini_Track time = new Mini_Track { Location = new Point(10, 40), NType = 0, Minimum = 3725.6, Maximum = 7200 };
        using (Show(percent, time))
        {
            // Pressing at x=1 sets the value to Minimum, so the thumb sits under the cursor when
            // the tooltip text is set.
            Press(percent, 1);
            Press(time, 1);
            Assert.Equal("37%", ToolTipOf(percent));
            // 3725.6 seconds is 1 h 2 min 5 s. The fraction is dropped.
            Assert.Equal("01:02:05", ToolTipOf(time));
        }
    }

    [Fact]
    public void EachTrackNotifiesItsOwnNewValue()
    {
        Mini_Track first = new Mini_Track { Location = new Point(10, 10), Minimum = 30, Maximum = 100 };
        Mini_Track second = new Mini_Track { Location = new Point(10, 40), Minimum = 30, Maximum = 100 };
        using (Show(first, second))
        {
            int changes = 0;
            first.ValueChanged += delegate { changes++; };
            second.ValueChanged += delegate { changes++; };
            Press(first, 1);
            Press(second, 1);
            // Each control raises only its own event, once per press.
            Assert.Equal(2, changes);
        }
    }
}

public class MiniTrackPaintTests
{
    static readonly Color Filled = Color.FromArgb(95, 140, 180);
    static readonly Color Empty = Color.FromArgb(55, 60, 74);
    static readonly Color Thumb = Color.FromArgb(200, 210, 230);

    static Bitmap Paint(Mini_Track track)
    {
        Bitmap bitmap = new Bitmap(track.Width, track.Height);
        track.DrawToBitmap(bitmap, new Rectangle(0, 0, track.Width, track.Height));
        return bitmap;
    }

    [Fact]
    public void GrooveIsFilledUpToTheThumb()
    {
        Mini_Track track = new Mini_Track { Minimum = 0, Maximum = 100, Value = 50 };
        using (Bitmap bitmap = Paint(track))
        {
            // The default 87x20 track draws its groove on rows 9 to 11; row 9 is the light row.
            Assert.Equal(Filled.ToArgb(), bitmap.GetPixel(5, 9).ToArgb());
            // Value 50 of 0..100 puts the thumb centre near the middle of the 87-pixel width.
            Assert.Equal(Thumb.ToArgb(), bitmap.GetPixel(43, 10).ToArgb());
            Assert.Equal(Empty.ToArgb(), bitmap.GetPixel(80, 9).ToArgb());
        }
    }

    [Fact]
    public void BackgroundImageSpansTheTrackWidth()
    {
        using (Bitmap image = new Bitmap(100, 20))
        {
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.Red);
                graphics.FillRectangle(Brushes.Lime, 50, 0, 50, 20);
            }
            Mini_Track track = new Mini_Track { Minimum = 0, Maximum = 100, Value = 50, BackgroundImage = image };
            using (Bitmap bitmap = Paint(track))
            {
                // The 100-pixel image is scaled to the 87-pixel track. Pixel 30 maps into the red
                // half and pixel 80 into the lime half.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(30, 2).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(80, 2).ToArgb());
            }
        }
    }

    [Fact]
    public void VerticalThumbFollowsTheValue()
    {
        Mini_Track track = new Mini_Track { Size = new Size(20, 110), Minimum = 0, Maximum = 100, Value = 0 };
        using (Bitmap bitmap = Paint(track))
        {
            // On a vertical track, Minimum puts the thumb at the top.
            Assert.Equal(Thumb.ToArgb(), bitmap.GetPixel(10, 8).ToArgb());
        }
        track.Value = 100;
        using (Bitmap bitmap = Paint(track))
        {
            Assert.Equal(Thumb.ToArgb(), bitmap.GetPixel(10, 100).ToArgb());
            // At Maximum the thumb is at the bottom and the groove above it is filled.
            Assert.Equal(Filled.ToArgb(), bitmap.GetPixel(9, 50).ToArgb());
        }
    }
}
