namespace DllUpdate
{
	partial class frmRAUpdateManager
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.tabWizard = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.tpOption = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tpGrid = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tpFinish = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grpOption = new System.Windows.Forms.GroupBox();
			this.rdoCodeUpdate = new System.Windows.Forms.RadioButton();
			this.rdoSystemUpdate = new System.Windows.Forms.RadioButton();
			this.rdoViewVersion = new System.Windows.Forms.RadioButton();
			this.grpSource = new System.Windows.Forms.GroupBox();
			this.rdoServer = new System.Windows.Forms.RadioButton();
			this.rdoLocal = new System.Windows.Forms.RadioButton();
			this.lbFolder = new System.Windows.Forms.Label();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.chkForceUpdate = new System.Windows.Forms.CheckBox();
			this.chkAll = new System.Windows.Forms.CheckBox();
			this.ugGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.lbWait = new System.Windows.Forms.Label();
			this.lbFinish = new System.Windows.Forms.Label();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.ugGrid)).BeginInit();
			this.tabWizard.SuspendLayout();
			this.tpOption.SuspendLayout();
			this.tpGrid.SuspendLayout();
			this.tpFinish.SuspendLayout();
			this.grpOption.SuspendLayout();
			this.grpSource.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabWizard
			// 
			this.tabWizard.Controls.Add(this.tpOption);
			this.tabWizard.Controls.Add(this.tpGrid);
			this.tabWizard.Controls.Add(this.tpFinish);
			this.tabWizard.Location = new System.Drawing.Point(0, 0);
			this.tabWizard.Name = "tabWizard";
			this.tabWizard.Size = new System.Drawing.Size(600, 330);
			this.tabWizard.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			ultraTab1.TabPage = this.tpOption;
			ultraTab1.Text = "Option";
			ultraTab2.TabPage = this.tpGrid;
			ultraTab2.Text = "Update";
			ultraTab3.TabPage = this.tpFinish;
			ultraTab3.Text = "Finish";
			this.tabWizard.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
			ultraTab1,
			ultraTab2,
			ultraTab3});
			// 
			// tpOption
			// 
			this.tpOption.Controls.Add(this.grpOption);
			this.tpOption.Controls.Add(this.grpSource);
			this.tpOption.Controls.Add(this.lbFolder);
			this.tpOption.Controls.Add(this.txtFolder);
			this.tpOption.Controls.Add(this.chkForceUpdate);
			this.tpOption.Name = "tpOption";
			// 
			// grpOption
			// 
			this.grpOption.Controls.Add(this.rdoCodeUpdate);
			this.grpOption.Controls.Add(this.rdoSystemUpdate);
			this.grpOption.Controls.Add(this.rdoViewVersion);
			this.grpOption.Location = new System.Drawing.Point(16, 16);
			this.grpOption.Name = "grpOption";
			this.grpOption.Size = new System.Drawing.Size(260, 110);
			this.grpOption.TabStop = false;
			this.grpOption.Text = "Update";
			// 
			// rdoCodeUpdate
			// 
			this.rdoCodeUpdate.Checked = true;
			this.rdoCodeUpdate.Location = new System.Drawing.Point(16, 22);
			this.rdoCodeUpdate.Name = "rdoCodeUpdate";
			this.rdoCodeUpdate.Size = new System.Drawing.Size(220, 24);
			this.rdoCodeUpdate.TabStop = true;
			this.rdoCodeUpdate.Text = "Code update";
			// 
			// rdoSystemUpdate
			// 
			this.rdoSystemUpdate.Location = new System.Drawing.Point(16, 50);
			this.rdoSystemUpdate.Name = "rdoSystemUpdate";
			this.rdoSystemUpdate.Size = new System.Drawing.Size(220, 24);
			this.rdoSystemUpdate.Text = "System update";
			// 
			// rdoViewVersion
			// 
			this.rdoViewVersion.Location = new System.Drawing.Point(16, 78);
			this.rdoViewVersion.Name = "rdoViewVersion";
			this.rdoViewVersion.Size = new System.Drawing.Size(220, 24);
			this.rdoViewVersion.Text = "View version";
			// 
			// grpSource
			// 
			this.grpSource.Controls.Add(this.rdoServer);
			this.grpSource.Controls.Add(this.rdoLocal);
			this.grpSource.Location = new System.Drawing.Point(300, 16);
			this.grpSource.Name = "grpSource";
			this.grpSource.Size = new System.Drawing.Size(270, 110);
			this.grpSource.TabStop = false;
			this.grpSource.Text = "Source";
			// 
			// rdoServer
			// 
			this.rdoServer.Checked = true;
			this.rdoServer.Location = new System.Drawing.Point(16, 22);
			this.rdoServer.Name = "rdoServer";
			this.rdoServer.Size = new System.Drawing.Size(230, 24);
			this.rdoServer.TabStop = true;
			this.rdoServer.Text = "Update server";
			// 
			// rdoLocal
			// 
			this.rdoLocal.Location = new System.Drawing.Point(16, 50);
			this.rdoLocal.Name = "rdoLocal";
			this.rdoLocal.Size = new System.Drawing.Size(230, 24);
			this.rdoLocal.Text = "Local folder";
			// 
			// lbFolder
			// 
			this.lbFolder.Location = new System.Drawing.Point(16, 142);
			this.lbFolder.Name = "lbFolder";
			this.lbFolder.Size = new System.Drawing.Size(60, 20);
			this.lbFolder.Text = "Folder:";
			// 
			// txtFolder
			// 
			this.txtFolder.Location = new System.Drawing.Point(80, 140);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.Size = new System.Drawing.Size(490, 20);
			// 
			// chkForceUpdate
			// 
			this.chkForceUpdate.Location = new System.Drawing.Point(16, 176);
			this.chkForceUpdate.Name = "chkForceUpdate";
			this.chkForceUpdate.Size = new System.Drawing.Size(200, 24);
			this.chkForceUpdate.Text = "Force update";
			// 
			// tpGrid
			// 
			this.tpGrid.Controls.Add(this.chkAll);
			this.tpGrid.Controls.Add(this.ugGrid);
			this.tpGrid.Controls.Add(this.lbWait);
			this.tpGrid.Name = "tpGrid";
			// 
			// chkAll
			// 
			this.chkAll.Location = new System.Drawing.Point(8, 6);
			this.chkAll.Name = "chkAll";
			this.chkAll.Size = new System.Drawing.Size(120, 22);
			this.chkAll.Text = "Select all";
			this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
			// 
			// ugGrid
			// 
			this.ugGrid.Location = new System.Drawing.Point(8, 58);
			this.ugGrid.Name = "ugGrid";
			this.ugGrid.Size = new System.Drawing.Size(576, 216);
			this.ugGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugGrid_InitializeLayout);
			// 
			// lbWait
			// 
			this.lbWait.Location = new System.Drawing.Point(8, 280);
			this.lbWait.Name = "lbWait";
			this.lbWait.Size = new System.Drawing.Size(300, 20);
			this.lbWait.Text = "Please wait...";
			this.lbWait.Visible = false;
			// 
			// tpFinish
			// 
			this.tpFinish.Controls.Add(this.lbFinish);
			this.tpFinish.Name = "tpFinish";
			// 
			// lbFinish
			// 
			this.lbFinish.Location = new System.Drawing.Point(16, 16);
			this.lbFinish.Name = "lbFinish";
			this.lbFinish.Size = new System.Drawing.Size(400, 20);
			this.lbFinish.Text = "The update is finished.";
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(400, 340);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(90, 28);
			this.btnNext.Text = "Next >";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(498, 340);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 28);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmRAUpdateManager
			// 
			this.ClientSize = new System.Drawing.Size(600, 380);
			this.Controls.Add(this.tabWizard);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmRAUpdateManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RA Update Manager";
			((System.ComponentModel.ISupportInitialize)(this.ugGrid)).EndInit();
			this.tabWizard.ResumeLayout(false);
			this.tpOption.ResumeLayout(false);
			this.tpOption.PerformLayout();
			this.tpGrid.ResumeLayout(false);
			this.tpFinish.ResumeLayout(false);
			this.grpOption.ResumeLayout(false);
			this.grpSource.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabWizard;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpOption;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpGrid;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tpFinish;
		private System.Windows.Forms.GroupBox grpOption;
		private System.Windows.Forms.RadioButton rdoCodeUpdate;
		private System.Windows.Forms.RadioButton rdoSystemUpdate;
		private System.Windows.Forms.RadioButton rdoViewVersion;
		private System.Windows.Forms.GroupBox grpSource;
		private System.Windows.Forms.RadioButton rdoServer;
		private System.Windows.Forms.RadioButton rdoLocal;
		private System.Windows.Forms.Label lbFolder;
		private System.Windows.Forms.TextBox txtFolder;
		private System.Windows.Forms.CheckBox chkForceUpdate;
		private System.Windows.Forms.CheckBox chkAll;
		private Infragistics.Win.UltraWinGrid.UltraGrid ugGrid;
		private System.Windows.Forms.Label lbWait;
		private System.Windows.Forms.Label lbFinish;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnCancel;
	}
}
