// Stand-in for DevExpress.XtraGrid (DevExpress WinForms): a grid that shows and edits its DataSource through the
// main view's visible columns, built on a System.Windows.Forms DataGridView. Only the members that the module's
// forms use.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public class GridControl : Control, ISupportInitialize
	{
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false };
		object dataSource;

		public GridControl() { Controls.Add(grid); }

		public BaseView MainView { get; set; }
		public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();

		public object DataSource
		{
			get => dataSource;
			set
			{
				dataSource = value;
				Bind();
			}
		}

		public void BeginInit() { }

		public void EndInit() => Bind();

		/// <summary>
		/// Una columna por columna visible de la vista principal, en orden de VisibleIndex; casillas para las
		/// columnas con RepositoryItemCheckEdit.
		/// </summary>
		void Bind()
		{
			grid.DataSource = null;
			grid.Columns.Clear();
			if (MainView is GridView view)
			{
				foreach (GridColumn column in view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
				{
					DataGridViewColumn col = column.ColumnEdit is RepositoryItemCheckEdit ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					col.DataPropertyName = column.FieldName;
					col.HeaderText = string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption;
					col.Width = column.Width;
					grid.Columns.Add(col);
				}
				// Top and Bottom both leave DataGridView's new row at the bottom, unlike
				// DevExpress, where Top puts the new-item row above the data.
				grid.AllowUserToAddRows = view.OptionsView.NewItemRowPosition != NewItemRowPosition.None;
			}
			grid.DataSource = dataSource;
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public GridControl GridControl { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum NewItemRowPosition { None, Top, Bottom }

	public class GridOptionsView
	{
		public NewItemRowPosition NewItemRowPosition { get; set; }
		/// <summary>
		/// This value is only stored and no group panel is drawn here, unlike DevExpress, where
		/// true shows the panel above the column headers.
		/// </summary>
		public bool ShowGroupPanel { get; set; } = true;
		public bool ShowDetailButtons { get; set; } = true;
	}

	public class GridView : BaseView
	{
		public List<GridColumn> Columns { get; } = new List<GridColumn>();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public Rectangle CustomizationFormBounds { get; set; }
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn
	{
		public string Name { get; set; }
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public int Width { get; set; } = 75;
	}
}
