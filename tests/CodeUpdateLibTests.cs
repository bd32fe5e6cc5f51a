/*
 * Checks CodeUpdateLib.InsertRecordFromXML against the database of the ConnectionString setting. A
 * code table file from Db.WriteTable must replace the table's rows, and a failing file must set
 * errMessage and leave the table as it was. The files go to the temp folder under their table's
 * name, so each write overwrites the last.
 */
using System;
using System.IO;
using RAUpdateManager.CodeUpdateLib;
using Xunit;

public class CodeUpdateLibTests
{
	static readonly string folder = Path.GetTempPath();

	[Fact]
	public void InsertRecordFromXmlReplacesTheTablesRows()
	{
		CodeUpdateLib cLib = new CodeUpdateLib();
		Db.WriteTable(folder, "tblbank", "AMB", "AmBank", "RHB", "RHB Bank");
		cLib.InsertRecordFromXML(Path.Combine(folder, "tblbank.xml"));
		Assert.Equal("", cLib.errMessage);
		Assert.Equal(new[] { "AMB AmBank", "RHB RHB Bank" }, Db.Rows("tblbank"));
	}

	[Fact]
	public void InsertRecordFromXmlWritesNothingWhenItFails()
	{
		CodeUpdateLib cLib = new CodeUpdateLib();
		Db.WriteTable(folder, "tbldept", "IT", "Information Technology");
		cLib.InsertRecordFromXML(Path.Combine(folder, "tbldept.xml"));
		// The second row breaks the primary key after the first is in.
		Db.WriteTable(folder, "tbldept", "ACC", "Accounts", "ACC", "Accounts again");
		// The transaction rolls back the DELETE too, so the IT row written above must still be
		// there.
		cLib.InsertRecordFromXML(Path.Combine(folder, "tbldept.xml"));
		Assert.NotEqual("", cLib.errMessage);
		Assert.Equal(new[] { "IT Information Technology" }, Db.Rows("tbldept"));

		// The database has no tblnone, so the DELETE fails and the error names the table.
		Db.WriteTable(folder, "tblnone", "X", "No such table");
		cLib.InsertRecordFromXML(Path.Combine(folder, "tblnone.xml"));
		Assert.Contains("tblnone", cLib.errMessage);
	}
}
