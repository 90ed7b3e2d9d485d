using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using UIHelpers;

namespace CydeTec
{
    /// <summary>
    /// Compares list rows by the text of one column, as dates when both cells parse as dates and
    /// otherwise as case-insensitive text.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        private int ColumnToSort;
        /// <summary>
        /// Specifies the order in which to sort (i.e. 'Ascending').
        /// </summary>
        private SortOrder OrderOfSort;
        /// <summary>
        /// Case insensitive comparer object
        /// </summary>
        private CaseInsensitiveComparer ObjectCompare;
        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public ListViewColumnSorter()
        {
            // Initialize the column to '0'
            ColumnToSort = 0;

            // Initialize the sort order to 'none'
            OrderOfSort = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new CaseInsensitiveComparer();
        }
        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(Object x, Object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;

            // Cast the objects to be compared to ListViewItem objects
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // Compare the two items
            string strX = listviewX.SubItems[ColumnToSort].Text;
            string strY = listviewY.SubItems[ColumnToSort].Text;

            DateTime dtX, dtY;
            // Dates win only when both cells parse; if either fails, both are compared as
            // case-insensitive text. A column mixing dates and plain text can therefore sort
            // without a consistent order.
            if (DateTime.TryParse(strX, out dtX) &&
                DateTime.TryParse(strY, out dtY))
            {
                compareResult = DateTime.Compare(dtX, dtY);
            }
            else
            {
                compareResult = ObjectCompare.Compare(strX, strY);
            }

            // Calculate correct return value based on object comparison
            if (OrderOfSort == SortOrder.Ascending)
            {
                // Ascending sort is selected, return normal result of compare operation
                return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                // Descending sort is selected, return negative result of compare operation
                return (-compareResult);
            }
            else
            {
                // Return '0' to indicate they are equal
                return 0;
            }
        }
        /// <summary>
        /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
        /// </summary>
        public int SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }
        /// <summary>
        /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        /// </summary>
        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }
    }
    public partial class CydeTecPane : UserControl
    {
        Queue<Control> mControlsPendingDispose = new Queue<Control>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public CydeTecPane(CydeTecMain mainTest)
        {
            // Must be set before InitializeComponent, which passes mMainTest to the three child
            // panes it creates.
            this.mMainTest = mainTest;
            InitializeComponent();
            // Configure the breadcrumb navigator
            this.breadcrumbNavigationPanel1.Breadcrumbs.Add(new UIHelpers.Breadcrumb("Decomposition Test", true));
        }

        public BreadcrumbNavigationPanel BreadcrumbNavigator
        {
            get { return breadcrumbNavigationPanel1; }
        }

        public CydeTecConfigManager ConfigManager
        {
            get { return this.cydeTecConfigManager1; }
        }

        public CydeTecConfigEditor ConfigEditor
        {
            get { return this.cydeTecConfigEditor1; }
        }

        public CydeTecRun TestRunPane
        {
            get { return this.cydeTecRun1; }
        }

        /// <summary>
        /// Returns the first runner found among the sliding panel's controls, or null when none is
        /// loaded.
        /// </summary>
        public WelrilixTaskRun.WelrilixTaskRunner LoadedTaskRunner
        {
            get
            {
                foreach (var control in this.slidingPanel1.Controls)
                {
                    WelrilixTaskRun.WelrilixTaskRunner runner = control as WelrilixTaskRun.WelrilixTaskRunner;
                    if (null != runner)
                        return runner;
                }
                return null;
            }
        }

        private CydeTecMain mMainTest;


        public Control CurrentPane
        {
            get { return this.slidingPanel1.CurrentControl; }
        }

        public bool DrawControls
        {
            get { return this.slidingPanel1.DrawControls; }
            set { this.slidingPanel1.DrawControls = value; }
        }

        public SlidingPanel SlidingPanel
        {
            get { return this.slidingPanel1; }
        }

        public void SlideNextPane()
        {
            slidingPanel1.Next();
        }

        public void SlideLastPane()
        {
            slidingPanel1.Back();
        }

        /// <summary>
        /// Keeps the designer's three fixed panes (manager, editor, run) at indexes 0-2 and makes c
        /// the only pane after them. Extra panes are removed from the end; a runner is first
        /// unhooked from commands and pipeline, then queued rather than disposed at once.
        /// </summary>
        public void SetLastControl(Control c)
        {
            // Controls queued by the previous call are disposed only now, one call later, so a
            // pane removed last time is not disposed in the same step that takes it off the panel.
            while (mControlsPendingDispose.Count > 0)
                mControlsPendingDispose.Dequeue().Dispose();
            // With the three designer panes plus one earlier extra, the count is 4: the extra is
            // removed and queued, then c is added back to make 4 again.
            while (slidingPanel1.Controls.Count > 3)
            {
                var c2 = slidingPanel1.Controls[slidingPanel1.Controls.Count - 1];
                slidingPanel1.Controls.RemoveAt(slidingPanel1.Controls.Count - 1);
                if (c2 is WelrilixTaskRun.WelrilixTaskRunner)
                    (c2 as WelrilixTaskRun.WelrilixTaskRunner).UnhookFromCommandsAndPipeline();
                mControlsPendingDispose.Enqueue(c2);
            }
            slidingPanel1.Controls.Add(c);
        }
    }
}
