/*
 * Defines tree nodes for a setup tree: root nodes for four categories, sensor nodes that carry a
 * sensor, and task nodes labelled with a task name. Each constructor sets the label and an index
 * into the tree's image list.
 */
using System;
using System.Windows.Forms;

using Base;

using UIHelpers;

namespace CydeTec
{
	public class TCERootNode : System.Windows.Forms.TreeNode
	{
		TCERootNodeType m_type;
		public TCERootNode( TCERootNodeType type )
		{
			m_type = type;
			// Any other type value leaves the text and image indexes unset.
			switch ( m_type )
			{
				case TCERootNodeType.Hardware:
					this.Text = "Hardware";
					this.ImageIndex = 3;
					this.SelectedImageIndex = 3;
					break;
				case TCERootNodeType.Protocol:
					this.Text = "Experimental Protocol";
					this.ImageIndex = 4;
					this.SelectedImageIndex = 4;
					break;
				case TCERootNodeType.Sensors:
					this.Text = "Sensors";
					this.ImageIndex = 1;
					this.SelectedImageIndex = 1;
					break;
				case TCERootNodeType.People:
					this.Text = "People";
					this.ImageIndex = 2;
					this.SelectedImageIndex = 2;
					break;
			}
		}

		public TCERootNodeType Type
		{
			get{ return m_type; }
		}
	}

	public class TCESensorNode : System.Windows.Forms.TreeNode
	{
		DF.SensorBase mSensor;
		/// <summary>
		/// Placeholder node: Sensor returns null here, which tells it apart from a real sensor
		/// node.
		/// </summary>
		public TCESensorNode()
		{
			mSensor = null;
			this.Text = "Add a sensor...";
			this.ImageIndex = 0;
			this.SelectedImageIndex = 0;
		}
		public TCESensorNode( DF.SensorBase sensor )
		{
			this.mSensor = sensor;
			// The sensor must not be null, since its name is read here.
			this.Text = sensor.UserAssignedName;
			this.ImageIndex = 1;
			this.SelectedImageIndex = 1;
		}

		public DF.SensorBase Sensor
		{
			get{ return this.mSensor; }
		}
	}

	public class TCETaskNode : System.Windows.Forms.TreeNode
	{
		/// <summary>
		/// Only the task's name is kept, so the node cannot give the task back.
		/// </summary>
		public TCETaskNode( WelrilixTaskSettings task )
		{
			this.Text = task.Name;
			this.ImageIndex = 5;
			this.SelectedImageIndex = 5;
		}
	}
}
