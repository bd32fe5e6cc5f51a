// Stand-in for Infragistics' UltraWinGrid, a commercial grid that no registry serves: an UltraGrid
// over WinForms' DataGridView with only the members that the form calls, under Infragistics' names.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Setting ActivateOnly or Disabled makes the column read-only and reads back as NoEdit in this
	/// stub, unlike the real grid, whose CellActivation keeps the value it was given.
	/// </summary>
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
		public UltraGridLayout Layout { get; private set; }
	}

	public class UltraGrid : DataGridView
	{
		private object dataSource;
		private readonly List<UltraGridColumn> unbound = new List<UltraGridColumn>();

		public event InitializeLayoutEventHandler InitializeLayout;

		public UltraGrid()
		{
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			DisplayLayout = new UltraGridLayout(this);
			// A ticked check box is a value at once, as in the real grid, not when the cell is left.
			CurrentCellDirtyStateChanged += delegate { if (IsCurrentCellDirty) CommitEdit(DataGridViewDataErrorContexts.Commit); };
		}

		public UltraGridLayout DisplayLayout { get; private set; }

		/// <summary>Binds at once; a DataSet shows its first table.</summary>
		public new object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; DataBind(); }
		}

		/// <summary>
		/// Each read builds a new List of wrappers over the rows shown at that moment, unlike the
		/// real grid, whose Rows is a RowsCollection.
		/// </summary>
		public new List<UltraGridRow> Rows
		{
			get
			{
				List<UltraGridRow> rows = new List<UltraGridRow>();
				foreach (DataGridViewRow row in base.Rows)
					rows.Add(new UltraGridRow(row));
				return rows;
			}
		}

		/// <summary>Binds the data source anew, then lets InitializeLayout add unbound columns.</summary>
		public void DataBind()
		{
			DataSet ds = dataSource as DataSet;
			base.DataSource = null;
			Columns.Clear();
			base.DataSource = ds == null ? dataSource : ds.Tables.Count > 0 ? ds.Tables[0] : null;
			unbound.Clear();
			if (InitializeLayout != null)
				InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
			foreach (UltraGridColumn col in unbound)
			{
				Columns.Insert(0, col.Column);
				foreach (DataGridViewRow row in base.Rows)
					row.Cells[col.Column.Index].Value = col.DefaultCellValue;
			}
		}

		internal void AddUnbound(UltraGridColumn col) { unbound.Add(col); }
	}

	public class UltraGridLayout
	{
		internal UltraGridLayout(UltraGrid grid) { Bands = new UltraGridBand[] { new UltraGridBand(grid) }; }
		public UltraGridBand[] Bands { get; private set; }
	}

	public class UltraGridBand
	{
		internal UltraGridBand(UltraGrid grid) { Columns = new ColumnsCollection(grid); }
		public ColumnsCollection Columns { get; private set; }
	}

	public class ColumnsCollection
	{
		private readonly UltraGrid grid;
		internal ColumnsCollection(UltraGrid grid) { this.grid = grid; }

		public UltraGridColumn this[string key]
		{
			get { return new UltraGridColumn(grid.Columns[key]); }
		}

		/// <summary>An unbound column; it joins the grid once InitializeLayout returns.</summary>
		public UltraGridColumn Add(string key, string caption)
		{
			DataGridViewColumn col = new DataGridViewColumn(new DataGridViewTextBoxCell());
			col.Name = key;
			col.HeaderText = caption;
			UltraGridColumn ugCol = new UltraGridColumn(col);
			grid.AddUnbound(ugCol);
			return ugCol;
		}
	}

	public class UltraGridColumn
	{
		internal readonly DataGridViewColumn Column;
		internal UltraGridColumn(DataGridViewColumn column) { Column = column; }

		public Type DataType
		{
			get { return Column.ValueType; }
			set
			{
				if (value == typeof(bool))
					Column.CellTemplate = new DataGridViewCheckBoxCell();
				Column.ValueType = value;
			}
		}

		public object DefaultCellValue { get; set; }

		public Activation CellActivation
		{
			get { return Column.ReadOnly ? Activation.NoEdit : Activation.AllowEdit; }
			set { Column.ReadOnly = value != Activation.AllowEdit; }
		}
	}

	public class UltraGridRow
	{
		internal UltraGridRow(DataGridViewRow row) { Cells = new CellsCollection(row); }
		public CellsCollection Cells { get; private set; }
	}

	public class CellsCollection
	{
		private readonly DataGridViewRow row;
		internal CellsCollection(DataGridViewRow row) { this.row = row; }

		public UltraGridCell this[string key]
		{
			get { return new UltraGridCell(row.Cells[key]); }
		}

		public bool Exists(string key) { return row.DataGridView.Columns.Contains(key); }
	}

	public class UltraGridCell
	{
		private readonly DataGridViewCell cell;
		internal UltraGridCell(DataGridViewCell cell) { this.cell = cell; }

		public object Value
		{
			get { return cell.Value; }
			set { cell.Value = value; }
		}
	}
}
