/*
 * A Windows Forms wizard that updates one system's code tables and program files, either from a
 * local folder or from the update web service. The caption on the Next button chooses the step.
 * The first press loads a grid of candidates. "Download" writes the chosen server tables as XML
 * into the download folder. "Update Now" imports each ticked table through CodeUpdateLib and
 * records its new date. The system's XML file in the program folder holds each table's
 * last_update; it is read into dsCodeUpdate when the grid loads and written back after an update,
 * so a table reappears only when a newer file or server date appears. For program files,
 * BindGridData compares four-part versions and lists those the server has newer, or all of them
 * when force update is ticked.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Configuration;
using System.Web;
using System.IO;
using System.Web.Services;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using RAUpdateManager.CodeUpdateLib;
using RASecurity;
using Common = RASecurity.Common;

namespace DllUpdate
{
	public partial class frmRAUpdateManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// The system whose files and tables are handled; set from the constructor argument and
		/// used in every path built under the program folder.
		/// </summary>
		private string SystemID = "";
		/// <summary>
		/// Caption for every message box the form shows.
		/// </summary>
		private string sApplicationName = "RA Update Manager";
		/// <summary>
		/// Path of the system's XML record; it is set only by LoadGridLocal and LoadGridServer, so
		/// UpdateSystemXmlFile writes to it only after one of them has run.
		/// </summary>
		private string SystemXMLFileName = "";
		/// <summary>
		/// Holds the CODEUPDATE table read from the system file, with each table's last_update;
		/// UpdateFromLocalXML2 changes it and the whole table is written back.
		/// </summary>
		private DataSet dsCodeUpdate = new DataSet();
		/// <summary>
		/// Dataset returned by the update service; LoadGridServer takes server dates from it and
		/// DownloadCode writes its tables to disk.
		/// </summary>
		private DataSet dsCopy = new DataSet();
		/// <summary>
		/// Used only for the VIEWVERSION view, where the system file is read with its schema and
		/// shown as it is.
		/// </summary>
		private DataSet dsASEM = new DataSet();
		private CodeUpdateLib cLib = new CodeUpdateLib();
		/// <summary>
		/// Download folder with a trailing backslash, set when the first page is left; file names
		/// are appended straight to it.
		/// </summary>
		private string downCodeDir = "";
		/// <summary>
		/// When this setting is "WIN", BindGridData reads the local version of a program file from
		/// the file itself instead of from the row.
		/// </summary>
		private string sysBased = ConfigurationSettings.AppSettings["SystemBased"];
		/// <summary>
		/// Copied from chkForceUpdate when the first page is left; when true, every server program
		/// row that has a ServerLastUpdate is listed, whether newer or not.
		/// </summary>
		private bool bForceUpdate = false;
		/// <summary>
		/// Passed by reference to Common.GetFileVersion for its error text.
		/// </summary>
		private string errMsg = "";

		public frmRAUpdateManager(string systemID)
		{
			InitializeComponent();
			SystemID = systemID;
			// The box starts from the DownloadFolder setting; the folder actually used is whatever
			// the box holds when Next is first pressed.
			txtFolder.Text = ConfigurationSettings.AppSettings["DownloadFolder"];
		}

		/// <summary>
		/// The system to update is the first argument, else the SystemID setting.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// With no argument the SystemID setting is used, which is also the name
			// LoadGridDllTemp gives the folder it creates.
			Application.Run(new frmRAUpdateManager(args.Length > 0 ? args[0] : ConfigurationSettings.AppSettings["SystemID"]));
		}

		/// <summary>
		/// Lists the .dll and .exe files in the system folder under the program folder, with their
		/// file version and creation time, and shows them through BindGridData as a local
		/// SYSTEMUPDATE list.
		/// </summary>
		private void LoadGridDllTemp()
		{

			DataTable dt = new DataTable();

			//DLLUpdate
			dt.Columns.Add("systemid",typeof(string));
			dt.Columns.Add("dllname",typeof(string));
			dt.Columns.Add("dllversion",typeof(string));
			dt.Columns.Add("dlldate",typeof(DateTime));
			// BindGridData reads the version parts of a SYSTEMUPDATE row; a local file has none.
			foreach(string part in new string[] {"major","minor","build","revision","smajor","sminor","sbuild","srevision"})
				dt.Columns.Add(part,typeof(string));

			// The folder created here is named by the SystemID setting, while the one read below
			// uses the SystemID field; they are the same folder when Main got no argument.
			if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + ConfigurationSettings.AppSettings["SystemID"]))
				Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + ConfigurationSettings.AppSettings["SystemID"]);

			DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + SystemID + "\\");
			// When the folder is missing, the method returns before binding, so the grid keeps its
			// earlier content.
			if (!di.Exists)
			{
				MessageBox.Show("Sorry.The File For This System Do Not Exist.",sApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			//Get DLL file from local
		
			FileInfo[] dll = di.GetFiles("*.dll");
			//Get execute file from local
			FileInfo[]	exe = di.GetFiles("*.exe");

			// DLLs are added before executables, each group in the order GetFiles returns.
			foreach(FileInfo file in dll)
			{
				FileVersionInfo fvi;
				fvi=FileVersionInfo.GetVersionInfo(file.FullName);

				DataRow dr = dt.NewRow();
				dr["systemid"] = SystemID;
				dr["dllname"] = file.Name;
				dr["dllversion"] = fvi.FileVersion;
				// The file's creation time, not its last write time, becomes the date shown.
				dr["dlldate"] = file.CreationTime;

				dt.Rows.Add(dr);
			}
			foreach(FileInfo file in exe)
			{
				FileVersionInfo fvi;
				fvi=FileVersionInfo.GetVersionInfo(file.FullName);

				DataRow dr = dt.NewRow();
				dr["systemid"] = SystemID;
				dr["dllname"] = file.Name;
				dr["dllversion"] = fvi.FileVersion;
				dr["dlldate"] = file.CreationTime;
				
				dt.Rows.Add(dr);
			}
			// With lWeb false, every file becomes a grid row carrying its version and date; the
			// empty server version parts count as zero.
			BindGridData(dt ,"SYSTEMUPDATE",false);
			chkAll.Location = new Point(53,35);
		}
        
		/// <summary>
		/// Gives each table in the system file the write time of its matching XML file in the
		/// download folder, then lists through BindGridData the tables whose file is newer than
		/// last_update.
		/// </summary>
		private void LoadGridLocal(string foldername)
		{

			ArrayList list = new ArrayList();
			// The list alternates names and times: name0, time0, name1, time1, and so on.
			CheckFileInFolder(foldername,ref list);
			string temp ="";
			SystemXMLFileName = AppDomain.CurrentDomain.BaseDirectory + SystemID+".XML";
			// ReadXml merges into whatever dsCodeUpdate already holds; the file is read from the
			// program folder.
			dsCodeUpdate.ReadXml(SystemXMLFileName,XmlReadMode.Auto);
			if (dsCodeUpdate.Tables.Count>0)
			{
				// The system file may lack these columns, so they are added before the date and
				// status are set and bound.
				if (!dsCodeUpdate.Tables["CODEUPDATE"].Columns.Contains("FileDateTime"))
					dsCodeUpdate.Tables["CODEUPDATE"].Columns.Add("FileDateTime",typeof(DateTime));
				if (!dsCodeUpdate.Tables["CODEUPDATE"].Columns.Contains("Status"))
					dsCodeUpdate.Tables["CODEUPDATE"].Columns.Add("Status",typeof(string));
				foreach(DataRow dr in dsCodeUpdate.Tables["CODEUPDATE"].Rows)
				{
					// The index i steps by one, so date entries are compared too. Only an entry
					// equal to the trimmed table name plus ".xml", case included, matches, and the
					// entry after it is that file's time. Example: "CUST.xml" at index 2 gives
					// FileDateTime = list[3].
					for(int i=0;i<list.Count;i++)
					{
						temp = dr["tablename"].ToString().Trim()+".xml";
						if (list[i].ToString().Trim()==temp)
						{
							dr["FileDateTime"] = Convert.ToDateTime(list[i+1]);
						}
					}
				}
				// A row with no matching file keeps an empty FileDateTime, and BindGridData skips
				// it.
				this.BindGridData(dsCodeUpdate.Tables["CODEUPDATE"],"CODEUPDATE",false);                
			}
			
		}
		/// <summary>
		/// Gives each table of the system file the server's date of it, then lists the newer ones.
		/// </summary>
		private void LoadGridServer()
		{
			SystemXMLFileName = AppDomain.CurrentDomain.BaseDirectory + SystemID+".XML";
			dsCodeUpdate.ReadXml(SystemXMLFileName,XmlReadMode.Auto);
			DataTable dt = dsCodeUpdate.Tables["CODEUPDATE"];
			if (!dt.Columns.Contains("ServerLastUpdate"))
				dt.Columns.Add("ServerLastUpdate",typeof(DateTime));
			foreach(DataRow dr in dt.Rows)
			{
				// Each server row with the same trimmed tablename copies its date, so when there
				// are several the last one wins. Rows with no server match keep an empty
				// ServerLastUpdate and are left out of the list.
				foreach(DataRow drServer in dsCopy.Tables["CODEUPDATE"].Rows)
				{
					if (drServer["tablename"].ToString().Trim()==dr["tablename"].ToString().Trim())
						dr["ServerLastUpdate"] = drServer["ServerLastUpdate"];
				}
			}
			// Passing lWeb true makes BindGridData compare ServerLastUpdate, rather than
			// FileDateTime, against last_update.
			this.BindGridData(dt,"CODEUPDATE",true);
		}
		private void UpdateFromLocalXML()
		{
			lbWait.Visible=true;
			// Refresh paints the wait label at once, because the work that follows runs on the UI
			// thread and would block painting until it ends.
			lbWait.Refresh();
			UpdateFromLocalXML2();
		}
			/// <summary>
			/// btnNext_Click calls this directly with null right after the update; the argument is
			/// not read. The finally block hides the wait label and moves to the finish page
			/// whatever happens.
			/// </summary>
			private void OnCallBackUpdate(IAsyncResult ar)
			{
				try
				{
				}
				catch(Exception ex)
				{
					MessageBox.Show("OnCallBackUpdate :" + ex.Message,sApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
				finally
				{
					lbWait.Visible=false;
					SetFinishPage();
				}	
			}
			/// <summary>
			/// Imports the XML file of each ticked table from the download folder through
			/// CodeUpdateLib and records the date that made the table a candidate as its new
			/// last_update. It then shows the changed rows and rewrites the system file. Any
			/// exception shows a message and skips the rest, the file write included.
			/// </summary>
			private void UpdateFromLocalXML2()
			{
				try
				{
					DataTable dtxml = dsCodeUpdate.Tables["CODEUPDATE"];
					DataColumn[] dcs = new DataColumn[2];
						dcs[0] =dsCodeUpdate.Tables["CODEUPDATE"].Columns["systemid"];
						dcs[1] =dsCodeUpdate.Tables["CODEUPDATE"].Columns["tablename"];

					// Keying the table on systemid and tablename lets Rows.Find take the two-value
					// array below; duplicate pairs in the system file make this assignment throw.
					dtxml.PrimaryKey = dcs;
					object[] objAr = new object[2];
					foreach(UltraGridRow row in ugGrid.Rows)
					{
						if (row.Cells["chkbox"].Value.Equals(true))
						{
							cLib.InsertRecordFromXML(downCodeDir + row.Cells["tablename"].Value.ToString().Trim() + ".xml");
							// When the import reports an error, the row keeps its old last_update,
							// so the table is offered again on the next run.
							if (!cLib.errMessage.Equals(""))
								MessageBox.Show(cLib.errMessage,sApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Error);
							else
							{
								objAr[0] = row.Cells["systemid"].Value.ToString().Trim();
								objAr[1] = row.Cells["tablename"].Value.ToString().Trim();
								DataRow dr = dsCodeUpdate.Tables["CODEUPDATE"].Rows.Find(objAr);
								if (dr != null)
								{
									// A grid loaded from the server has ServerLastUpdate, and one
									// loaded from a folder has FileDateTime; either date becomes
									// last_update. Because BindGridData needs a strictly later
									// date, that same file or server date no longer lists the
									// table.
									if (row.Cells.Exists("ServerLastUpdate") )
									{
										dr["last_update"] = Convert.ToDateTime(row.Cells["ServerLastUpdate"].Value);
									}
									else if ( row.Cells.Exists("FileDateTime") )
										dr["last_update"] = Convert.ToDateTime(row.Cells["FileDateTime"].Value);
								}
							}
						}
					}
					// CreateDtUpdate reads the row states left by the loop above; the write that
					// follows stores the whole table, not only the changed rows.
					CreateDtUpdate();
					UpdateSystemXmlFile(dsCodeUpdate.Tables["CODEUPDATE"]);
				}
				catch (Exception ex)
				{
					MessageBox.Show("UpdateFromLocalXML2 " + ex.Source + "\n" + ex.Message + ex.StackTrace,sApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		/// <summary>
		/// For each table in the server dataset, writes it with its schema to downCodeDir as the
		/// table name plus ".xml" when a ticked grid row names it, and marks that row Downloaded.
		/// Afterwards the tick column is locked and chkAll and the option tab are disabled, so
		/// Update Now imports exactly the tables just downloaded.
		/// </summary>
		private void DownloadCode()
		{
			string dtName="";
			foreach(DataTable dt in dsCopy.Tables)
			{
				// DataTable.ToString returns the TableName unless a display expression is set.
				dtName = dt.ToString();
				foreach(UltraGridRow row in ugGrid.Rows)
				{
					if (row.Cells["chkbox"].Value.Equals(true))
					{
						if (!row.Cells["tablename"].Value.ToString().Trim().Equals(dtName))
							continue;
						// An existing file of the same name is overwritten.
						dsCopy.Tables[dtName].WriteXml(downCodeDir + dtName + ".xml",System.Data.XmlWriteMode.WriteSchema);
						row.Cells["Status"].Value="Downloaded";
					}
				}

			}
			btnNext.Text = "Update Now";
			btnCancel.Text = "Update Later";
			this.ugGrid.DisplayLayout.Bands[0].Columns["chkbox"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			chkAll.Enabled = false;
			EnableControlDownload(false);
		}

		/// <summary>
		/// Adds the grid columns for the module to dtG. For code tables, the date column after
		/// last_update depends on lWeb. Server program rows get version, date and status columns,
		/// while local ones get dllversion and dlldate. Any other module, VIEWVERSION included,
		/// adds nothing.
		/// </summary>
		private void DtGrid(string sModule,bool lWeb,ref DataTable dtG)
		{
			switch(sModule)
			{
				case "CODEUPDATE" :
                    if (lWeb)
                    {
                        dtG.Columns.Add("systemid", typeof(string));
                        dtG.Columns.Add("tablename", typeof(string));
                        dtG.Columns.Add("tabledesc", typeof(string));
                        dtG.Columns.Add("last_update", typeof(DateTime));
                        dtG.Columns.Add("ServerLastUpdate", typeof(DateTime));
                        dtG.Columns.Add("Status", typeof(string));
                    }
                    else
                    {
                        dtG.Columns.Add("systemid", typeof(string));
                        dtG.Columns.Add("tablename", typeof(string));
                        dtG.Columns.Add("tabledesc", typeof(string));
                        dtG.Columns.Add("last_update", typeof(DateTime));
                        dtG.Columns.Add("FileDateTime", typeof(DateTime));
                        dtG.Columns.Add("Status", typeof(string));
                    }
					break;
				case "SYSTEMUPDATE" :
					if(lWeb)
					{
						dtG.Columns.Add("systemid",typeof(string));
						dtG.Columns.Add("dllname",typeof(string));
						//               'dllversion
						dtG.Columns.Add("lmajor",typeof(string));
						dtG.Columns.Add("lminor",typeof(string));
						dtG.Columns.Add("lbuild",typeof(string));
						dtG.Columns.Add("lrevision",typeof(string));
						dtG.Columns.Add("major",typeof(string));
						dtG.Columns.Add("minor",typeof(string));
						dtG.Columns.Add("build",typeof(string));
						dtG.Columns.Add("revision",typeof(string));
						dtG.Columns.Add("datemodify",typeof(DateTime));
						dtG.Columns.Add("ServerLastUpdate",typeof(DateTime));
						dtG.Columns.Add("Status",typeof(string));
					}
					else
					{
						dtG.Columns.Add("systemid",typeof(string));
						dtG.Columns.Add("dllname",typeof(string));
						//                   'dllversion
						dtG.Columns.Add("lmajor",typeof(string));
						dtG.Columns.Add("lminor",typeof(string));
						dtG.Columns.Add("lbuild",typeof(string));
						dtG.Columns.Add("lrevision",typeof(string));
						dtG.Columns.Add("major",typeof(string));
						dtG.Columns.Add("minor",typeof(string));
						dtG.Columns.Add("build",typeof(string));
						dtG.Columns.Add("revision",typeof(string));
						dtG.Columns.Add("dllversion",typeof(string));
						dtG.Columns.Add("dlldate",typeof(DateTime));
					}
					break;
			}
		}
		/// <summary>
		/// Copies the rows of dt that need updating into a new table shaped by DtGrid and binds
		/// that table to the grid; in VIEWVERSION the system file is shown instead. Code rows are
		/// chosen by date and program rows by four-part version.
		/// </summary>
		private void BindGridData(System.Data.DataTable dt,string sModule,bool lWeb)
		{
			bool chk=false;
			int iMajor=0,iMinor=0,iBuild=0,iRevision=0;
			int iSMajor=0,iSMinor=0,iSBuild=0,iSRevision=0;
			DataTable dtG = new DataTable("GRIDTB");
			DtGrid(sModule,lWeb,ref dtG);
			string sDate="";
			// sDate names the candidate date: the server's date for web lists, the local file's
			// time otherwise.
			if (lWeb)
				sDate = "ServerLastUpdate";
			else
				sDate = "FileDateTime";
			foreach(DataRow dr in dt.Rows)
			{
        chk = false;
        // Everything is reset for each row so that a previous row's versions and result never
        // carry over.
        iMajor = iMinor = iBuild = iRevision = iSMajor = iSMinor = iSBuild = iSRevision = 0;

        if (sModule.Equals("CODEUPDATE"))
        {
            // A row with no candidate date is never listed.
            if (dr[sDate].ToString().Equals("")) continue;
            // Example: FileDateTime 2 March against last_update 1 March lists the table. Equal
            // dates do not; a table with no last_update is listed.
            if (dr["last_update"].ToString().Equals("") || Convert.ToDateTime(dr[sDate]) > Convert.ToDateTime(dr["last_update"]))
            {
                DataRow dr1 = dtG.NewRow();
                dr1["systemid"] = dr["systemid"];
                dr1["tablename"] = dr["tablename"];
                dr1["tabledesc"] = dr["tabledesc"];
                dr1["last_update"] = dr["last_update"];
                dr1[sDate] = dr[sDate];
                dr1["Status"] = "";
                dtG.Rows.Add(dr1);
            }
        }
				// Only SYSTEMUPDATE is handled here; code rows were handled above.
				switch(sModule)
				{
					case "SYSTEMUPDATE":
						// With "WIN", the local version comes from the file in the system folder;
						// a missing file leaves all four parts at "0".
						if (sysBased=="WIN")
						{
                            string sysmajor = "0", sysminor = "0", sysbuild = "0", sysrevision = "0";
                            if (System.IO.File.Exists(GetSysPath() + dr["dllname"].ToString()))
                            {
                                Common.GetFileVersion(GetSysPath() + dr["dllname"].ToString(), ref sysmajor, ref sysminor, ref sysbuild, ref sysrevision, ref errMsg);
                            }

                            // Convert.ToInt32 throws FormatException for a non-numeric part, here
                            // and for the server parts below, and nothing in this method catches
                            // it.
                            iMajor = Convert.ToInt32(sysmajor); iMinor = Convert.ToInt32(sysminor);
                            iBuild = Convert.ToInt32(sysbuild); iRevision = Convert.ToInt32(sysrevision);

                            if (dr["smajor"].ToString() != "")
                            {
                                iSMajor = Convert.ToInt32(dr["smajor"].ToString());
                            }
                            if (dr["sminor"].ToString() != "")
                            {
                                iSMinor = Convert.ToInt32(dr["sminor"].ToString());
                            }
                            if (dr["sbuild"].ToString() != "")
                            {
                                iSBuild = Convert.ToInt32(dr["sbuild"].ToString());
                            }
                            if (dr["srevision"].ToString() != "")
                            {
                                iSRevision = Convert.ToInt32(dr["srevision"].ToString());
                            }
                            if (iSMajor > iMajor)
                            {
                                chk = true;
                            }
                            else
                            {
                                if (iSMajor == iMajor)
                                {
                                    if (iSMinor > iMinor)
                                    {
                                        chk = true;
                                    }
                                    else
                                    {
                                        if (iSMinor == iMinor)
                                        {
                                            if (iSBuild > iBuild)
                                            {
                                                chk = true;
                                            }
                                            else
                                            {
                                                if (iSBuild == iBuild)
                                                {
                                                    if (iSRevision > iRevision)
                                                    {
                                                        chk = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            string str = "";
                            
                            if ((sysmajor == "0" && sysminor == "0" && sysbuild == "0") && sysrevision=="0")
                            {
                                str = "New";
                            }
                            else
                            {
                                str = sysmajor +"."+ sysminor +"."+ sysbuild +"."+ sysrevision;
                            }
                            // Server rows with no ServerLastUpdate are never listed. Otherwise
                            // only newer rows are listed with force update off, and all rows with
                            // it on.
                            if (lWeb)
                            {
                                if (dr["ServerLastUpdate"].ToString().Equals("")) continue;
                                if (!bForceUpdate)
                                {
                                    if (chk)
                                    {
                                        DataRow dr1 = dtG.NewRow();
                                                                                        dr1["systemid"] = dr["systemid"];
                                                                                        dr1["dllname"] = dr["dllname"];
                                                                                        // lmajor holds the local version text and major the
                                                                                        // server's dotted version, so one row shows both.
                                                                                        dr1["lmajor"] = str;
                                                                                        dr1["major"] = dr["smajor"].ToString() + "." + dr["sminor"].ToString() + "." + dr["sbuild"].ToString() + "." + dr["srevision"].ToString();
                                                                                        dr1["datemodify"] = dr["datemodify"];
                                                                                        dr1["ServerLastUpdate"] = dr["ServerLastUpdate"];
                                                                                        dr1["Status"] = "";
                                                                                        dtG.Rows.Add(dr1);
                                    }
                                }
                                else
                                {
                                    DataRow dr1 = dtG.NewRow();
                                                                                    dr1["systemid"] = dr["systemid"];
                                                                                    dr1["dllname"] = dr["dllname"];
                                                                                    dr1["lmajor"] = str;
                                                                                    dr1["major"] = dr["smajor"].ToString() + "." + dr["sminor"].ToString() + "." + dr["sbuild"].ToString() + "." + dr["srevision"].ToString();
                                                                                    dr1["datemodify"] = dr["datemodify"];
                                                                                    dr1["ServerLastUpdate"] = dr["ServerLastUpdate"];
                                                                                    dr1["Status"] = "";
                                                                                    dtG.Rows.Add(dr1);
                                }
                            }
                            else
                            {
                                // Local lists copy the file version and date as they are.
                                DataRow dr1 = dtG.NewRow();
                                                                dr1["systemid"] = dr["systemid"];
                                                                dr1["dllname"] = dr["dllname"];
                                                                dr1["dllversion"] = dr["dllversion"];
                                                                dr1["dlldate"] = dr["dlldate"];
                                                                dtG.Rows.Add(dr1);
                            }
                        }
                        else
                        {
                            // Without "WIN", the local version comes from the row's own major,
                            // minor, build and revision columns, with empty parts read as 0.
                            if (dr["major"].ToString() != "")
                            {
                                iMajor = Convert.ToInt32(dr["major"].ToString());
                            }
                            if (dr["minor"].ToString() != "")
                            {
                                iMinor = Convert.ToInt32(dr["minor"].ToString());
                            }
                            if (dr["build"].ToString() != "")
                            {
                                iBuild = Convert.ToInt32(dr["build"].ToString());
                            }
                            if (dr["revision"].ToString() != "")
                            {
                                iRevision = Convert.ToInt32(dr["revision"].ToString());
                            }
                            if (dr["smajor"].ToString() != "")
                            {
                                iSMajor = Convert.ToInt32(dr["smajor"].ToString());
                            }
                            if (dr["sminor"].ToString() != "")
                            {
                                iSMinor = Convert.ToInt32(dr["sminor"].ToString());
                            }
                            if (dr["sbuild"].ToString() != "")
                            {
                                iSBuild = Convert.ToInt32(dr["sbuild"].ToString());
                            }
                            if (dr["srevision"].ToString() != "")
                            {
                                iSRevision = Convert.ToInt32(dr["srevision"].ToString());
                            }
                            if (iSMajor > iMajor)
                            {
                                chk = true;
                            }
                            else
                            {

                                if (iSMajor == iMajor)
                                {
                                    if (iSMinor > iMinor)
                                    {
                                        chk = true;
                                    }
                                    else
                                    {
                                        if (iSMinor == iMinor)
                                        {
                                            if (iSBuild > iBuild)
                                            {
                                                chk = true;
                                            }
                                            else
                                            {
                                                if (iSBuild == iBuild)
                                                {
                                                    if (iSRevision > iRevision)
                                                    {
                                                        chk = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The listing follows the same rules as the WIN branch, but lmajor
                            // shows the row's own dotted version.
                            if (lWeb)
                            {
                                if (dr["ServerLastUpdate"].ToString().Equals("")) continue;
                                if (!bForceUpdate)
                                {
                                    if (chk)
                                    {
                                        DataRow dr1 = dtG.NewRow();
                                        dr1["systemid"] = dr["systemid"];
                                        dr1["dllname"] = dr["dllname"];
                                        dr1["lmajor"] = dr["major"].ToString() + "." + dr["minor"].ToString() + "." + dr["build"].ToString() + "." + dr["revision"].ToString();
                                        dr1["major"] = dr["smajor"].ToString() + "." + dr["sminor"].ToString() + "." + dr["sbuild"].ToString() + "." + dr["srevision"].ToString();
                                        dr1["datemodify"] = dr["datemodify"];
                                        dr1["ServerLastUpdate"] = dr["ServerLastUpdate"];
                                        dr1["Status"] = "";
                                        dtG.Rows.Add(dr1);
                                    }
                                }
                                else
                                {

                                    DataRow dr1 = dtG.NewRow();
                                    dr1["systemid"] = dr["systemid"];
                                    dr1["dllname"] = dr["dllname"];
                                    dr1["lmajor"] = dr["major"].ToString() + "." + dr["minor"].ToString() + "." + dr["build"].ToString() + "." + dr["revision"].ToString();
                                    dr1["major"] = dr["smajor"].ToString() + "." + dr["sminor"].ToString() + "." + dr["sbuild"].ToString() + "." + dr["srevision"].ToString();
                                    dr1["datemodify"] = dr["datemodify"];
                                    dr1["ServerLastUpdate"] = dr["ServerLastUpdate"];
                                    dr1["Status"] = "";
                                    dtG.Rows.Add(dr1);
                                }
                            }
                            else
                            {
                                DataRow dr1 = dtG.NewRow();
                                dr1["systemid"] = dr["systemid"];
                                dr1["dllname"] = dr["dllname"];
                                dr1["dllversion"] = dr["dllversion"];
                                dr1["dlldate"] = dr["dlldate"];
                                dtG.Rows.Add(dr1);
                            }
                        }
                        break;
                }
			}
            // VIEWVERSION ignores dtG. dsASEM is cleared and reloaded from the system file with
            // its schema, with constraints off so that rows breaking keys still load, and the
            // whole dataset is bound.
            if (SelectOption().Equals("VIEWVERSION"))
            {
                dsASEM.Clear();
                dsASEM.EnforceConstraints = false;
                dsASEM.ReadXml(AppDomain.CurrentDomain.BaseDirectory + SystemID + ".xml", XmlReadMode.ReadSchema);
                ugGrid.DataSource = dsASEM;
            }
            else
            {
                ugGrid.DataSource = dtG;
                ugGrid.DataBind();
            }
		}
        
		/// <summary>
		/// Binds a table as it is, with no filtering; CreateDtUpdate uses this overload.
		/// </summary>
		private void BindGridData(System.Data.DataTable dt)
		{
			ugGrid.DataSource = dt;
			ugGrid.DataBind();
		}

		/// <summary>
		/// Code update takes precedence over system update; when neither is checked the result is
		/// VIEWVERSION.
		/// </summary>
		private string SelectOption()
		{
			if (rdoCodeUpdate.Checked)
				return "CODEUPDATE";
			if (rdoSystemUpdate.Checked)
				return "SYSTEMUPDATE";
			return "VIEWVERSION";
		}

		/// <summary>
		/// The same folder that LoadGridDllTemp lists, with a trailing backslash so a file name can
		/// be appended.
		/// </summary>
		private string GetSysPath()
		{
			return AppDomain.CurrentDomain.BaseDirectory + SystemID + "\\";
		}

		/// <summary>
		/// Fills list with the name and the last write time of each xml file in the folder, in pairs.
		/// </summary>
		private void CheckFileInFolder(string foldername,ref ArrayList list)
		{
			// btnNext_Click creates the download folder before passing it here, since GetFiles
			// throws for a missing folder.
			foreach(FileInfo file in new DirectoryInfo(foldername).GetFiles("*.xml"))
			{
				list.Add(file.Name);
				list.Add(file.LastWriteTime);
			}
		}

		/// <summary>
		/// Shows the tables whose last_update this run changed.
		/// </summary>
		private void CreateDtUpdate()
		{
			// Clone copies the columns and keys but no rows.
			DataTable dtUpdate = dsCodeUpdate.Tables["CODEUPDATE"].Clone();
			foreach(DataRow dr in dsCodeUpdate.Tables["CODEUPDATE"].Rows)
			{
				// A row counts only if it is Modified and its last_update now differs from the
				// original; setting the same date again leaves it out. ImportRow keeps the row's
				// state and values.
				if (dr.RowState == DataRowState.Modified && !dr["last_update"].Equals(dr["last_update",DataRowVersion.Original]))
					dtUpdate.ImportRow(dr);
			}
			BindGridData(dtUpdate);
		}

		private void UpdateSystemXmlFile(DataTable dt)
		{
			// The whole table, with its schema and any added columns, replaces the file read at
			// load, so the next ReadXml gets the new last_update values back.
			dt.WriteXml(SystemXMLFileName,XmlWriteMode.WriteSchema);
		}

		private void EnableControlDownload(bool bEnable)
		{
			// Disabling the option tab stops the choices from changing after a download.
			tpOption.Enabled = bEnable;
		}

		private void SetFinishPage()
		{
			// Tab index 2 is the third tab.
			tabWizard.SelectedTab = tabWizard.Tabs[2];
			btnNext.Visible = false;
			btnCancel.Text = "Finish";
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// The caption acts as the wizard's state. Program lists and the view disable Next once
			// loaded, so they end at the list.
			switch(btnNext.Text)
			{
				case "Download" :
					DownloadCode();
					break;
				case "Update Now" :
					UpdateFromLocalXML();
					OnCallBackUpdate(null);
					break;
				default :
					bForceUpdate = chkForceUpdate.Checked;
					// A trailing backslash is added only when missing, so file names append
					// directly.
					downCodeDir = txtFolder.Text.EndsWith("\\") ? txtFolder.Text : txtFolder.Text + "\\";
					tabWizard.SelectedTab = tabWizard.Tabs[1];
					switch(SelectOption())
					{
						case "CODEUPDATE" :
							// CreateDirectory raises no error when the folder exists; it makes
							// sure CheckFileInFolder and DownloadCode find the folder.
							Directory.CreateDirectory(downCodeDir);
							if (rdoLocal.Checked)
							{
								LoadGridLocal(downCodeDir);
								btnNext.Text = "Update Now";
							}
							else
							{
								// dsCopy is replaced by this fetch, and both LoadGridServer and a
								// later Download read it.
								dsCopy = new UpdateService().GetUpdate(SystemID);
								LoadGridServer();
								btnNext.Text = "Download";
							}
							break;
						case "SYSTEMUPDATE" :
							if (rdoLocal.Checked)
								LoadGridDllTemp();
							else
							{
								dsCopy = new UpdateService().GetUpdate(SystemID);
								BindGridData(dsCopy.Tables["SYSTEMUPDATE"],"SYSTEMUPDATE",true);
							}
							btnNext.Enabled = false;
							break;
						default :
							BindGridData(new DataTable(),"VIEWVERSION",false);
							btnNext.Enabled = false;
							break;
					}
					break;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void chkAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets every row's tick to match chkAll, which the update steps then read.
			foreach(UltraGridRow row in ugGrid.Rows)
				row.Cells["chkbox"].Value = chkAll.Checked;
		}

		/// <summary>
		/// Every grid gets the unbound tick column that the update steps read.
		/// </summary>
		private void ugGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// The default of false means a row is ticked only by the user or chkAll, and the
			// update steps compare the value with true.
			UltraGridColumn col = e.Layout.Bands[0].Columns.Add("chkbox","Update");
			col.DataType = typeof(bool);
			col.DefaultCellValue = false;
		}
	}
}
