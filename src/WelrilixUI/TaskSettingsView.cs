/*
 * Hosts one control centred in a scrollable panel and draws, above its top edge, the filled arrow
 * linking the selected item of an associated ProtocolSequenceView to that control. The apex comes
 * from the sequence view's SelectedItemArrowRoot and the base ends from LeftArrowRoot and
 * RightArrowRoot, all screen points converted into each panel's client coordinates. Both panels
 * call the shared DrawArrow, each painting the part inside its own bounds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Utilities;

namespace CydeTec.WelrilixUI
{
    public class TaskSettingsView : Panel
    {
        private Control mHostedControl = null;
        private ProtocolSequenceView mAssociatedSequenceView;


        public TaskSettingsView()
        {
            ResizeRedraw = true;
            DoubleBuffered = true;
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            CenterHostedControl();
        }


        

        /// <summary>
        /// Skipped when nothing is hosted; otherwise an associated sequence view with a selected
        /// item is required.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (HostedControl == null) return;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            System.Drawing.Point topPoint = this.PointToClient(AssociatedSequenceView.SelectedItemArrowRoot);
            System.Drawing.Point leftPoint = this.PointToClient(LeftArrowRoot);
            System.Drawing.Point rightPoint = this.PointToClient(RightArrowRoot);

            DrawArrow(e.Graphics, topPoint, leftPoint, rightPoint);
        }

        public static void DrawArrow(Graphics g, System.Drawing.Point top, System.Drawing.Point left, System.Drawing.Point right)
        {
            // The gradient spans from the apex down to the base height; when the base is not below
            // the apex nothing is drawn.
            Rectangle boundRec = new Rectangle(top.X, top.Y, 10, right.Y - top.Y);

            if (boundRec.Height <= 0) return;

            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                            boundRec,
                            System.Drawing.Color.LightBlue,
                            System.Drawing.SystemColors.Control,
                            System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                g.FillPolygon(brush, new System.Drawing.Point[] { top, left, right });
            }
            g.DrawLine(Pens.Blue, top, left);
            g.DrawLine(Pens.Blue, top, right);
        }

        

        private void CenterHostedControl()
        {
            if (mHostedControl == null) return;

            Point centerPoint = new Point();
            // Centres with at least a 10 pixel margin; e.g. client 500×300 and control 200×100
            // give (150, 100), while a smaller client pins the control at 10 and the scroll size
            // of control plus 25 lets it be scrolled into view.
            centerPoint.X = Math.Max((ClientRectangle.Width - HostedControl.Width) / 2, 10);
            centerPoint.Y = Math.Max((ClientRectangle.Height - HostedControl.Height) / 2, 10);

            HostedControl.Location = centerPoint;
            HostedControl.BackColor = SystemColors.Control;

            AutoScroll = true;
            AutoScrollMinSize = new Size(HostedControl.Width + 25, HostedControl.Height + 25);

            Invalidate(true);
        }

        public Control HostedControl
        {
            get { return mHostedControl; }
            set
            {
                // Every existing child, including a previous hosted control, is disposed before
                // the new one is added.
                mHostedControl = value;

                foreach (Control c in Controls)
                    c.Dispose();

                Controls.Clear();

                if (value != null)
                {
                    Controls.Add(mHostedControl);
                    CenterHostedControl();
                }
            }
        }

        public ProtocolSequenceView AssociatedSequenceView
        {
            get { return mAssociatedSequenceView; }
            set { mAssociatedSequenceView = value; }
        }

        public Point LeftArrowRoot
        {
            get
            {
                if (HostedControl == null) return new Point();
                Rectangle hostedControlBound = HostedControl.Bounds;
                // Base ends lie one third in from each side of the hosted control, one pixel below
                // its top, in screen coordinates; with no hosted control the empty point is
                // returned.
                return this.PointToScreen(new System.Drawing.Point(hostedControlBound.Left + hostedControlBound.Width / 3, hostedControlBound.Top + 1));
            }
        }

        public Point RightArrowRoot
        {
            get
            {
                if (HostedControl == null) return new Point();
                Rectangle hostedControlBound = HostedControl.Bounds;
                return this.PointToScreen(new System.Drawing.Point(hostedControlBound.Right - hostedControlBound.Width / 3, hostedControlBound.Top + 1));
            }
        }
    }
}
