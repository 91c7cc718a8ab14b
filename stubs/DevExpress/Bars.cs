// Stand-in for DevExpress.XtraBars and DevExpress.XtraBars.Ribbon (DevExpress WinForms): bar items and a ribbon that
// shows its pages' items as buttons, built on System.Windows.Forms. Only the members that the module's forms use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item) { Item = item; }

		public BarItem Item { get; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class BarItemImageOptions
	{
		int largeImageIndex = -1;
		internal Action Changed;

		public Image Image { get; set; }
		public Image LargeImage { get; set; }

		public int LargeImageIndex
		{
			get => largeImageIndex;
			set
			{
				largeImageIndex = value;
				Changed?.Invoke();
			}
		}
	}

	public class BarItem : Component
	{
		string caption;
		bool enabled = true;

		public BarItem() { ImageOptions.Changed = () => Changed?.Invoke(this, EventArgs.Empty); }

		public int Id { get; set; }
		public string Name { get; set; }
		public SuperToolTip SuperTip { get; set; }
		public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

		public string Caption
		{
			get => caption;
			set
			{
				caption = value;
				Changed?.Invoke(this, EventArgs.Empty);
			}
		}

		public int LargeImageIndex { get => ImageOptions.LargeImageIndex; set => ImageOptions.LargeImageIndex = value; }

		public bool Enabled
		{
			get => enabled;
			set
			{
				enabled = value;
				Changed?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Se lanza al cambiar el título o la imagen, para que quien lo muestra se actualice.
		/// </summary>
		public event EventHandler Changed;

		public event ItemClickEventHandler ItemClick;

		public void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
	}

	public class BarButtonItem : BarItem { }

	public class BarStaticItem : BarItem { }
}

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonPageGroup
	{
		public string Name { get; set; }
		public string Text { get; set; }
		public List<BarItem> ItemLinks { get; } = new List<BarItem>();
	}

	public class RibbonPage
	{
		public string Name { get; set; }
		public string Text { get; set; }
		public List<RibbonPageGroup> Groups { get; } = new List<RibbonPageGroup>();
	}

	public class RibbonToolbar
	{
		/// <summary>
		/// This value is only stored, because this stub draws no Quick Access Toolbar; in
		/// DevExpress it shows or hides that toolbar's customize button.
		/// </summary>
		public bool ShowCustomizeItem { get; set; }
	}

	/// <summary>
	/// Una pestaña por página y, dentro, un recuadro por grupo con un botón grande por elemento.
	/// </summary>
	public class RibbonControl : Control, ISupportInitialize
	{
		readonly ToolTip toolTip = new ToolTip();

		public RibbonControl()
		{
			Dock = DockStyle.Top;
			Height = 130;
		}

		public BarItem ExpandCollapseItem { get; } = new BarItem();
		public List<BarItem> Items { get; } = new List<BarItem>();
		public List<RibbonPage> Pages { get; } = new List<RibbonPage>();
		public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
		public ImageCollection LargeImages { get; set; }
		public int MaxItemId { get; set; }
		public RibbonToolbar Toolbar { get; } = new RibbonToolbar();

		public void BeginInit() { }

		/// <summary>
		/// Builds the tabs and buttons once, from the Pages present at this call, so pages, groups
		/// or items added later are not shown; the DevExpress ribbon updates its display as they
		/// change.
		/// </summary>
		public void EndInit()
		{
			Controls.Clear();
			var tabs = new TabControl { Dock = DockStyle.Fill };
			foreach (RibbonPage page in Pages)
			{
				var tab = new TabPage(page.Text);
				int x = 3;
				foreach (RibbonPageGroup group in page.Groups)
				{
					var box = new GroupBox { Text = group.Text, Location = new Point(x, 0), Size = new Size(8 + 84 * group.ItemLinks.Count, 96) };
					for (int i = 0; i < group.ItemLinks.Count; i++) box.Controls.Add(CreateButton(group.ItemLinks[i], new Point(4 + 84 * i, 16)));
					tab.Controls.Add(box);
					x += box.Width + 3;
				}
				tabs.TabPages.Add(tab);
			}
			Controls.Add(tabs);
		}

		Button CreateButton(BarItem item, Point location)
		{
			var button = new Button { Location = location, Size = new Size(80, 74), TextImageRelation = TextImageRelation.ImageAboveText };
			void Show()
			{
				button.Text = item.Caption;
				button.Enabled = item.Enabled;
				button.Image = LargeImages != null && item.LargeImageIndex >= 0 && item.LargeImageIndex < LargeImages.Images.Count ? LargeImages.Images[item.LargeImageIndex] : item.ImageOptions.LargeImage;
			}
			Show();
			item.Changed += (s, e) => Show();
			button.Click += (s, e) => item.PerformClick();
			if (item.SuperTip != null) toolTip.SetToolTip(button, string.Join(Environment.NewLine, item.SuperTip.Items.Select(t => t.Text)));
			return button;
		}
	}
}
