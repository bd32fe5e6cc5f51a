/*
 * Drives frmRAUpdateManager for system RAHR through its private designer fields: the tests tick
 * radio buttons, fill the folder box, click Next and read grid columns through the UltraGrid stub.
 * Each test gets a new temp work folder, made the current directory, and NewWork overwrites
 * RAHR.XML in the program folder with the shipped copy, so every test starts from the same
 * CODEUPDATE list. The tests share that file, the current directory and the database, so the
 * assembly attribute runs them one at a time. ServerTests reuses these helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DllUpdate;
using Infragistics.Win.UltraWinGrid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The local jobs, through the form as Main creates it, in a work folder that holds the system file.
/// </summary>
public class FormTests
{
	/// <summary>
	/// A wrong name gives a null FieldInfo and so a NullReferenceException; a wrong T gives an
	/// InvalidCastException.
	/// </summary>
	internal static T Get<T>(object form, string name)
	{
		return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	/// <summary>
	/// Showing the form matters: Button.PerformClick only raises Click on a button that can be
	/// selected, which needs a visible form.
	/// </summary>
	internal static frmRAUpdateManager Open(string work)
	{
		Environment.CurrentDirectory = work;
		frmRAUpdateManager form = new frmRAUpdateManager("RAHR");
		form.Show();
		return form;
	}

	/// <summary>The system file, named as the program names it, whatever the working folder.</summary>
	internal static readonly string systemXml = AppDomain.CurrentDomain.BaseDirectory + "RAHR.XML";

	/// <summary>A new work folder, the shipped system file put back in the program folder.</summary>
	internal static string NewWork()
	{
		// The "N" format gives 32 hex digits with no dashes, so no two tests share a folder.
		string work = Path.Combine(Path.GetTempPath(), "raum-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(work);
		// Overwriting undoes whatever an earlier test wrote into the system file.
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shipped", "RAHR.XML"), systemXml, true);
		return work;
	}

	internal static void Next(Form form)
	{
		Get<Button>(form, "btnNext").PerformClick();
	}

	/// <summary>
	/// A row whose cell is null throws NullReferenceException at ToString; bool cells read as
	/// "True" or "False".
	/// </summary>
	internal static List<string> Column(Form form, string key)
	{
		List<string> values = new List<string>();
		foreach (UltraGridRow row in Get<UltraGrid>(form, "ugGrid").Rows)
			values.Add(row.Cells[key].Value.ToString());
		return values;
	}

	/// <summary>
	/// Gives null if the file has no CODEUPDATE table.
	/// </summary>
	internal static DataTable SystemFile()
	{
		DataSet ds = new DataSet();
		ds.ReadXml(systemXml);
		return ds.Tables["CODEUPDATE"];
	}

	static void LocalCodeUpdate(frmRAUpdateManager form, string folder)
	{
		Get<RadioButton>(form, "rdoLocal").Checked = true;
		Get<TextBox>(form, "txtFolder").Text = folder;
		Next(form);
	}

	[Fact]
	public void StartsOnOptionPage()
	{
		using (frmRAUpdateManager form = Open(NewWork()))
		{
			Assert.Equal(0, Get<TabControl>(form, "tabWizard").SelectedIndex);
			Assert.True(Get<RadioButton>(form, "rdoCodeUpdate").Checked);
			Assert.Equal("Next >", Get<Button>(form, "btnNext").Text);
		}
	}

	[Fact]
	public void CodeUpdateFromLocalFolderAppliesTheTickedNewerTables()
	{
		string work = NewWork();
		string folder = Path.Combine(work, "codes");
		Directory.CreateDirectory(folder);
		// The three files get the current time, except tblbank.xml, set back to 2019, which is
		// expected to be no newer than its last_update and so left off the list.
		Db.WriteTable(folder, "tblcountry", "SG", "Singapore");
		Db.WriteTable(folder, "tbldept", "FIN", "Finance");
		Db.WriteTable(folder, "tblbank", "CIMB", "CIMB Bank");
		File.SetLastWriteTime(Path.Combine(folder, "tblbank.xml"), new DateTime(2019, 1, 1));
		using (frmRAUpdateManager form = Open(work))
		{
			LocalCodeUpdate(form, folder);
			Assert.Equal(new[] { "tblcountry", "tbldept" }, Column(form, "tablename"));
			Get<CheckBox>(form, "chkAll").Checked = true;
			Next(form);
			Assert.Equal(2, Get<TabControl>(form, "tabWizard").SelectedIndex);
			Assert.False(Get<Label>(form, "lbWait").Visible);
		}
		Assert.Equal(new[] { "SG Singapore" }, Db.Rows("tblcountry"));
		Assert.Equal(new[] { "FIN Finance" }, Db.Rows("tbldept"));
		// Each applied table's last_update must now equal its file's write time; tblbank was not
		// applied and is skipped.
		foreach (DataRow dr in SystemFile().Rows)
		{
			if (!dr["tablename"].Equals("tblbank"))
				Assert.Equal(File.GetLastWriteTime(Path.Combine(folder, dr["tablename"] + ".xml")), Convert.ToDateTime(dr["last_update"]));
		}
		// With the dates now equal, a second run must find nothing newer to list.
		using (frmRAUpdateManager form = Open(work))
		{
			LocalCodeUpdate(form, folder);
			Assert.Empty(Column(form, "tablename"));
		}
	}

	[Fact]
	public void CodeUpdateListsOnlyTablesWithANewerFile()
	{
		string work = NewWork();
		string folder = Path.Combine(work, "codes");
		Directory.CreateDirectory(folder);
		DataTable system = SystemFile();
		// Row 0 is tblcountry, the first table the View version page shows. Its last_update is set
		// to exactly the file time set below, so the file is not newer.
		system.Rows[0]["last_update"] = new DateTime(2021, 5, 5, 8, 30, 0);
		// WriteSchema keeps last_update typed as DateTime when the form reads the file.
		system.WriteXml(systemXml, XmlWriteMode.WriteSchema);
		Db.WriteTable(folder, "tblcountry", "SG", "Singapore");
		File.SetLastWriteTime(Path.Combine(folder, "tblcountry.xml"), new DateTime(2021, 5, 5, 8, 30, 0));
		Db.WriteTable(folder, "tblbank", "CIMB", "CIMB Bank");
		using (frmRAUpdateManager form = Open(work))
		{
			LocalCodeUpdate(form, folder);
			// tblcountry's file is as old as its last_update; tbldept has no file.
			Assert.Equal(new[] { "tblbank" }, Column(form, "tablename"));
		}
	}

	[Fact]
	public void SystemUpdateFromLocalFolderListsTheProgramFiles()
	{
		// The program's folder for the system, named as the program names it.
		string sysPath = AppDomain.CurrentDomain.BaseDirectory + "RAHR";
		Directory.CreateDirectory(sysPath);
		// Any file with a version will do; the stub assembly is copied into the system's program
		// folder to serve as one.
		File.Copy(typeof(UltraGrid).Assembly.Location, Path.Combine(sysPath, "Stubs.dll"), true);
		using (frmRAUpdateManager form = Open(NewWork()))
		{
			Get<RadioButton>(form, "rdoSystemUpdate").Checked = true;
			Get<RadioButton>(form, "rdoLocal").Checked = true;
			Next(form);
			Assert.Contains("Stubs.dll", Column(form, "dllname"));
			// The grid must show the version that FileVersionInfo reads from the same file.
			Assert.Contains(FileVersionInfo.GetVersionInfo(Path.Combine(sysPath, "Stubs.dll")).FileVersion, Column(form, "dllversion"));
		}
	}

	[Fact]
	public void ViewVersionShowsTheSystemFile()
	{
		using (frmRAUpdateManager form = Open(NewWork()))
		{
			Get<RadioButton>(form, "rdoViewVersion").Checked = true;
			Next(form);
			Assert.Equal(new[] { "tblcountry", "tblbank", "tbldept" }, Column(form, "tablename"));
		}
	}

	[Fact]
	public void SelectAllTicksEveryRowAndCancelCloses()
	{
		frmRAUpdateManager form = Open(NewWork());
		Get<RadioButton>(form, "rdoViewVersion").Checked = true;
		Next(form);
		CheckBox chkAll = Get<CheckBox>(form, "chkAll");
		chkAll.Checked = true;
		// Ticking Select all must set every row's chkbox, and clearing it must clear every row.
		Assert.Equal(new[] { "True", "True", "True" }, Column(form, "chkbox"));
		chkAll.Checked = false;
		Assert.Equal(new[] { "False", "False", "False" }, Column(form, "chkbox"));
		Get<Button>(form, "btnCancel").PerformClick();
		// Cancel must close the form, which disposes a form shown with Show.
		Assert.True(form.IsDisposed);
	}
}
