// Stand-in for the Infragistics WinForms controls the snap-in's screens are built from: an
// explorer bar whose groups host controls, a tab control, and a collapsible group box. Plain
// controls that lay out and show their children; the appearance settings are only kept.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum GradientStyle { None, Horizontal, Vertical }

	public class FontData
	{
		public string BoldAsString { get; set; }
		public float SizeInPoints { get; set; }
	}

	public class Appearance
	{
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public FontData FontData { get; } = new FontData();
		public Color ForeColor { get; set; }
		public Color BorderColor { get; set; }
	}
}

namespace Infragistics.Win.Misc
{
	public enum GroupBoxHeaderPosition { Default, TopInsideBorder, LeftInsideBorder = 10 }
	public enum GroupBoxViewStyle { Default, Office2007 = 4 }

	public class ContentPadding
	{
		public int Bottom { get; set; }
		public int Left { get; set; }
		public int Right { get; set; }
		public int Top { get; set; }
	}

	/// <summary>A group box that folds to its header when its header is clicked.</summary>
	public class UltraExpandableGroupBox : GroupBox, ISupportInitialize
	{
		bool mExpanded = true;
		public bool Expanded
		{
			get { return mExpanded; }
			set
			{
				if (mExpanded == value) return;
				mExpanded = value;
				foreach (Control c in Controls) c.Visible = value;
				if (!value) Size = new Size(Width, 24); else if (!ExpandedSize.IsEmpty) Size = ExpandedSize;
				if (ExpandedStateChanged != null) ExpandedStateChanged(this, EventArgs.Empty);
			}
		}
		public Size ExpandedSize { get; set; }
		/// <summary>
		/// HeaderPosition and ViewStyle are only kept, so the header is always a plain GroupBox
		/// caption at the top; in Infragistics, LeftInsideBorder puts the header along the left
		/// edge.
		/// </summary>
		public GroupBoxHeaderPosition HeaderPosition { get; set; }
		public GroupBoxViewStyle ViewStyle { get; set; }
		public event EventHandler ExpandedStateChanged;
		public Infragistics.Win.Appearance ContentAreaAppearance { get; set; }
		public Infragistics.Win.Appearance HeaderAppearance { get; set; }
		public ContentPadding ContentPadding { get; } = new ContentPadding();
		/// <summary>
		/// The indicator images are only kept and never drawn, unlike Infragistics, which shows
		/// them in the header.
		/// </summary>
		public Image ExpansionIndicatorCollapsed { get; set; }
		public Image ExpansionIndicatorExpanded { get; set; }
		public void BeginInit() { }
		public void EndInit() { }
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Y < 20) Expanded = !Expanded;
		}
	}

	public class UltraExpandableGroupBoxPanel : Panel { }
}

namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum GroupStyle { Default, ControlContainer }
	public enum UltraExplorerBarStyle { ExplorerBar, Listbar }
	public enum UltraExplorerBarViewStyle { Default, VisualStudio2005 }

	public class GroupSettings
	{
		int mHeight = -1;
		internal Control Owner;
		/// <summary>
		/// Style is never read: any group with a Container is laid out, while in Infragistics only
		/// a ControlContainer group shows one.
		/// </summary>
		public GroupStyle Style { get; set; }
		public int ContainerHeight
		{
			get { return mHeight; }
			set { mHeight = value; if (Owner != null) Owner.PerformLayout(); }
		}
	}

	public class UltraExplorerBarContainerControl : Panel { }

	public class UltraExplorerBarGroup
	{
		public UltraExplorerBarContainerControl Container { get; set; }
		public GroupSettings Settings { get; } = new GroupSettings();
		public string Text { get; set; }
	}

	public class UltraExplorerBarGroupsCollection : List<UltraExplorerBarGroup>
	{
		readonly Control mOwner;
		internal UltraExplorerBarGroupsCollection(Control owner) { mOwner = owner; }
		public new void AddRange(IEnumerable<UltraExplorerBarGroup> groups)
		{
			foreach (UltraExplorerBarGroup g in groups) g.Settings.Owner = mOwner;
			base.AddRange(groups);
			mOwner.PerformLayout();
		}
	}

	/// <summary>
	/// A column of groups, each a header over the control container it holds. As a list bar it
	/// shows every header and the container of the selected group only; a click on a header
	/// selects its group.
	/// </summary>
	public class UltraExplorerBar : Panel, ISupportInitialize
	{
		const int kHeader = 24;
		UltraExplorerBarGroup mSelected;
		public UltraExplorerBar() { Groups = new UltraExplorerBarGroupsCollection(this); AutoScroll = true; }
		public UltraExplorerBarGroupsCollection Groups { get; }
		public GroupSettings GroupSettings { get; } = new GroupSettings();
		public UltraExplorerBarStyle Style { get; set; }
		public UltraExplorerBarViewStyle ViewStyle { get; set; }
		public void BeginInit() { }
		public void EndInit() { PerformLayout(); }

		bool Listbar { get { return Style == UltraExplorerBarStyle.Listbar; } }

		int Height(UltraExplorerBarGroup g)
		{
			if (g.Container == null || (Listbar && g != (mSelected ?? Groups[0]))) return 0;
			if (Listbar || g.Settings.ContainerHeight < 0) return Math.Max(0, ClientSize.Height - kHeader * Groups.Count);
			return g.Settings.ContainerHeight;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int y = AutoScrollPosition.Y;
			foreach (UltraExplorerBarGroup g in Groups)
			{
				y += kHeader;
				if (g.Container == null) continue;
				g.Container.Visible = !Listbar || Height(g) > 0;
				g.Container.SetBounds(0, y, ClientSize.Width, Height(g));
				y += Height(g);
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int y = AutoScrollPosition.Y;
			foreach (UltraExplorerBarGroup g in Groups)
			{
				Rectangle r = new Rectangle(0, y, ClientSize.Width, kHeader);
				e.Graphics.FillRectangle(SystemBrushes.ControlDark, r);
				TextRenderer.DrawText(e.Graphics, g.Text, Font, r, Color.White, TextFormatFlags.VerticalCenter);
				y += kHeader + Height(g);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			int y = AutoScrollPosition.Y;
			foreach (UltraExplorerBarGroup g in Groups)
			{
				// Outside Listbar style this only records the group and changes nothing on screen,
				// whereas the Infragistics explorer bar style expands or collapses the clicked
				// group.
				if (e.Y >= y && e.Y < y + kHeader) { mSelected = g; PerformLayout(); return; }
				y += kHeader + Height(g);
			}
		}
	}
}

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabLayoutStyle { Default, SingleRowJustified }
	public enum TabOrientation { Default, LeftTop }
	public enum TextOrientation { Default, Horizontal }
}

namespace Infragistics.Win.UltraWinTabControl
{
	public enum UltraTabControlStyle { Default, PropertyPage }

	public class UltraTabPageControl : Panel { }
	public class UltraTabSharedControlsPage : UltraTabPageControl { }

	public class UltraTab
	{
		public UltraTabPageControl TabPage { get; set; }
		public string Text { get; set; }
	}

	public class UltraTabsCollection : List<UltraTab> { }

	/// <summary>Tabs along the top; a click on one shows its page.</summary>
	public class UltraTabControl : Panel, ISupportInitialize
	{
		const int kHeader = 24;
		int mSelected;
		public Infragistics.Win.Appearance ActiveTabAppearance { get; set; }
		public Infragistics.Win.Appearance SelectedTabAppearance { get; set; }
		public UltraTabSharedControlsPage SharedControlsPage { get; set; }
		public UltraTabControlStyle Style { get; set; }
		/// <summary>
		/// These and Style are only kept; the layout uses the fixed left strip whatever they hold.
		/// </summary>
		public Infragistics.Win.UltraWinTabs.TabLayoutStyle TabLayoutStyle { get; set; }
		public Infragistics.Win.UltraWinTabs.TabOrientation TabOrientation { get; set; }
		public Infragistics.Win.UltraWinTabs.TextOrientation TextOrientation { get; set; }
		public UltraTabsCollection Tabs { get; } = new UltraTabsCollection();
		public int SelectedTabIndex { get { return mSelected; } set { mSelected = value; PerformLayout(); } }
		public void BeginInit() { }
		public void EndInit() { PerformLayout(); }

		// The tabs are stacked in a strip of kSide pixels on the left, as the one caller's LeftTop
		// orientation asks.
		const int kSide = 100;

		Rectangle HeaderRect(int i)
		{
			return new Rectangle(0, i * kHeader, kSide, kHeader);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			for (int i = 0; i < Tabs.Count; i++)
				if (Tabs[i].TabPage != null)
				{
					Tabs[i].TabPage.SetBounds(kSide, 0, Math.Max(0, ClientSize.Width - kSide), ClientSize.Height);
					Tabs[i].TabPage.Visible = i == mSelected;
				}
			if (SharedControlsPage != null) SharedControlsPage.Visible = false;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			for (int i = 0; i < Tabs.Count; i++)
			{
				Rectangle r = HeaderRect(i);
				e.Graphics.FillRectangle(i == mSelected ? SystemBrushes.Window : SystemBrushes.Control, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
				TextRenderer.DrawText(e.Graphics, Tabs[i].Text, Font, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			for (int i = 0; i < Tabs.Count; i++)
				if (HeaderRect(i).Contains(e.Location)) SelectedTabIndex = i;
		}
	}
}
