using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace RAUpdateManager.CodeUpdateLib
{
	/// <summary>
	/// Applies downloaded code tables to the system's database.
	/// </summary>
	public class CodeUpdateLib
	{
		/// <summary>
		/// Empty after a successful call, else why the call failed.
		/// </summary>
		public string errMessage = "";

		/// <summary>
		/// Reads the table that the file holds (written with its schema) and replaces the rows of the
		/// database table of the same name with its rows, in one transaction.
		/// </summary>
		public void InsertRecordFromXML(string file)
		{
			errMessage = "";
			try
			{
				DataSet ds = new DataSet();
				ds.ReadXml(file,XmlReadMode.ReadSchema);
				DataTable dt = ds.Tables[0];
				using (MySqlConnection conn = new MySqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]))
				{
					conn.Open();
					// Disposing a transaction that was not committed rolls it back.
					using (MySqlTransaction tran = conn.BeginTransaction())
					{
						MySqlCommand cmd = new MySqlCommand("DELETE FROM `" + dt.TableName + "`",conn,tran);
						cmd.ExecuteNonQuery();
						string cols = "", values = "";
						foreach(DataColumn dc in dt.Columns)
						{
							cols += (cols == "" ? "" : ",") + "`" + dc.ColumnName + "`";
							values += (values == "" ? "" : ",") + "@p" + dc.Ordinal;
						}
						cmd.CommandText = "INSERT INTO `" + dt.TableName + "` (" + cols + ") VALUES (" + values + ")";
						foreach(DataRow dr in dt.Rows)
						{
							cmd.Parameters.Clear();
							foreach(DataColumn dc in dt.Columns)
								cmd.Parameters.AddWithValue("@p" + dc.Ordinal,dr[dc]);
							cmd.ExecuteNonQuery();
						}
						tran.Commit();
					}
				}
			}
			catch (Exception ex)
			{
				errMessage = ex.Message;
			}
		}
	}
}
