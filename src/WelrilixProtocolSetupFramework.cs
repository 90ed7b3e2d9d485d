/*
 * Defines the protocol tasks a user can choose, each carrying a display name, a background colour
 * and a multi-line help text as attributes, plus the kinds of root node a task tree holds. The
 * task enum is tied to the EnumDescriptionOrColor type converter, so its attribute data is meant
 * to be read through that converter rather than from the member names. Every member has an
 * explicit integer, so reordering the declarations keeps each value unchanged.
 */
using Base;

using System;
using System.ComponentModel;
using System.Drawing;

namespace CydeTec
{
    /// <summary>
    /// The following enum represents the list of the available protocol tasks.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionOrColor))]
    public enum WelrilixProtocolTask
    {
        /// <summary>
        /// Beige marks the three setup steps, values 0 to 2, which come before any normalization or
        /// collection task. The Details text is broken into display lines with explicit \r\n
        /// sequences, and the concatenated pieces form one string.
        /// </summary>
        [System.ComponentModel.Description("Feedback Signal Preview"),
        Base.Color(KnownColor.Beige),
        Details("Show the output of any feedback sensors (Force or EMG) \r\n" +
        "in the protocol and display one sensor to the subject. \r\n"+
        "Data is not saved.")]
        SetupMonitoringTask = 0,

        [System.ComponentModel.Description("Array Signal Preview"),
        Base.Color(KnownColor.Beige),
        Details("Show the output of a single decomposition sensor and \r\n" +
        "optionally listen to the signal on your computer's speakers. \r\n" +
        "Data is not saved.")]
        SetupArrayTask = 1,

        [System.ComponentModel.Description("Offset Compensation"),
        Base.Color(KnownColor.Beige),
        Details("Compensate for electrical offsets inherent in the system.\r\nUseful if the experiment is performed over a long period of time.")]
        OffsetCompensation = 2,

        /// <summary>
        /// Lavender marks values 3 to 5, the normalization tasks, whose help text describes
        /// producing a reference level for scaling later data.
        /// </summary>
        [System.ComponentModel.Description("MVC (Force)"),
        Base.Color(KnownColor.Lavender),
        Details("Collect a maximum voluntary contraction from a force \r\nsensor which can be used to normalize subsequent data.")]
        AcquireMvcForce = 3,

        [System.ComponentModel.Description("MVC (EMG RMS)"),
        Base.Color(KnownColor.Lavender),
        Details("Collect a maximum voluntary contraction using realtime \r\nRMS feedback from a parallel bar or array sensor.  \r\nThis can be used to normalized subsequent data.")]
        AcquireMvcRms = 4,

        [System.ComponentModel.Description("Fixed Target Force"),
        Base.Color(KnownColor.Lavender),
        Details("Provide normalization for an isometric contraction \r\nagainst a fixed, known load.")]
        FixedMVC = 5,

        /// <summary>
        /// Cornsilk marks values 6 to 9, covering the placement check, trajectory tracking and bar
        /// feedback tasks.
        /// </summary>
        [System.ComponentModel.Description("Signal Quality Check"),
        Base.Color(KnownColor.Cornsilk),
        Details("Obtain signal quality metrics to verify array \r\nsensor placement.")]
        DICheck = 6,

        [System.ComponentModel.Description("Profile Tracking (Single Sensor)"),
        Base.Color(KnownColor.Cornsilk),
        Details("Use either force or EMG as feedback to track a \r\ntrajectory and collect data from a single array sensor.")]
        DataCollectTrajectory = 7,

        [System.ComponentModel.Description("Profile Tracking (Multiple Sensors)"),
        Base.Color(KnownColor.Cornsilk),
        Details("Use multiple feedbacks (either force or EMG) to \r\ntrack a trajectory and collect data from any sensors.  \r\nFeedback may be individually normalized or not normalized.")]
        DataCollectComplex = 8,

        [System.ComponentModel.Description("Bar Feedback"),
        Base.Color(KnownColor.Cornsilk),
        Details("Use multiple bar feedbacks (either force or EMG) \r\n" +
        "with a fixed target.  Feedback may be individually \r\n" +
        "normalized or not normalized.")]
        BarFeedback = 9,

        /// <summary>
        /// Honeydew is used only by this last member, which exports collected data to EMGworks
        /// Analysis.
        /// </summary>
        [System.ComponentModel.Description("Analyze"),
        Base.Color(KnownColor.Honeydew),
        Details("Export and open collected data in EMGworks Analysis.")]
        TestExport = 10,
    }


    /// <summary>
    /// This enum defines the different types of root level files in the task that are 
    /// used for different kinds of data in the program.
    /// </summary>
    public enum TCERootNodeType
    {
        /// <summary>
        /// Explicit values fix each node kind's integer, so inserting a new kind in the middle does
        /// not shift the existing ones.
        /// </summary>
        Hardware = 0,
        Sensors = 1,
        Protocol = 2,
        People = 3
    }
}
