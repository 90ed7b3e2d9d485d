using System.Collections.Generic;
using System.Windows.Forms;
using Base;
using Xunit;
using static CydeTec.Tests.Harness;

namespace CydeTec.Tests
{
	public class ManagerTests
	{
		static List<string> Listed(CydeTecMain test)
		{
			List<string> l = new List<string>();
			foreach (ListViewItem i in Field<ListView>(test.ConfigPane.ConfigManager, "listViewConfigs").Items) l.Add(i.Text);
			return l;
		}

		static void Click(CydeTecMain test, string button)
		{
			Field<ToolStripButton>(test.ConfigPane.ConfigManager, button).PerformClick();
		}

		[Fact]
		public void StartListsTheConfigurationsStoredInTheDatabase()
		{
			CydeTecMain test = Start();
			Assert.Empty(Listed(test));
			Click(test, "toolStripNewButton");
			Click(test, "toolStripNewButton");
			test = Restart();
			Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 2" }, Listed(test));
			Assert.Same(test.ConfigPane.ConfigManager, test.ConfigPane.CurrentPane);
		}
	}
}
