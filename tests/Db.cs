/*
 * Db.WriteTable writes a code/description table with its schema to <folder>/<name>.xml. Db.Rows
 * reads a table back as "code description" strings sorted by code, so the tests compare against
 * fixed arrays.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using MySqlConnector;

/// <summary>Code table files as DownloadCode writes them, and the database's rows.</summary>
static class Db
{
	internal static void WriteTable(string folder, string name, params string[] codeAndDescription)
	{
		DataTable dt = new DataTable(name);
		dt.Columns.Add("code");
		dt.Columns.Add("description");
		// Arguments come in pairs. An odd count throws IndexOutOfRangeException on the last pair,
		// since i + 1 passes the end.
		for (int i = 0; i < codeAndDescription.Length; i += 2)
			dt.Rows.Add(codeAndDescription[i], codeAndDescription[i + 1]);
		dt.WriteXml(Path.Combine(folder, name + ".xml"), XmlWriteMode.WriteSchema);
	}

	internal static List<string> Rows(string table)
	{
		List<string> rows = new List<string>();
		using (MySqlConnection conn = new MySqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
		{
			conn.Open();
			using (MySqlDataReader rd = new MySqlCommand("SELECT code, description FROM " + table + " ORDER BY code", conn).ExecuteReader())
				while (rd.Read())
					rows.Add(rd.GetString(0) + " " + rd.GetString(1));
		}
		return rows;
	}
}
