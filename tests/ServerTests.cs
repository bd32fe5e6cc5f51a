/*
 * Runs the server jobs of the form against the UpdateServer stub. The static constructor starts
 * that stub once, on the port of the UpdateServerUrl setting, and it answers GetUpdate from
 * <data>/RAHR.xml. Each test first writes the DataSet the server should return with Serve, then
 * drives the form through the FormTests helpers imported with using static. The data file is
 * shared and tests run one at a time, so each Serve replaces the previous answer. The version-rule
 * test skips the server and hands BindGridData a table directly.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DllUpdate;
using Infragistics.Win.UltraWinGrid;
using Xunit;
using static FormTests;

/// <summary>
/// The update server's jobs, against the stand-in server on the port of the UpdateServerUrl setting.
/// </summary>
public class ServerTests
{
	/// <summary>
	/// One folder per test run, named with a new GUID.
	/// </summary>
	static readonly string data = Path.Combine(Path.GetTempPath(), "raum-server-" + Guid.NewGuid().ToString("N"));

	static ServerTests()
	{
		// Under mono, System.Web.Services' start puts an empty web configuration in place of a
		// test domain's settings (a program's own domain keeps them): they are put back.
		FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
		object settings = configSystem.GetValue(null);
		// The first UpdateService runs that start here, between saving and restoring the settings.
		// Later ones in the tests then find the settings in place; an ArgumentNullException from
		// this one is ignored.
		try { new UpdateService(); } catch (ArgumentNullException) { }
		configSystem.SetValue(null, settings);
		Directory.CreateDirectory(data);
		// The stub listens on localhost, so the setting's URL must point at localhost on that
		// port.
		UpdateServer.Start(new Uri(ConfigurationSettings.AppSettings["UpdateServerUrl"]).Port, data);
	}

	/// <summary>
	/// major..revision hold the installed version parts and smajor..srevision the server's, as the
	/// rows of the version-rule test use them. The two dates are typed as DateTime.
	/// </summary>
	static DataTable SystemUpdateTable(DataSet ds)
	{
		DataTable dt = ds.Tables.Add("SYSTEMUPDATE");
		foreach (string col in "systemid dllname major minor build revision smajor sminor sbuild srevision".Split(' '))
			dt.Columns.Add(col);
		dt.Columns.Add("datemodify", typeof(DateTime));
		dt.Columns.Add("ServerLastUpdate", typeof(DateTime));
		return dt;
	}

	static void Serve(DataSet ds)
	{
		// The name is the SystemID the form sends plus ".xml", the file the stub server reads.
		ds.WriteXml(Path.Combine(data, "RAHR.xml"), XmlWriteMode.WriteSchema);
	}

	[Fact]
	public void CodeUpdateFromServerDownloadsAndAppliesTheTickedTables()
	{
		DataSet ds = new DataSet();
		DataTable list = ds.Tables.Add("CODEUPDATE");
		list.Columns.Add("tablename");
		list.Columns.Add("ServerLastUpdate", typeof(DateTime));
		list.Rows.Add("tblcountry", new DateTime(2026, 6, 1));
		list.Rows.Add("tbldept", new DateTime(2026, 6, 2));
		// tblbank's 2020 server date is expected to be no newer than its shipped last_update, so
		// only tblcountry and tbldept are listed.
		list.Rows.Add("tblbank", new DateTime(2020, 1, 1));
		foreach (string table in new[] { "tblcountry", "tbldept" })
		{
			DataTable dt = ds.Tables.Add(table);
			dt.Columns.Add("code");
			dt.Columns.Add("description");
			dt.Rows.Add("ID", "Indonesia " + table);
		}
		Serve(ds);
		string work = NewWork();
		string folder = Path.Combine(work, "download");
		using (frmRAUpdateManager form = Open(work))
		{
			// The test never creates the download folder; GetFiles below needs the form to have
			// made it.
			Get<TextBox>(form, "txtFolder").Text = folder;
			Next(form);
			Assert.Equal(new[] { "tblcountry", "tbldept" }, Column(form, "tablename"));
			// Only the first row, tblcountry, is ticked, so only its file must be downloaded and
			// only its rows applied.
			Get<UltraGrid>(form, "ugGrid").Rows[0].Cells["chkbox"].Value = true;
			Next(form);
			Assert.Equal(new[] { "tblcountry.xml" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));
			Next(form);
			Assert.Equal(2, Get<TabControl>(form, "tabWizard").SelectedIndex);
		}
		Assert.Equal(new[] { "ID Indonesia tblcountry" }, Db.Rows("tblcountry"));
		// The applied table's last_update must take the server's date, 2026-06-01.
		Assert.Equal(new DateTime(2026, 6, 1), Convert.ToDateTime(SystemFile().Select("tablename='tblcountry'")[0]["last_update"]));
	}

	[Fact]
	public void SystemUpdateFromServerListsTheFilesWithAHigherVersion()
	{
		string sysPath = AppDomain.CurrentDomain.BaseDirectory + "RAHR\\";
		Directory.CreateDirectory(sysPath);
		Version installed = typeof(UltraGrid).Assembly.GetName().Version;
		File.Copy(typeof(UltraGrid).Assembly.Location, sysPath + "higher.dll", true);
		File.Copy(typeof(UltraGrid).Assembly.Location, sysPath + "equal.dll", true);
		DataSet ds = new DataSet();
		DataTable dt = SystemUpdateTable(ds);
		// Installed parts are left null: higher.dll's server version is the copied file's with
		// revision + 1, equal.dll's is the same, and missing.dll has no file.
		dt.Rows.Add("RAHR", "higher.dll", null, null, null, null, installed.Major, installed.Minor, installed.Build, installed.Revision + 1, DateTime.Today, DateTime.Today);
		dt.Rows.Add("RAHR", "equal.dll", null, null, null, null, installed.Major, installed.Minor, installed.Build, installed.Revision, DateTime.Today, DateTime.Today);
		dt.Rows.Add("RAHR", "missing.dll", null, null, null, null, "1", "0", "0", "0", DateTime.Today, DateTime.Today);
		Serve(ds);
		using (frmRAUpdateManager form = Open(NewWork()))
		{
			Get<RadioButton>(form, "rdoSystemUpdate").Checked = true;
			Next(form);
			Assert.Equal(new[] { "higher.dll", "missing.dll" }, Column(form, "dllname"));
			Assert.Equal(new[] { installed.ToString(), "New" }, Column(form, "lmajor"));
		}
	}

	[Fact]
	public void VersionRuleComparesThePartsInOrderUnlessForced()
	{
		DataTable dt = SystemUpdateTable(new DataSet());
		dt.Rows.Add("RAHR", "major.dll", "1", "9", "9", "9", "2", "0", "0", "0", null, DateTime.Today);
		// Empty server parts count as 0, not as the previous row's.
		dt.Rows.Add("RAHR", "empty.dll", "1", "0", "0", "0", "", "", "", "", null, DateTime.Today);
		dt.Rows.Add("RAHR", "minor.dll", "1", "1", "5", "0", "1", "2", "0", "0", null, DateTime.Today);
		dt.Rows.Add("RAHR", "build.dll", "1", "1", "1", "9", "1", "1", "2", "0", null, DateTime.Today);
		dt.Rows.Add("RAHR", "revision.dll", "1", "1", "1", "1", "1", "1", "1", "2", null, DateTime.Today);
		dt.Rows.Add("RAHR", "equal.dll", "1", "1", "1", "1", "1", "1", "1", "1", null, DateTime.Today);
		dt.Rows.Add("RAHR", "lower.dll", "2", "0", "0", "0", "1", "9", "0", "0", null, DateTime.Today);
		dt.Rows.Add("RAHR", "undated.dll", "1", "0", "0", "0", "2", "0", "0", "0", null, null);
		using (frmRAUpdateManager form = Open(NewWork()))
		{
			Get<RadioButton>(form, "rdoSystemUpdate").Checked = true;
			// sysBased and bForceUpdate are private, so they are set by reflection, and
			// BindGridData is called directly with the made-up table.
			typeof(frmRAUpdateManager).GetField("sysBased", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "UNIX");
			MethodInfo bind = typeof(frmRAUpdateManager).GetMethod("BindGridData", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DataTable), typeof(string), typeof(bool) }, null);
			bind.Invoke(form, new object[] { dt, "SYSTEMUPDATE", true });
			Assert.Equal(new[] { "major.dll", "minor.dll", "build.dll", "revision.dll" }, Column(form, "dllname"));
			typeof(frmRAUpdateManager).GetField("bForceUpdate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, true);
			bind.Invoke(form, new object[] { dt, "SYSTEMUPDATE", true });
			// Forced, every row is listed except undated.dll, whose two dates are null.
			Assert.Equal(new[] { "major.dll", "empty.dll", "minor.dll", "build.dll", "revision.dll", "equal.dll", "lower.dll" }, Column(form, "dllname"));
		}
	}
}
