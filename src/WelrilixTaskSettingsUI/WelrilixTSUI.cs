using System;
using System.Windows.Forms;
using DF;

namespace CydeTec.WelrilixTaskSettingsUI
{
/// <summary>
/// Base panel for a task's settings; derived panels override InitializeComponent to build their
/// controls.
/// </summary>
public class WelrilixTSUI : UserControl
{
    protected WelrilixTaskSettings   mSettings;
    protected CydeTecMain       mMainTest;

    public WelrilixTSUI()
    {
        InitializeComponent();
    }

    /// <summary>
    /// This constructor stores the settings and main test but never calls InitializeComponent.
    /// </summary>
    public WelrilixTSUI(CydeTecMain mainTest, WelrilixTaskSettings settings)
    {
        mSettings   = settings;
        mMainTest   = mainTest;
    }
    protected virtual void InitializeComponent()
    {
    }

    private TableLayoutPanel mTable;

    /// <summary>
    /// The rows are laid out before the window exists, and Mono shows a scrollbar only in a
    /// layout that runs once it does.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        PerformLayout();
    }

    /// <summary>
    /// Adds a labelled row to the panel's two-column table.
    /// </summary>
    protected T AddRow<T>(string label, T control) where T : Control
    {
        if (mTable == null)
        {
            mTable = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };
            Controls.Add(mTable);
            AutoScroll = true;
            Size = new System.Drawing.Size(600, 320);
            if (mSettings != null) AddTaskName();
        }
        mTable.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
        control.Width = 240;
        mTable.Controls.Add(control);
        return control;
    }

    /// <summary>
    /// The first row: the task's name. A changed name is made unique among the protocol's tasks,
    /// and the tiles and the tree show it.
    /// </summary>
    private void AddTaskName()
    {
        TextBox name = AddRow("Task name", new TextBox { Text = mSettings.Name });
        name.Leave += delegate
        {
            if (name.Text == mSettings.Name) return;
            mSettings.Name = mMainTest.TCD.WelrilixTasks.MakeUniqueName(name.Text, mSettings);
            name.Text = mSettings.Name;
            mMainTest.ConfigPane.ConfigEditor.ProtocolDetailsPane.UpdateNames();
            SettingsChanged();
        };
    }

    /// <summary>
    /// Reruns the protocol's validation, so the task's warnings follow the edit.
    /// </summary>
    protected void SettingsChanged()
    {
        if (mMainTest != null && mMainTest.ConfigPane.ConfigEditor.ProtocolDetailsPane != null)
            mMainTest.ConfigPane.ConfigEditor.ProtocolDetailsPane.ValidateProtocol();
    }

    protected NumericUpDown AddNumber(string label, decimal value, decimal min, decimal max, int decimals, Action<decimal> store)
    {
        NumericUpDown n = AddRow(label, new WelrilixUI.NumberUpDown { Minimum = min, Maximum = max, DecimalPlaces = decimals, Increment = decimals > 0 ? 0.1m : 1m });
        n.Value = Math.Min(max, Math.Max(min, value));
        n.ValueChanged += delegate { store(n.Value); SettingsChanged(); };
        return n;
    }

    protected CheckBox AddCheck(string label, bool value, Action<bool> store)
    {
        CheckBox c = AddRow(label, new CheckBox { Checked = value });
        c.CheckedChanged += delegate { store(c.Checked); SettingsChanged(); };
        return c;
    }

    /// <summary>
    /// A choice among the items; the selection is stored as it changes.
    /// </summary>
    protected ComboBox AddChoice<T>(string label, System.Collections.Generic.IEnumerable<T> items, object current, Action<T> store)
    {
        ComboBox c = AddRow(label, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
        foreach (T item in items) c.Items.Add(item);
        c.SelectedItem = current;
        c.SelectedIndexChanged += delegate { store((T)c.SelectedItem); SettingsChanged(); };
        return c;
    }

    /// <summary>
    /// A choice among the configuration's sensors that pass the filter. The settings hold
    /// copies of the sensors, so the current one is matched by its user-assigned name.
    /// </summary>
    protected ComboBox AddSensorChoice(string label, Predicate<SensorBase> filter, SensorBase current, Action<SensorBase> store)
    {
        SensorList sensors = new SensorList();
        object selected = null;
        foreach (SensorBase s in mMainTest.TCD.PCC.Sensors)
            if (filter(s))
            {
                sensors.Add(s);
                if (s.SameUserAssignedNameAs(current)) selected = s;
            }
        return AddChoice<SensorBase>(label, sensors, selected, store);
    }

    /// <summary>
    /// A check list of the configuration's sensors; the checked ones make up the list.
    /// </summary>
    protected CheckedListBox AddSensorList(string label, SensorList list, Predicate<SensorBase> filter)
    {
        CheckedListBox c = AddRow(label, new CheckedListBox { CheckOnClick = true, Height = 80 });
        foreach (SensorBase s in mMainTest.TCD.PCC.Sensors)
            if (filter(s)) c.Items.Add(s, list.Exists(x => x.SameUserAssignedNameAs(s)));
        c.ItemCheck += delegate(object sender, ItemCheckEventArgs e)
        {
            SensorBase s = (SensorBase)c.Items[e.Index];
            list.RemoveAll(x => x.SameUserAssignedNameAs(s));
            if (e.NewValue == CheckState.Checked) list.Add(s);
            SettingsChanged();
        };
        return c;
    }

    /// <summary>
    /// The MVC tasks of the protocol, to take the MVC from.
    /// </summary>
    protected ComboBox AddMvcTaskChoice(WelrilixAcquireMvcTaskSettings current, Action<WelrilixAcquireMvcTaskSettings> store)
    {
        return AddChoice<WelrilixAcquireMvcTaskSettings>("MVC from", mMainTest.TCD.WelrilixTasks.FindAll(t => t is WelrilixAcquireMvcTaskSettings).ConvertAll(t => (WelrilixAcquireMvcTaskSettings)t), current, store);
    }

    /// <summary>
    /// A check for each sensor to show it on the subject's plot, with its normalization
    /// (ChooseMVCorRMS) while it is checked.
    /// </summary>
    protected void AddSubjectSensors(SubjectSensorSettingsList list)
    {
        foreach (SensorBase sensor in mMainTest.TCD.PCC.Sensors)
        {
            if (sensor is SensorSynthesizedWaveform) continue;
            SensorBase s = sensor;
            SubjectSensorSettings entry = list.FindSettingsForSensor(s);
            CheckBox c = AddRow("On subject plot", new CheckBox { Text = s.UserAssignedName, Checked = entry != null });
            // the holder takes the designed size of the normalization box, across both columns so
            // that the label column takes none of its width
            Panel holder = new Panel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Visible = entry != null };
            mTable.Controls.Add(holder);
            mTable.SetColumnSpan(holder, 2);
            if (entry != null) holder.Controls.Add(new WelrilixUI.ChooseMVCorRMS(entry, mMainTest.TCD.WelrilixTasks));
            c.CheckedChanged += delegate
            {
                SubjectSensorSettings old = list.FindSettingsForSensor(s);
                if (old != null) list.Remove(old);
                holder.Controls.Clear();
                if (c.Checked)
                {
                    SubjectSensorSettings added = new SubjectSensorSettings { Sensor = s };
                    list.Add(added);
                    holder.Controls.Add(new WelrilixUI.ChooseMVCorRMS(added, mMainTest.TCD.WelrilixTasks));
                }
                holder.Visible = c.Checked;
                SettingsChanged();
            };
        }
    }

    /// <summary>
    /// The subject plot's y axis: autoscaled, or from a minimum to a maximum.
    /// </summary>
    protected void AddAxis(Utilities.YAxisSettings axis)
    {
        AddCheck("Autoscale subject plot", axis.Autoscale, v => axis.Autoscale = v);
        AddNumber("Subject plot minimum", (decimal)axis.YMin, -100000, 100000, 1, v => axis.YMin = (double)v);
        AddNumber("Subject plot maximum", (decimal)axis.YMax, -100000, 100000, 1, v => axis.YMax = (double)v);
    }

    /// <summary>
    /// A trajectory file name with a browse button.
    /// </summary>
    protected TextBox AddTrajectoryFile(string current, Action<string> store)
    {
        TextBox t = AddRow("Trajectory file", new TextBox { Text = current ?? "" });
        Button browse = AddRow("", new Button { Text = "Browse..." });
        t.TextChanged += delegate { store(t.Text); SettingsChanged(); };
        browse.Click += delegate
        {
            using (OpenFileDialog d = new OpenFileDialog())
                if (d.ShowDialog(this) == DialogResult.OK) t.Text = d.FileName;
        };
        return t;
    }
}
}
