/*
 * A custom slider whose whole look is painted in the erase-background step: a hidden PictureBox
 * holds the thumb's position, size and image, and WndProc draws the groove and thumb from it into
 * an off-screen bitmap. Mouse handlers turn the cursor position into a value, the Value setter
 * clamps it, and ShowThumbPos turns it back into a thumb position, so value and thumb stay in step
 * through both conversions. Orientation follows the control's shape, and Minimum may exceed
 * Maximum to run the scale backwards. A change in the whole-number part of the value raises
 * ValueChanged or, with no subscribers, sends WM_COMMAND to the foreground window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    public class Mini_Track : UserControl
    {
        private const bool Vert = false;
        private const bool Horz = true;
        private const int WM_ERASEBKGND = 0x14;
        private const int WM_COMMAND = 0x111;

        private IContainer components;
        private PictureBox BLUE_Thumb;
        private ToolTip toolTip;
        private double minimum;
        /// <summary>
        /// True between a mouse press on the control or thumb and the next release; while set,
        /// mouse moves drag the thumb.
        /// </summary>
        private bool ThumbMoving;
        /// <summary>
        /// Whole-number part of the value at the last notification; SetThumbLocation notifies only
        /// when the truncated value differs from it.
        /// </summary>
        private int WasValue;
        /// <summary>
        /// Set through NType; 1 makes the drag tooltip show a percentage, any other value shows an
        /// hh:mm:ss time.
        /// </summary>
        private int m_Type;
        private double value = 50d;
        private double maximum = 100d;

        [Description("Occurs when the slider is moved")]
        [Category("Action")]
        public event EventHandler ValueChanged;

        public Mini_Track()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Mini_Track));
            this.toolTip = new ToolTip(this.components);
            this.BLUE_Thumb = new PictureBox();
            ((ISupportInitialize)(this.BLUE_Thumb)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.BackColor = Color.FromArgb(134, 153, 190);
            this.toolTip.ForeColor = Color.FromArgb(73, 76, 99);
            // 
            // BLUE_Thumb
            // 
            this.BLUE_Thumb.Anchor = AnchorStyles.None;
            this.BLUE_Thumb.BackgroundImage = ((Image)(resources.GetObject("BLUE_Thumb.BackgroundImage")));
            this.BLUE_Thumb.BackgroundImageLayout = ImageLayout.None;
            this.BLUE_Thumb.Location = new Point(0, 2);
            this.BLUE_Thumb.Margin = new Padding(0);
            this.BLUE_Thumb.Name = "BLUE_Thumb";
            this.BLUE_Thumb.Size = new Size(13, 16);
            this.BLUE_Thumb.TabIndex = 5;
            this.BLUE_Thumb.TabStop = false;
            this.BLUE_Thumb.Visible = false;
            this.BLUE_Thumb.MouseMove += new MouseEventHandler(this.THUMB_MouseMove);
            this.BLUE_Thumb.MouseDown += new MouseEventHandler(this.THUMB_MouseDown);
            this.BLUE_Thumb.MouseUp += new MouseEventHandler(this.THUMB_MouseUp);
            // 
            // Mini_Track
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(16, 20, 24);
            this.Controls.Add(this.BLUE_Thumb);
            this.Margin = new Padding(0);
            this.MinimumSize = new Size(14, 8);
            this.Name = "Mini_Track";
            this.Size = new Size(87, 20);
            this.Load += new EventHandler(this.TRACK_Load);
            this.MouseMove += new MouseEventHandler(this.THUMB_MouseMove);
            this.MouseDown += new MouseEventHandler(this.TRACK_MouseDown);
            this.MouseUp += new MouseEventHandler(this.THUMB_MouseUp);
            ((ISupportInitialize)(this.BLUE_Thumb)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Defaults apply only if both bounds are still zero when the control loads; a horizontal
        /// control gets 0 to 100, a vertical one the reversed 100 to 0, so its top end maps to 100.
        /// The value is reset to 50 but the thumb is not repositioned here.
        /// </summary>
        private void TRACK_Load(object sender, EventArgs e)
        {
            if (minimum == 0d && maximum == 0d)
            {
                value = 50d;
                if (Orientation())
                {
                    minimum = 0d;
                    maximum = 100d;
                    return;
                }
                minimum = 100d;
                maximum = 0d;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // WM_ERASEBKGND is handled wholly here and never reaches the base class, so the
            // default erase cannot paint over the drawing.
            if (m.Msg != WM_ERASEBKGND)
            {
                base.WndProc(ref m);
                return;
            }

            // Everything is composed on a bitmap of the control's size and copied in one DrawImage
            // at the end, so background, groove and thumb appear together.
            using (Bitmap canvas = new Bitmap(this.Width, this.Height))
            {
                using (Graphics graphics = Graphics.FromImage(canvas))
                {
                    if (this.BackgroundImage != null)
                    {
                        using (Bitmap background = new Bitmap(this.BackgroundImage))
                        {
                            Rectangle source = new Rectangle(0, 0, background.Width, background.Height);
                            Rectangle target = new Rectangle(0, 0, this.Width, this.Height);
                            graphics.DrawImage(background, target, source, GraphicsUnit.Pixel);
                        }
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(this.BackColor))
                        {
                            graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
                        }
                    }

                    Pen lightPen = new Pen(Color.FromArgb(95, 140, 180));
                    Pen darkPen = new Pen(Color.FromArgb(55, 60, 74));
                    Pen bluePen = new Pen(Color.FromArgb(21, 56, 152));
                    Pen blackPen = new Pen(Color.FromArgb(0, 0, 0));
                    Pen lightBluePen = new Pen(Color.FromArgb(99, 130, 208));
                    Pen grayPen = new Pen(Color.FromArgb(87, 94, 110));

                    Pen[] filled = { lightPen, bluePen, lightBluePen };
                    Pen[] empty = { darkPen, blackPen, grayPen };
                    // Filled colours cover the part between the thumb and the end holding the
                    // smaller bound: the left or top part for a normal range, the right or bottom
                    // part when Minimum > Maximum, as in the default vertical 100-to-0 range.
                    bool reversed = Minimum > Maximum;
                    Pen[] before = reversed ? empty : filled;
                    Pen[] after = reversed ? filled : empty;

                    if (Orientation())
                    {
                        // The groove is three one-pixel lines at middle - 1, middle and middle +
                        // 1; an odd height moves middle up by one, so height 20 draws rows 9–11
                        // and height 21 rows 8–10.
                        int middle = this.ClientRectangle.Height / 2;
                        if (middle * 2 < this.ClientRectangle.Height)
                        {
                            middle--;
                        }
                        // The thumb centre splits each line: the first part ends at split, the
                        // second starts at split + 1.
                        int split = BLUE_Thumb.Left + BLUE_Thumb.Width / 2;
                        for (int row = 0; row < 3; row++)
                        {
                            int y = middle - 1 + row;
                            graphics.DrawLine(before[row], new Point(0, y), new Point(split, y));
                            graphics.DrawLine(after[row], new Point(split + 1, y), new Point(this.ClientRectangle.Width, y));
                        }
                    }
                    else
                    {
                        int middle = this.ClientRectangle.Width / 2;
                        int split = BLUE_Thumb.Top + BLUE_Thumb.Height / 2;
                        for (int row = 0; row < 3; row++)
                        {
                            int x = middle - 1 + row;
                            graphics.DrawLine(before[row], new Point(x, 0), new Point(x, split));
                            graphics.DrawLine(after[row], new Point(x, split + 1), new Point(x, this.ClientRectangle.Height));
                        }
                    }

                    using (Bitmap thumb = new Bitmap(BLUE_Thumb.BackgroundImage))
                    {
                        // Magenta pixels become transparent so the groove shows around the thumb
                        // shape. A horizontal thumb is drawn vertically centred from the control
                        // height rather than at BLUE_Thumb.Top.
                        thumb.MakeTransparent(Color.FromArgb(255, 0, 255));
                        Rectangle source = new Rectangle(0, 0, BLUE_Thumb.Width, BLUE_Thumb.Height);
                        int top = Orientation() ? (this.Height - BLUE_Thumb.Height) / 2 : BLUE_Thumb.Top;
                        Rectangle target = new Rectangle(BLUE_Thumb.Left, top, BLUE_Thumb.Width, BLUE_Thumb.Height);
                        graphics.DrawImage(thumb, target, source, GraphicsUnit.Pixel);
                    }

                    lightPen.Dispose();
                    darkPen.Dispose();
                    bluePen.Dispose();
                    blackPen.Dispose();
                    lightBluePen.Dispose();
                    grayPen.Dispose();
                }

                // WParam carries the device context to paint on, either from the system's erase
                // message or from OnPaintBackground.
                using (Graphics screen = Graphics.FromHdc(m.WParam))
                {
                    screen.DrawImage(canvas, 0, 0);
                }
            }
        }

        /// <summary>
        /// Mono never sends WM_ERASEBKGND and paints the background from WM_PAINT instead, so the
        /// paint's device context goes to WndProc as that message. On Windows this is called only
        /// from WM_ERASEBKGND, which WndProc already takes.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                Message m = Message.Create(this.Handle, WM_ERASEBKGND, hdc, IntPtr.Zero);
                WndProc(ref m);
            }
            finally
            {
                // The Graphics object cannot be drawn on while its HDC is held, so the HDC is
                // handed back in finally even if painting throws.
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        private void SendNotification()
        {
            // Subscribers to ValueChanged take precedence; only when there are none does the
            // control send WM_COMMAND through Win32.Api.SendMessage to the foreground window, with
            // its own handle as both message parameters.
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
                return;
            }
            Win32.Api.SendMessage(Win32.Api.GetForegroundWindow(), WM_COMMAND, (uint)this.Handle.ToInt32(), this.Handle.ToInt32());
        }

        private void SetThumbLocation()
        {
            // The cursor comes from Cursor.Position mapped into this control, so the result is the
            // same whether the event came from the track or from the thumb, whose own event
            // coordinates are thumb-relative.
            Point cursor = this.PointToClient(Cursor.Position);
            if (Orientation())
            {
                // The thumb centre follows the cursor, clamped so the thumb stays inside its
                // parent, and the left edge maps linearly onto the range. Example: width 87 and a
                // 13-pixel thumb leave a 74-pixel track; with 0 to 100, a cursor at x 43 gives
                // Left 37 and value 37 × 100 / 74 ≈ 50.0.
                BLUE_Thumb.Left = Math.Min(Math.Max(cursor.X - BLUE_Thumb.Width / 2, 0), BLUE_Thumb.Parent.Width - BLUE_Thumb.Width);
                BLUE_Thumb.Top = (this.ClientRectangle.Height - BLUE_Thumb.Width) / 2;
                int track = this.ClientRectangle.Width - BLUE_Thumb.Width;
                double step = (maximum - minimum) / track;
                value = step * BLUE_Thumb.Left + minimum;
            }
            else
            {
                BLUE_Thumb.Left = (this.ClientRectangle.Width - BLUE_Thumb.Width) / 2 + 1;
                BLUE_Thumb.Top = Math.Min(Math.Max(cursor.Y - BLUE_Thumb.Height / 2, 0), BLUE_Thumb.Parent.Height - BLUE_Thumb.Height);
                int track = this.ClientRectangle.Height - BLUE_Thumb.Height;
                double step = (maximum - minimum) / track;
                value = step * BLUE_Thumb.Top + minimum;
            }
            // Assigning through the property clamps the value and repositions the thumb from it,
            // which can shift the thumb a pixel from the position set above through truncation.
            Value = value;
            // Repaint, notification and tooltip happen only when the whole-number part changes, so
            // movement within one unit stays silent; the tooltip text is set only while the cursor
            // is over the thumb.
            if (WasValue != (int)value)
            {
                this.Invalidate();
                SendNotification();
                WasValue = (int)value;
                if (CheckOverThumb(cursor.X, cursor.Y))
                {
                    if (m_Type == 1)
                    {
                        toolTip.SetToolTip(this, ((int)value).ToString() + "%");
                        return;
                    }
                    toolTip.SetToolTip(this, ValueToTimeString(value));
                }
            }
        }

        /// <summary>
        /// Treats the value as whole seconds, dropping any fraction: 3725.9 becomes 01:02:05. Hours
        /// are not wrapped at 24.
        /// </summary>
        private string ValueToTimeString(double position)
        {
            int seconds = (int)position;
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        private void THUMB_MouseDown(object sender, MouseEventArgs e)
        {
            ThumbMoving = true;
        }

        private bool CheckOverThumb(int x, int y)
        {
            Win32.Api.RECT thumbRect = default(Win32.Api.RECT);
            thumbRect.left = BLUE_Thumb.Left;
            thumbRect.top = BLUE_Thumb.Top;
            thumbRect.right = thumbRect.left + BLUE_Thumb.Width;
            thumbRect.bottom = thumbRect.top + BLUE_Thumb.Height;
            return Win32.Api.PtInRect(ref thumbRect, new Win32.Api.POINT() { x = x, y = y });
        }

        /// <summary>
        /// Also attached to the control itself, so dragging continues when the cursor leaves the
        /// thumb; the tooltip is cleared whenever the reported point lies outside the thumb
        /// rectangle.
        /// </summary>
        private void THUMB_MouseMove(object sender, MouseEventArgs e)
        {
            if (ThumbMoving)
            {
                SetThumbLocation();
            }
            if (!CheckOverThumb(e.X, e.Y))
            {
                toolTip.SetToolTip(this, "");
            }
        }

        /// <summary>
        /// Pressing anywhere on the track jumps the thumb to the cursor and starts a drag; WinForms
        /// captures the mouse on press, so moves keep arriving until release.
        /// </summary>
        private void TRACK_MouseDown(object sender, MouseEventArgs e)
        {
            ThumbMoving = true;
            SetThumbLocation();
        }

        private void THUMB_MouseUp(object sender, MouseEventArgs e)
        {
            ThumbMoving = false;
        }

        /// <summary>
        /// True means horizontal; a square control counts as vertical.
        /// </summary>
        private bool Orientation()
        {
            bool horizontal = false;
            if (this.Width > this.Height)
            {
                horizontal = true;
            }
            return horizontal;
        }

        public int NType
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Changing either bound moves the thumb for the current value but does not re-clamp the
        /// value into the new range.
        /// </summary>
        public double Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                ShowThumbPos();
            }
        }

        public double Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                ShowThumbPos();
            }
        }

        /// <summary>
        /// Clamps into the range in either order: with Minimum 100 and Maximum 0, setting 150
        /// stores 100 and setting -5 stores 0.
        /// </summary>
        public double Value
        {
            get { return this.value; }
            set
            {
                if (minimum > maximum)
                {
                    this.value = Math.Max(Math.Min(value, minimum), maximum);
                }
                else
                {
                    this.value = Math.Max(Math.Min(value, maximum), minimum);
                }
                ShowThumbPos();
            }
        }

        /// <summary>
        /// Inverse of the mapping in SetThumbLocation, position = (value - minimum) / step, so
        /// value 50 on a 74-pixel track from 0 to 100 puts the thumb at 37. Equal bounds give a
        /// zero step, and the thumb is parked at 0 instead of dividing by it. Invalidate schedules
        /// the repaint that WndProc draws.
        /// </summary>
        private void ShowThumbPos()
        {
            if (Orientation())
            {
                BLUE_Thumb.Top = (this.ClientRectangle.Height - BLUE_Thumb.Width) / 2;
                int track = this.ClientRectangle.Width - BLUE_Thumb.Width;
                double step = (maximum - minimum) / track;
                if (step == 0d)
                {
                    BLUE_Thumb.Left = 0;
                }
                else
                {
                    BLUE_Thumb.Left = (int)((value - minimum) / step);
                }
            }
            else
            {
                BLUE_Thumb.Left = (this.ClientRectangle.Width - BLUE_Thumb.Width) / 2 + 1;
                int track = this.ClientRectangle.Height - BLUE_Thumb.Height;
                double step = (maximum - minimum) / track;
                if (step == 0d)
                {
                    BLUE_Thumb.Top = 0;
                }
                else
                {
                    BLUE_Thumb.Top = (int)((value - minimum) / step);
                }
            }
            this.Invalidate();
        }
    }
}
