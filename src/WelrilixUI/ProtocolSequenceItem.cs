/*
 * Draws one item of a sequence as a rounded box on a GDI+ Graphics, and tests mouse points against
 * it. Draw picks a layout. When ShowGeneralArea is set and any GeneralIconDisplay flag is true,
 * DrawWithGeneral reserves 15-pixel side strips for icons and fills a notched outline; otherwise
 * DrawWithoutGeneral fills the whole rounded rectangle. Both paint the item image and emblem, then
 * hand a text box below the image to DrawTextOnly. Each draw stores whether the link icon was
 * shown, and HitTest and HitTestLinkIcon read that flag, so hit results follow the most recent
 * Draw call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Utilities;
using CydeTec.Properties;

/*
 *This item defines how to draw each item in the sequnce and manages all the drawing mechanics so the editor
 * itself only has to know which item to draw and when 
 */

namespace CydeTec.WelrilixUI
{
    /// <summary>
    /// Position, size, flags and counts are public fields that the caller sets before calling Draw
    /// or a hit test; nothing here validates them.
    /// </summary>
    public class ProtocolSequenceItem
    {
        /// <summary>
        /// Width of each side strip used for general icons, and the amount the link corner shifts
        /// right when the left strip is present.
        /// </summary>
        private const int GENERAL_AREA_WIDTH = 15;
        /// <summary>
        /// Flags 0 and 2 put icons in the left strip (upper and lower row), flags 1 and 3 in the
        /// right strip; with ShowGeneralArea, any true flag selects the general layout.
        /// </summary>
        public bool[] GeneralIconDisplay = new bool[4] { false, false, false, false };
        public bool ShowGeneralArea = false;
        /// <summary>
        /// Shown as a bold "x&lt;n&gt;" prefix only when greater than 1; 0 and 1 both show just the
        /// name.
        /// </summary>
        public int NumReps = 0;
        /// <summary>
        /// Side of the square at the top-left of the main area that holds the link icon and is cut
        /// out of HitTest while that icon is drawn.
        /// </summary>
        private const int CornerSize = 16;
        public Point Location;
        public Size Size;
        public bool ToolTipShown;
        public bool DisplayToolTip;
        public string ToolTipText = "";
        /// <summary>
        /// When the item is not selected, chooses the border colour; Warning and Check also add a
        /// small badge at the top-right.
        /// </summary>
        public EmblemStyle Emblem;

        public enum EmblemStyle
        {
            None = 0,
            Warning = 1,
            Check = 2
        }

        /// <summary>
        /// Written by every Draw call, so hit tests reflect the link-icon state of the last render
        /// rather than a separate setting.
        /// </summary>
        private bool mDrawLinkIcon;
        private Image mBitmap;
        private Color mColor;
       
        private string mName;

        private List<ProtocolSequenceItem> mBackLinks;

        /// <summary>
        /// Scaled by 255 into the alpha of a white overlay, so 0 adds nothing and 0.5 gives alpha
        /// 127; values outside 0..1 make Color.FromArgb throw during drawing.
        /// </summary>
        private float mHighlightIntensity;


        public ProtocolSequenceItem(Image image, string name, Color color)
        {
            mBitmap = image;
            mName = name;
            mColor = color;
            mBackLinks = new List<ProtocolSequenceItem>();
        }


        /// <summary>
        /// bDrawArrow adds a 5-pixel grey arrow of arrowLength pixels from the middle of the right
        /// edge; bSelected switches to the blue-bordered, darker gradient look.
        /// </summary>
        public void Draw(Graphics g, bool bSelected, bool bDrawLinkIcon, bool bDrawArrow, int arrowLength)
        {
            if (ShowGeneralArea == true)
            {
                if (GeneralIconDisplay[0] == true || GeneralIconDisplay[1] == true ||
                   GeneralIconDisplay[2] == true || GeneralIconDisplay[3] == true)
                {
                    DrawWithGeneral(g, bSelected, bDrawLinkIcon, bDrawArrow, arrowLength);
                    return;
                }
            }
            DrawWithoutGeneral(g, bSelected, bDrawLinkIcon, bDrawArrow, arrowLength);
        }

        private void DrawWithGeneral(Graphics g, bool bSelected, bool bDrawLinkIcon, bool bDrawArrow, int arrowLength)
        {
            mDrawLinkIcon = bDrawLinkIcon;

            Rectangle rBody = new Rectangle(Location, Size);


            // A strip is reserved on a side only if at least one of that side's two icons is on.
            bool autoStart = GeneralIconDisplay[0] == true || GeneralIconDisplay[2] == true ? true : false;
            bool autoFinish = GeneralIconDisplay[1] == true || GeneralIconDisplay[3] == true ? true : false;
    
            // Paints the full body first with the helper fill and then a lightened base colour, so
            // the strip areas outside the later path keep this colour.
            Utilities.Utilities.FillFuzzyRoundRect(g, rBody, 3, 3);

            //fill background color
            Brush b = new SolidBrush(Utilities.Utilities.Lighten(mColor, 0.1));
            Utilities.Utilities.FillRoundRect(g, b, rBody, 3);
            b.Dispose();

            // Divides the height left after 60 pixels into fifths to space the icon rows; for
            // Height 100, iconHeight is 8, the first row sits at Top+8 and the second at Top+31.
            int iconHeight = (rBody.Height - 60) / 5;
            int drawLocY = rBody.Top + iconHeight;

            if (GeneralIconDisplay[0] == true)
            {
                g.DrawImage(CydeTec.Properties.Resources.auto_start_on, rBody.Left, drawLocY);
            }
            // Moves down one gap plus one strip width for the second icon row on the left.
            drawLocY += iconHeight + GENERAL_AREA_WIDTH;
            if (GeneralIconDisplay[2] == true)
            {
                g.DrawImage(CydeTec.Properties.Resources.start_trig_on, rBody.Left, drawLocY);
            }
            // Resets to the first row before drawing the right column.
            drawLocY = rBody.Top + iconHeight;
            if (GeneralIconDisplay[1] == true)
            {
                g.DrawImage(CydeTec.Properties.Resources.auto_cont_on, rBody.Right -
                    GENERAL_AREA_WIDTH, drawLocY);
            }
            drawLocY += iconHeight + GENERAL_AREA_WIDTH;
            if (GeneralIconDisplay[3] == true)
            {
                g.DrawImage(CydeTec.Properties.Resources.stop_trig_on, rBody.Right -
                    GENERAL_AREA_WIDTH, drawLocY);
            }

            // Narrows the main area by 15 pixels per occupied side and shortens it by 30 +
            // 3*iconHeight; Width 80, Height 100 with both sides on gives a 50x46 area starting at
            // X+15.
            Rectangle mainArea = new Rectangle(Location.X + (autoStart ? GENERAL_AREA_WIDTH : 0), Location.Y,
                Size.Width - (autoStart ? GENERAL_AREA_WIDTH : 0) - (autoFinish ? GENERAL_AREA_WIDTH : 0), Size.Height - 30 - 3 * iconHeight);

            // Link corner sits at the main area's top-left, which is why HitTest shifts its corner
            // by the strip width too.
            Rectangle mainCorner = new Rectangle(mainArea.Left, mainArea.Top, CornerSize, CornerSize);

            // Traces the main area's top and sides, then widens to the full body at
            // mainArea.Bottom; GraphicsPath joins consecutive lines, so the gaps between segments
            // become the horizontal steps of a T-shaped outline.
            GraphicsPath path = new GraphicsPath();
            path.AddLine(mainArea.Left, mainArea.Top, mainArea.Right, mainArea.Top);
            path.AddLine(mainArea.Right, mainArea.Top, mainArea.Right, mainArea.Bottom);
            path.AddLine(rBody.Right, mainArea.Bottom, rBody.Right, rBody.Bottom);
            path.AddLine(rBody.Right, rBody.Bottom, rBody.Left, rBody.Bottom);
            path.AddLine(rBody.Left, rBody.Bottom, rBody.Left, mainArea.Bottom);
            path.AddLine(mainArea.Left, mainArea.Bottom, mainArea.Left, mainArea.Top);
            path.CloseFigure();

            // The arrow is drawn before the body fill and starts on the body's right edge,
            // pointing right by arrowLength.
            using (Pen p = new Pen(Color.DarkGray, 5.0f))
            {
                if (bDrawArrow == true)
                {
                    p.EndCap = LineCap.ArrowAnchor;
                    g.DrawLine(p, Location.X + Size.Width, Location.Y + Size.Height / 2, Location.X + Size.Width
                        + arrowLength, Location.Y + Size.Height / 2);


                }
            }
            //fill background color
            if (bSelected == true)
            {
                // Selected look: gradient from the base colour to 20% darker, then the highlight
                // overlay, then a blue border regardless of Emblem.
                Brush bsel = new LinearGradientBrush(rBody, mColor, Utilities.Utilities.Darken(mColor, 0.2), LinearGradientMode.Vertical);
                g.FillPath(bsel, path);
                bsel.Dispose();
                using (Brush brushHighlight = new SolidBrush(Color.FromArgb((int)(255 * mHighlightIntensity), Color.White)))
                {
                    g.FillPath(brushHighlight, path);
                }
                if (bDrawLinkIcon == true)
                {
                    Utilities.Utilities.DrawRoundRect(g, Pens.LightBlue, mainCorner, 3);
                }
                Utilities.Utilities.DrawRoundRect(g, Pens.Blue, rBody, 3);

            }
            else
            {
                // Unselected look: gradient from 10% lighter to 10% darker across the body's
                // height.
                Brush blin = new LinearGradientBrush(rBody, Utilities.Utilities.Lighten(mColor, 0.1), Utilities.Utilities.Darken(mColor, 0.1), LinearGradientMode.Vertical);
                g.FillPath(blin, path);
                blin.Dispose();
                using (Brush brushHighlight = new SolidBrush(Color.FromArgb((int)(255 * mHighlightIntensity), Color.White)))
                {
                    g.FillPath(brushHighlight, path);
                }
                if (bDrawLinkIcon == true)
                {
                    Utilities.Utilities.DrawRoundRect(g, Pens.Beige, mainCorner, 3);
                }
                // Emblem only affects the border colour in the unselected branch.
                switch (Emblem)
                {
                    case EmblemStyle.None:
                        Utilities.Utilities.DrawRoundRect(g, Pens.DarkGray, rBody, 3);
                        break;
                    case EmblemStyle.Check:
                        Utilities.Utilities.DrawRoundRect(g, Pens.LimeGreen, rBody, 3);
                        break;
                    case EmblemStyle.Warning:
                        Utilities.Utilities.DrawRoundRect(g, Pens.Red, rBody, 3);
                        break;

                }
            }
            // Disposed here because the path is not needed after the fills.
            path.Dispose();

            // Centres the item image horizontally on the top edge; body width 80 and image width
            // 32 give x = Left + 24.
            int x = (rBody.Width - mBitmap.Width) / 2 + rBody.Left;
            g.DrawImage(mBitmap, x, Location.Y, mBitmap.Width, mBitmap.Height);
            switch (Emblem)
            {
                case EmblemStyle.Warning:
                    Bitmap img = CydeTec.Properties.Resources.warning_small;
                    // Badge goes 2 pixels inside the main area's top-right, so it stays clear of
                    // the right icon strip.
                    g.DrawImageUnscaled(img, mainArea.Right - img.Width - 2, mainArea.Top + 2);
                    break;
                case EmblemStyle.Check:
                    img = CydeTec.Properties.Resources.check_small;
                    g.DrawImageUnscaled(img, mainArea.Right - img.Width - 2, mainArea.Top + 2);
                    break;
            }
            if (bDrawLinkIcon == true)
            {
                // Shrinks the 16-pixel corner to 10x10 at a 3-pixel inset before placing the link
                // image there.
                mainCorner.Inflate(-3, -3);
                g.DrawImageUnscaled(CydeTec.Properties.Resources.YLink, mainCorner);
            }

            // Text gets the full body width below the image, so text can overlap the side strips.
            Rectangle textBounds = new Rectangle(rBody.Left, rBody.Top + mBitmap.Height, rBody.Width, rBody.Height - mBitmap.Height);

            DrawTextOnly(g, textBounds);

        }
        /// <summary>
        /// Same steps as DrawWithGeneral, but the fills and outline use the whole rounded rectangle
        /// and the link corner sits at Location.
        /// </summary>
        private void DrawWithoutGeneral(Graphics g, bool bSelected, bool bDrawLinkIcon, bool bDrawArrow, int arrowLength)
        {
            mDrawLinkIcon = bDrawLinkIcon;

            Rectangle rBody = new Rectangle(Location, Size);


            Rectangle rCorner = new Rectangle(rBody.Left, rBody.Top, CornerSize, CornerSize);

            // Helper fill of the whole body, done before the arrow and the gradient.
            Utilities.Utilities.FillFuzzyRoundRect(g, rBody, 3, 3);

            using (Pen p = new Pen(Color.DarkGray, 5.0f))
            {
                if (bDrawArrow == true)
                {
                    p.EndCap = LineCap.ArrowAnchor;
                    g.DrawLine(p, Location.X + Size.Width, Location.Y + Size.Height / 2, Location.X + Size.Width
                        + arrowLength, Location.Y + Size.Height / 2);


                }
            }
            //fill background color
            if (bSelected == true)
            {
                Brush bsel = new LinearGradientBrush(rBody, mColor, Utilities.Utilities.Darken(mColor, 0.2), LinearGradientMode.Vertical);
                Utilities.Utilities.FillRoundRect(g, bsel, rBody, 3);
                bsel.Dispose();
                using (Brush brushHighlight = new SolidBrush(Color.FromArgb((int)(255 * mHighlightIntensity), Color.White)))
                {
                    Utilities.Utilities.FillRoundRect(g, brushHighlight, rBody, 3);
                }
                if (bDrawLinkIcon == true)
                {
                    Utilities.Utilities.DrawRoundRect(g, Pens.LightBlue, rCorner, 3);
                }
                Utilities.Utilities.DrawRoundRect(g, Pens.Blue, rBody, 3);

            }
            else
            {
                Brush b = new LinearGradientBrush(rBody, Utilities.Utilities.Lighten(mColor, 0.1), Utilities.Utilities.Darken(mColor, 0.1), LinearGradientMode.Vertical);
                Utilities.Utilities.FillRoundRect(g, b, rBody, 3);
                b.Dispose();
                using (Brush brushHighlight = new SolidBrush(Color.FromArgb((int)(255 * mHighlightIntensity), Color.White)))
                {
                    Utilities.Utilities.FillRoundRect(g, brushHighlight, rBody, 3);
                }
                if (bDrawLinkIcon == true)
                {
                    Utilities.Utilities.DrawRoundRect(g, Pens.Beige, rCorner, 3);
                }
                switch (Emblem)
                {
                    case EmblemStyle.None:
                        Utilities.Utilities.DrawRoundRect(g, Pens.DarkGray, rBody, 3);
                        break;
                    case EmblemStyle.Check:
                        Utilities.Utilities.DrawRoundRect(g, Pens.LimeGreen, rBody, 3);
                        break;
                    case EmblemStyle.Warning:
                        Utilities.Utilities.DrawRoundRect(g, Pens.Red, rBody, 3);
                        break;

                }
            }


            int x = (rBody.Width - mBitmap.Width) / 2 + rBody.Left;
            g.DrawImage(mBitmap, x, Location.Y, mBitmap.Width, mBitmap.Height);
            switch (Emblem)
            {
                case EmblemStyle.Warning:
                    Bitmap img = CydeTec.Properties.Resources.warning_small;
                    // Badge is placed 2 pixels inside the body's top-right corner, since no strips
                    // exist here.
                    g.DrawImageUnscaled(img, Location.X + Size.Width - img.Width - 2, Location.Y + 2);
                    break;
                case EmblemStyle.Check:
                    img = CydeTec.Properties.Resources.check_small;
                    g.DrawImageUnscaled(img, Location.X + Size.Width - img.Width - 2, Location.Y + 2);
                    break;
            }
            if (bDrawLinkIcon == true)
            {
                // Same 3-pixel inset as in the general layout, placing the link image inside the
                // corner outline.
                rCorner.Inflate(-3, -3);
                g.DrawImageUnscaled(CydeTec.Properties.Resources.YLink, rCorner);
            }

            Rectangle textBounds = new Rectangle(rBody.Left, rBody.Top + mBitmap.Height, rBody.Width, rBody.Height - mBitmap.Height);

            DrawTextOnly(g, textBounds);

        }

        /// <summary>
        /// With NumReps above 1, draws "x&lt;n&gt; " right-aligned in a bold font 3 points larger
        /// than the default, then narrows the box by its measured width so the name centres in what
        /// is left; body width 80 with a 20-pixel count leaves 60 for the name.
        /// </summary>
        private void DrawTextOnly(Graphics g, Rectangle textBounds)
        {
            StringFormat fm2 = new StringFormat();
            if (NumReps > 1)
            {
                fm2.LineAlignment = StringAlignment.Center;
                fm2.Alignment = StringAlignment.Far;
                fm2.Trimming = StringTrimming.None;
                Font font = new Font(Control.DefaultFont.Name, Control.DefaultFont.SizeInPoints + 3, FontStyle.Bold);
                g.DrawString("x" + NumReps + " ", font, Brushes.Black, textBounds, fm2);
                // Measures the same string, trailing space included, so the name box ends where
                // the count text begins.
                textBounds.Width = textBounds.Width - (int)g.MeasureString("x" + NumReps + " ", font).Width;
                font.Dispose();
            }
            // The same StringFormat is reused, so alignment and trimming are reset for the name.
            fm2.LineAlignment = StringAlignment.Center;
            fm2.Alignment = StringAlignment.Center;
            // Long names are cut with an ellipsis instead of wrapping past the box.
            fm2.Trimming = StringTrimming.EllipsisCharacter;
            g.DrawString(mName, Control.DefaultFont, Brushes.Black, textBounds, fm2);
            fm2.Dispose();
        }

        /// <summary>
        /// Temporarily moves the item to the origin and renders it unselected, with no link icon or
        /// arrow, into a bitmap one pixel larger than Size so the right and bottom border lines
        /// fit. Because Draw stores the link flag, this leaves mDrawLinkIcon false until the next
        /// Draw.
        /// </summary>
        public Bitmap DrawToBitmap()
        {
            Point orig = Location;
            Location = new Point(0, 0);
            Bitmap bitmap = new Bitmap(Size.Width + 1, Size.Height + 1);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Draw(g, false, false, false, 0);
            }
            // Restores the caller's position after rendering.
            Location = orig;
            return bitmap;

        }

        /// <summary>
        /// True for points in the body, excluding the link corner while the last Draw showed the
        /// link icon, so a corner click can go to HitTestLinkIcon instead.
        /// </summary>
        public bool HitTest(Point p)
        {
            Rectangle rBody = new Rectangle(Location, Size);
            Rectangle rCorner = new Rectangle(Location.X, Location.Y, CornerSize, CornerSize);
            // Mirrors autoStart in DrawWithGeneral: a left strip exists, so the corner is moved
            // right by the strip width to match where it was drawn.
            if (ShowGeneralArea == true && (GeneralIconDisplay[0] == true || GeneralIconDisplay[2] == true))
            {
                rCorner = new Rectangle(Location.X + GENERAL_AREA_WIDTH, Location.Y, CornerSize, CornerSize);
            }
            if (mDrawLinkIcon == true)
            {
                return (rBody.Contains(p) && (!rCorner.Contains(p)));
            }
            else
            {
                return rBody.Contains(p);
            }
        }

        /// <summary>
        /// False unless the last Draw showed the link icon; otherwise tests the same corner square
        /// that HitTest excludes.
        /// </summary>
        public bool HitTestLinkIcon(Point p)
        {
            if (mDrawLinkIcon == false)
            {
                return false;
            }
            Rectangle rCorner = new Rectangle(Location.X, Location.Y, CornerSize, CornerSize);
            if (ShowGeneralArea == true && (GeneralIconDisplay[0] == true || GeneralIconDisplay[2] == true))
            {
                rCorner = new Rectangle(Location.X + GENERAL_AREA_WIDTH, Location.Y, CornerSize, CornerSize);
            }
            
            return rCorner.Contains(p);
        }

        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        /// <summary>
        /// Starts as an empty list; the setter replaces the whole list instead of copying its
        /// items.
        /// </summary>
        public List<ProtocolSequenceItem> BackLinks
        {
            get
            {
                return mBackLinks;
            }
            set
            {
                mBackLinks = value;
            }
        }

        /// <summary>
        /// Read by both draw paths for the white overlay, so it is expected to stay within 0..1.
        /// </summary>
        public float HighlightIntensity
        {
            get
            {
                return mHighlightIntensity;
            }
            set
            {
                mHighlightIntensity = value;
            }
        }
    }
}
