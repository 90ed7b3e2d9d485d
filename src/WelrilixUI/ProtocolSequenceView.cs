/*
 * Lays out and paints ProtocolSequenceItem boxes, either on one vertically centred row or wrapped
 * into rows that fit the width, with connectors, turn arrows between rows and an optional
 * background caption. Mouse clicks and arrow keys change SelectedIndex, which raises a cancellable
 * SelectedIndexChanged; Return is forwarded through KeyPress. Clicking an item's link icon lights
 * it and its linked items, and a timer fades them out; hovering shows tooltips. Paint stores each
 * item's location and size, which hit testing and drag-insert zones then read, so both follow the
 * last paint. With a TaskSettingsView associated, the arrow from the selected item into that view
 * is drawn across both controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Utilities;

namespace CydeTec.WelrilixUI
{
    public class ProtocolSequenceView : Panel
    {

        #region Data

        /// <summary>
        /// True wraps items into rows as wide as the display; false keeps them on one horizontally
        /// scrolling row.
        /// </summary>
        private bool mAutoFitWidth;

        /// <summary>
        /// Gap index where the red drop marker is drawn; -1 draws none, and Items.Count means after
        /// the last item.
        /// </summary>
        private int mInsertIndex = -1;

        private int mItemSpacing = 16;

        private Size mItemSize = new Size(100, 60);

        private ToolTip mToolTip;

        private bool mDrawConnections = true;

        private bool mDrawLinkIcons = true;

        private bool mDrawBackText = false;

        private string mBackgroundText = "";

        /// <summary>
        /// -1 when nothing is selected; otherwise an index into Items, kept paired with
        /// mSelectedItem by the SelectedIndex setter.
        /// </summary>
        private int mSelectedIndex = -1;

        private ProtocolSequenceItem mSelectedItem = null;

        private List<ProtocolSequenceItem> mItems = new List<ProtocolSequenceItem>();

        private TaskSettingsView mAssociatedSettingsView;

        /// <summary>
        /// Items lit by the last link-icon click; the timer fades their HighlightIntensity.
        /// </summary>
        private List<ProtocolSequenceItem> mHighlightItems = new List<ProtocolSequenceItem>();

        /// <summary>
        /// Ticks every 100 ms while any lit item is above zero.
        /// </summary>
        private System.Windows.Forms.Timer mHighlightTimer;

        /// <summary>
        /// 14-point bold font in the control's family, used only for the background caption.
        /// </summary>
        private Font mBigFont;

        #endregion

        public ProtocolSequenceView()
        {
            // Paint recomputes every item position from the current size, so a resize must
            // repaint.
            ResizeRedraw = true;
            DoubleBuffered = true;

            mToolTip = new ToolTip();
            mToolTip.IsBalloon = false;
            mToolTip.ToolTipIcon = ToolTipIcon.Warning;
            mToolTip.ToolTipTitle = "Task Error";
            mToolTip.UseFading = true;

            mHighlightTimer = new System.Windows.Forms.Timer();
            mHighlightTimer.Tick += new EventHandler(mHighlightTimer_Tick);
            mHighlightTimer.Interval = 100;

            mBigFont = new Font(Font.FontFamily, 14, FontStyle.Bold);
        }


        #region Properties
        public bool AutoFitWidth
        {
            get { return mAutoFitWidth; }
            set { mAutoFitWidth = value; }
        }

        public int InsertIndex
        {
            get { return mInsertIndex; }
        }

        public int ItemSpacing
        {
            get { return mItemSpacing; }
            set { mItemSpacing = value; }
        }

        public Size ItemSize
        {
            get { return mItemSize; }
            set { mItemSize = value; }
        }

        public bool DrawConnections
        {
            get { return mDrawConnections; }
            set { mDrawConnections = value; }
        }

        public bool DrawLinkIcons
        {
            get { return mDrawLinkIcons; }
            set { mDrawLinkIcons = value; }
        }

        public bool DrawBackText
        {
            get { return mDrawBackText; }
            set { mDrawBackText = value; }
        }

        public string BackgroundText
        {
            get { return mBackgroundText; }
            set { mBackgroundText = value; }
        }

        public ProtocolSequenceItem SelectedItem
        {
            get { return mSelectedItem; }
        }

        /// <summary>
        /// Screen point at the bottom centre of the selected item, adjusted for horizontal scroll
        /// only; a selected item is required, since SelectedItem is dereferenced.
        /// </summary>
        public Point SelectedItemArrowRoot
        {
            get
            {
                Point rootPoint = new Point(SelectedItem.Location.X + SelectedItem.Size.Width / 2, SelectedItem.Location.Y + SelectedItem.Size.Height);
                rootPoint.X += AutoScrollPosition.X;

                return this.PointToScreen(rootPoint);
            }
        }

        public TaskSettingsView AssociatedSettingsView
        {
            get { return mAssociatedSettingsView; }
            set { mAssociatedSettingsView = value; }
        }

        public int SelectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                int oldSelectedIndex = mSelectedIndex;
                ProtocolSequenceItem oldSelectedItem = mSelectedItem;
                // The new index and item are set before the event, so handlers read the proposed
                // selection, and a handler setting Cancel restores the previous pair. The event
                // fires even when the index is unchanged, and any value other than -1 must be a
                // valid Items index.
                mSelectedIndex = value;

                if (mSelectedIndex == -1)
                    mSelectedItem = null;
                else
                    mSelectedItem = Items[mSelectedIndex];

                CancelEventArgs changedArgs = new CancelEventArgs();

                if( SelectedIndexChanged != null )
                    SelectedIndexChanged(this, changedArgs);

                if (changedArgs.Cancel)
                {
                    mSelectedIndex = oldSelectedIndex;
                    mSelectedItem = oldSelectedItem;
                }
            }
        }

        public List<ProtocolSequenceItem> Items
        {
            get { return mItems; }
        }

        #endregion


        //here we build the backlinks.
        public static void RebuildBacklinks(WelrilixTaskSettingsList settings, ProtocolSequenceView view)
        {
            // Settings entry i is read as describing view item i, so both lists must share order
            // and settings must hold at least as many entries as the view. Every BackLinks list is
            // cleared first, so the rebuild starts from none.
            foreach (ProtocolSequenceItem item in view.Items)
                item.BackLinks.Clear();

            for (int i = 0; i < view.Items.Count; i++)
            {
                WelrilixTaskSettings task = settings[i];
                ProtocolSequenceItem item = view.Items[i];
                List<int> linkedTaskIndex = new List<int>(); 

                // Each task type adds the index of the MVC task it depends on: check and
                // trajectory tasks through MVCTask, complex-collect and bar-feedback tasks through
                // each normalized sensor's MVCSettings. An index of -1, a task not in the list, is
                // skipped below.
                if (task is WelrilixDICheckTaskSettings)
                    linkedTaskIndex.Add(settings.IndexOf(((WelrilixDICheckTaskSettings)task).MVCTask));

                if (task is WelrilixDataCollectTrajectoryTaskSettings)
                    linkedTaskIndex.Add(settings.IndexOf(((WelrilixDataCollectTrajectoryTaskSettings)task).MVCTask));

                if (task is WelrilixDataCollectComplexTaskSettings)
                {
                    foreach (SubjectSensorSettings sensorSetting in ((WelrilixDataCollectComplexTaskSettings)task).SensorSettingsForSubject)
                    {
                        if (sensorSetting.UseNormalization)
                            linkedTaskIndex.Add(settings.IndexOf(sensorSetting.MVCSettings));
                    }
                }

                if (task is WelrilixBarFeedbackTaskSettings)
                {
                    foreach (SubjectSensorSettings sensorSetting in ((WelrilixBarFeedbackTaskSettings)task).SensorSettingsForSubject)
                    {
                        if (sensorSetting.UseNormalization)
                            linkedTaskIndex.Add(settings.IndexOf(sensorSetting.MVCSettings));
                    }
                }
               

                foreach (int linkTaskIndex in linkedTaskIndex)
                {
                    // Several sensors normalized against one task link back to it once.
                    if (linkTaskIndex != -1 && !item.BackLinks.Contains(view.Items[linkTaskIndex]))
                        item.BackLinks.Add(view.Items[linkTaskIndex]); 
                }
            }

            // Repaints so link icons follow the new links.
            view.Invalidate();
        }

        private void mHighlightTimer_Tick(object sender, EventArgs e)
        {
            float maxIntensity = 0;   
            
            foreach (ProtocolSequenceItem item in mHighlightItems)
            {
                // Each tick lowers every lit item by 0.1 and clamps at zero; from 1 this takes
                // about ten ticks, about one second at 100 ms. The timer stops once the brightest
                // item reaches zero.
                if (item.HighlightIntensity - 0.1 >= 0)
                    item.HighlightIntensity -= 0.1f;
                else
                    item.HighlightIntensity = 0;

                maxIntensity = Math.Max(maxIntensity, item.HighlightIntensity);
            }

            Invalidate();

            if (maxIntensity == 0)
                mHighlightTimer.Stop();           
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            foreach (ProtocolSequenceItem item in Items)
                item.ToolTipShown = false;

            // Clears the shown flags as well as hiding the tooltip, so hovering again shows it
            // anew.
            mToolTip.Hide(this);

            base.OnMouseLeave(e);
        }


        

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The arrow is drawn before the scroll transform, in client coordinates converted from
            // the screen points both views supply. The settings view is invalidated so it paints
            // its own part of the same arrow.
            if (AssociatedSettingsView != null)
            {
                if (SelectedItem != null)
                {
                    Point topPoint = this.PointToClient(SelectedItemArrowRoot);
                    if (topPoint.X != 0 && topPoint.Y != 0)
                    {
                        Point leftPoint = this.PointToClient(AssociatedSettingsView.LeftArrowRoot);
                        Point rightPoint = this.PointToClient(AssociatedSettingsView.RightArrowRoot);

                        TaskSettingsView.DrawArrow(e.Graphics, topPoint, leftPoint, rightPoint);
                    }
                }

                AssociatedSettingsView.Invalidate();
            }

            // From here on drawing is in content coordinates, so the caption and the items move
            // with the scroll offset.
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);

            if (DrawBackText)
            {
                StringFormat formatter = new StringFormat();
                formatter.Alignment = StringAlignment.Center;
                formatter.LineAlignment = StringAlignment.Near;

                g.DrawString(BackgroundText, mBigFont, SystemBrushes.GrayText, ClientRectangle, formatter);
                formatter.Dispose();
            }

            if (AutoFitWidth)
            {
                DrawAutoFitWidth(g);
                return;
            }

            DrawHorizontally(g);
        }

        private void DrawAutoFitWidth(Graphics g)
        {
            // Items per row: one left margin, then item plus spacing each. Example: width 600,
            // spacing 16, item width 100 gives (600-16)/116 = 5, never fewer than 1; 12 items then
            // make ceil(12/5) = 3 rows.
            int itemsPerRun = Math.Max(1, (DisplayRectangle.Width - ItemSpacing) / (ItemSize.Width + ItemSpacing));           
            int runCount = (int)Math.Ceiling((double)Items.Count / (double)itemsPerRun);
            // Rows are centred vertically; rows taller than the display start at the top, so
            // scrolling reaches them all.
            int y = Math.Max(0, (DisplayRectangle.Height - runCount * ItemSize.Height - ((runCount-1) * ItemSpacing)) / 2);
            int x = ItemSpacing;
            int itemNum = 0;            
            
            foreach (ProtocolSequenceItem item in Items)
            {
                item.Location = new Point(x, y);
                item.Size = ItemSize;
                // No connector after the last item of a row or of the list; with 5 per row, items
                // at positions 4 and 9 get none, and the turn arrow below joins the rows instead.
                bool drawConnection = Items.IndexOf(item) < Items.Count - 1 && DrawConnections && (itemNum + 1) % itemsPerRun != 0;
                item.Draw(g, item == SelectedItem, DrawLinkIcons, drawConnection, ItemSpacing);
               
                //make next point
                x += ItemSize.Width + ItemSpacing;
                itemNum++;

                // After each full row that does not end the list, a dark grey arrow runs right
                // from the last item, down into the gap, left to the margin and down to the middle
                // of the next row's first item; x and y then move to that row.
                if (itemNum % itemsPerRun == 0 && itemNum != Items.Count)
                {
                    //draw a t
                    Point[] tPoints = new Point[]{  new Point(x - ItemSpacing, y + ItemSize.Height / 2),
                                                    new Point(x - ItemSpacing / 2, y + ItemSize.Height / 2),
                                                    new Point(x - ItemSpacing / 2, y + ItemSize.Height + ItemSpacing / 2),
                                                    new Point(ItemSpacing / 2, y + ItemSize.Height + ItemSpacing / 2),
                                                    new Point(ItemSpacing / 2, y + 3 * ItemSize.Height / 2 + ItemSpacing),
                                                    new Point(ItemSpacing, y + 3 * ItemSize.Height / 2 + ItemSpacing)
                                                 };

                    using (Pen pen = new Pen(System.Drawing.Color.DarkGray, 5))
                    {
                        pen.EndCap = LineCap.ArrowAnchor;
                        pen.LineJoin = LineJoin.Round;
                        g.DrawLines(pen, tPoints); 
                    }
                    

                    x = ItemSpacing;
                    y += ItemSize.Height + ItemSpacing;
                }
            }

            // Width reaches one gap past the last item placed; height reaches one gap below the
            // last row.
            AutoScrollMinSize = new Size(x, y + ItemSize.Height + ItemSpacing);
        }

        private void DrawHorizontally(Graphics g)
        {
            // Single row, centred vertically in the display.
            int y = (DisplayRectangle.Height - ItemSize.Height) / 2;
            int x = ItemSpacing;
            int itemNum = 0;

            foreach (ProtocolSequenceItem item in Items)
            {
                // The red marker sits in the gap before the item at mInsertIndex, from 20 pixels
                // above the row down to its top edge.
                if (itemNum == mInsertIndex)
                {
                    using (Pen pen = new Pen(System.Drawing.Brushes.Red, 5))
                    {
                        pen.StartCap = LineCap.Round;
                        pen.EndCap = LineCap.ArrowAnchor;
                        g.DrawLine(pen, x - ItemSpacing / 2, y - 20, x - ItemSpacing / 2, y);
                    }
                }

                item.Location = new Point(x, y);
                item.Size = ItemSize;
                item.Draw(g, item == SelectedItem, DrawLinkIcons, Items.IndexOf(item) < Items.Count - 1 && DrawConnections, ItemSpacing);
                x += ItemSize.Width + ItemSpacing;
                itemNum++;
            }

            // An insert index equal to the item count puts the marker in the gap after the last
            // item.
            if (itemNum == mInsertIndex)
            {
                using (Pen pen = new Pen(System.Drawing.Brushes.Red, 5))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.ArrowAnchor;
                    g.DrawLine(pen, x - ItemSpacing / 2, y - 20, x - ItemSpacing / 2, y);
                }
            }
            // Width ends one gap past the last item, e.g. 3 items of width 100 with spacing 16
            // give 16 + 3*116 = 364; height is twice the row's top offset.
            AutoScrollMinSize = new Size(x, y * 2);
        }



        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);

            // Everything drawn depends on AutoScrollPosition, so each scroll repaints.
            Invalidate();
        }



        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                base.OnMouseDown(e);
                return;
            }

            Focus();
            // Converts to content coordinates, in which item locations are stored;
            // AutoScrollPosition is negative when scrolled, so subtracting adds the offset.
            Point point = new Point(e.Location.X - AutoScrollPosition.X, e.Location.Y - AutoScrollPosition.Y);           

            foreach (ProtocolSequenceItem psi in Items)
            {
                // A link-icon hit takes priority over an item hit and leaves the selection
                // unchanged.
                if (psi.HitTestLinkIcon(point))
                {
                    // Previous highlights are zeroed before the list is replaced, so items dropped
                    // from it do not stay lit.
                    foreach (ProtocolSequenceItem item in mHighlightItems)
                        item.HighlightIntensity = 0;

                    mHighlightItems.Clear();
                    mHighlightItems.Add(psi);

                    // The lit set is the clicked item, the items it links back to, and the items
                    // whose BackLinks contain it; each starts at full intensity and fades on the
                    // timer.
                    mHighlightItems.AddRange(psi.BackLinks);
                    mHighlightItems.AddRange(Items.FindAll((ProtocolSequenceItem psi2) => { return psi2.BackLinks.Contains(psi); }));

                    foreach (ProtocolSequenceItem item in mHighlightItems)
                        item.HighlightIntensity = 1;

                    Invalidate();

                    mHighlightTimer.Start();
                    return;
                }
            }

            // A click on an item closes its tooltip and selects it; a click on empty space clears
            // the selection. A SelectedIndexChanged handler can refuse either.
            foreach (ProtocolSequenceItem psi in Items)
            {
                if (psi.HitTest(point))
                {
                    mToolTip.Hide(this);
                    psi.ToolTipShown = false;

                    SelectedIndex = Items.IndexOf(psi);
                    Invalidate();
                    base.OnMouseDown(e);
                    return;
                }
            }

            SelectedIndex = -1;
            Invalidate();
            base.OnMouseDown(e);
        }

        public event KeyPressEventHandler KeyPress;

        /// <summary>
        /// Left and Right move the selection one step through the cancellable SelectedIndex setter
        /// and return true at either end as well.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {

            if (keyData == Keys.Left)
            {

                if (SelectedIndex > 0)
                {

                    --SelectedIndex;

                    Invalidate();

                }

                return true;

            }

            if (keyData == Keys.Right)
            {

                // From no selection (-1), Right selects index 0, while Left does nothing.
                if (SelectedIndex < Items.Count - 1)
                {

                    ++SelectedIndex;

                    Invalidate();

                }

                return true;

            }

            if (keyData == Keys.Return)
            {

                // Return is forwarded as a carriage-return key press; it counts as handled only if
                // a KeyPress handler sets Handled.
                KeyPressEventArgs args = new KeyPressEventArgs((char)keyData);

                if (KeyPress != null) KeyPress(this, args);

                return args.Handled;

            }

            return base.ProcessDialogKey(keyData);

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point point = new Point(e.Location.X - AutoScrollPosition.X, e.Location.Y - AutoScrollPosition.Y);
            bool hit = false;

            foreach (ProtocolSequenceItem psi in Items)
            {
                // A tooltip opens once per entry into an item with DisplayToolTip set, titled as
                // an error for Warning emblems and as details otherwise, placed 5 pixels under the
                // item. ToolTipShown is cleared whenever the pointer is off an item, so
                // re-entering shows it again.
                if (psi.DisplayToolTip && psi.HitTest(point))
                {
                    hit = true;
                    if (!psi.ToolTipShown)
                    {
                        if (psi.Emblem == ProtocolSequenceItem.EmblemStyle.Warning)
                        {
                            mToolTip.ToolTipIcon = ToolTipIcon.Warning;
                            mToolTip.ToolTipTitle = "Task Error";
                        }
                        else
                        {
                            mToolTip.ToolTipIcon = ToolTipIcon.Info;
                            mToolTip.ToolTipTitle = "Task Details";
                        }

                        psi.ToolTipShown = true;

                        mToolTip.Show(psi.ToolTipText, this, psi.Location.X + AutoScrollPosition.X, psi.Location.Y + psi.Size.Height + AutoScrollPosition.Y + 5);
                    }
                }

                if (!psi.HitTest(point))
                {
                    psi.ToolTipShown = false;
                }
            }

            // Hides the tooltip when the pointer is over no tooltip item.
            if (!hit) mToolTip.Hide(this);

            base.OnMouseMove(e);

        }

        /// <summary>
        /// Finds the drop gap for a client point from the last painted item positions and stores it
        /// for the red marker, which only DrawHorizontally draws.
        /// </summary>
        public void MoveDragToMarker(Point point)
        {
            Point actualPoint = new Point(point.X - this.AutoScrollPosition.X, point.Y - this.AutoScrollPosition.Y);
            int inserted = -1;

            if (Items.Count > 0)
            {
                foreach (ProtocolSequenceItem item in Items)
                {
                    // The left half of an item means insert before it; the right half plus the
                    // next gap means insert after. Example: item at x 16, width 100, spacing 16: x
                    // 16 to 65 gives its index, 66 to 131 the next index.
                    Rectangle rectBeforeItem = new Rectangle(item.Location, new System.Drawing.Size(item.Size.Width / 2, item.Size.Height));
                    Rectangle rectAfterItem = rectBeforeItem;
                    rectAfterItem.X += item.Size.Width / 2;
                    rectAfterItem.Width += ItemSpacing;

                    if (rectBeforeItem.Contains(actualPoint))
                    {
                        inserted = Items.IndexOf(item);
                        break;
                    }
                    else if (rectAfterItem.Contains(actualPoint))
                    {
                        inserted = Items.IndexOf(item) + 1;
                        break;
                    }
                }

                // From the middle of the last item to the right edge of the display, at that
                // item's height, means append; this overrides a match found above for the same
                // point.
                Rectangle rectAfterLast = new Rectangle(Items[Items.Count - 1].Location, Items[Items.Count - 1].Size);
                rectAfterLast.X = rectAfterLast.X + ItemSize.Width / 2;
                rectAfterLast.Width = DisplayRectangle.Width - rectAfterLast.X;

                if (rectAfterLast.Contains(actualPoint))
                    inserted = Items.Count;

            }
            else
            {
                // With no items, a band across the display at row height, inset by the spacing on
                // each side, gives index 0.
                Rectangle rectFirst = new Rectangle(ItemSpacing, (DisplayRectangle.Height - ItemSize.Height) / 2, DisplayRectangle.Width - 2 * ItemSpacing, ItemSize.Height);
                if (rectFirst.Contains(point))
                    inserted = 0;
            }

            // -1 when the point is in no zone, which removes the marker.
            mInsertIndex = inserted;
            Invalidate();
        }

        public void ClearDragToMarker()
        {
            // The marker disappears at the next repaint; nothing is invalidated here.
            mInsertIndex = -1;
        }

        /// <summary>
        /// Raised after the selection has changed; setting Cancel reverts it.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler SelectedIndexChanged;

    }
}
