// Stand-in for Infragistics' UltraWinTabControl, a commercial control that no registry serves: an
// UltraTabControl over WinForms' TabControl with only the members that the form calls.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public enum UltraTabControlStyle { Default, Wizard }

	public class UltraTabPageControl : TabPage { }

	public class UltraTab
	{
		public UltraTabPageControl TabPage { get; set; }
		public string Text { get; set; }
	}

	public class UltraTabsCollection : Collection<UltraTab>
	{
		private readonly UltraTabControl owner;
		internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }

		public void AddRange(UltraTab[] tabs)
		{
			foreach (UltraTab tab in tabs)
				Add(tab);
		}

		protected override void InsertItem(int index, UltraTab tab)
		{
			base.InsertItem(index, tab);
			tab.TabPage.Text = tab.Text;
			if (!owner.TabPages.Contains(tab.TabPage))
				owner.TabPages.Add(tab.TabPage);
		}
	}

	public class UltraTabControl : TabControl
	{
		public UltraTabControl() { Tabs = new UltraTabsCollection(this); }

		public UltraTabsCollection Tabs { get; private set; }

		public new UltraTab SelectedTab
		{
			get { return SelectedIndex < 0 ? null : Tabs[SelectedIndex]; }
			set { base.SelectedTab = value.TabPage; }
		}

		/// <summary>Wizard hides the tab headers: the program moves between the pages.</summary>
		public UltraTabControlStyle Style
		{
			set
			{
				if (value != UltraTabControlStyle.Wizard) return;
				Appearance = TabAppearance.FlatButtons;
				ItemSize = new Size(0, 1);
				SizeMode = TabSizeMode.Fixed;
			}
		}
	}
}
