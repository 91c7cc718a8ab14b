// Stand-in for DevExpress.XtraLayout (DevExpress WinForms): a layout control that places each item's control with
// its caption, built on System.Windows.Forms. Only the members that the module's forms use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
	public class OptionsView
	{
		public bool UseDefaultDragAndDropRendering { get; set; }
	}

	/// <summary>
	/// Coloca los elementos del grupo raíz en sus posiciones de diseño: el ancho se escala al del control y el
	/// elemento más alto toma el alto sobrante. Si ningún elemento tiene posición, se apilan en orden.
	/// </summary>
	public class LayoutControl : Control, ISupportInitialize
	{
		public LayoutControlGroup Root { get; set; }

		public OptionsView OptionsView { get; } = new OptionsView();

		public void BeginInit() { }

		public void EndInit() => PerformLayout();

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			if (Root == null || Root.Items.Count == 0) return;

			List<BaseLayoutItem> items = Root.Items;
			bool stack = items.All(i => i.Location.IsEmpty);
			var rects = new List<Rectangle>();
			int y = 0;
			foreach (BaseLayoutItem item in items)
			{
				// Apilados: ancho 1 para que la escala les dé todo el ancho.
				rects.Add(stack ? new Rectangle(0, y, 1, item.Size.Height) : new Rectangle(item.Location, item.Size));
				y += item.Size.Height;
			}
			float sx = (Width - 20f) / Math.Max(1, rects.Max(r => r.Right));
			int dy = Height - 20 - rects.Max(r => r.Bottom);
			Rectangle tallest = rects.OrderByDescending(r => r.Height).First();
			// Los títulos visibles comparten un mismo ancho, para alinear los editores.
			int textWidth = items.OfType<LayoutControlItem>().Where(i => i.ShowsText).Select(i => TextRenderer.MeasureText(i.Text, Font).Width).DefaultIfEmpty(0).Max();

			for (int k = 0; k < items.Count; k++)
			{
				Rectangle r = rects[k];
				int top = r.Y + (r.Y > tallest.Y ? dy : 0);
				int height = r.Height + (r == tallest ? dy : 0);
				int left = (int)(r.X * sx);
				items[k].Arrange(this, new Rectangle(10 + left, 10 + top, (int)(r.Right * sx) - left, Math.Max(0, height)), textWidth);
			}
		}
	}

	public class BaseLayoutItem : Component, ISupportInitialize
	{
		string text = "";
		Label label;

		public string Name { get; set; }
		public string CustomizationFormText { get; set; }
		public Point Location { get; set; }
		public Size Size { get; set; } = new Size(100, 24);
		public Size TextSize { get; set; }
		public int TextToControlDistance { get; set; } = 5;
		public bool TextVisible { get; set; } = true;

		public string Text
		{
			get => text;
			set
			{
				text = value;
				if (label != null) label.Text = value;
			}
		}

		public void BeginInit() { }

		public void EndInit() { }

		/// <summary>
		/// Etiqueta del título dentro del LayoutControl, creada la primera vez.
		/// </summary>
		protected Label GetLabel(LayoutControl owner)
		{
			if (label == null)
			{
				label = new Label { Text = text, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
				owner.Controls.Add(label);
			}
			return label;
		}

		internal virtual void Arrange(LayoutControl owner, Rectangle bounds, int textWidth) { }
	}

	public class LayoutControlGroup : BaseLayoutItem
	{
		public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
		public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
		public bool GroupBordersVisible { get; set; } = true;
	}

	public class LayoutControlItem : BaseLayoutItem
	{
		public Control Control { get; set; }

		internal bool ShowsText => TextVisible && !string.IsNullOrEmpty(Text);

		internal override void Arrange(LayoutControl owner, Rectangle bounds, int textWidth)
		{
			int x = bounds.X;
			if (ShowsText)
			{
				GetLabel(owner).Bounds = new Rectangle(x, bounds.Y, textWidth, bounds.Height);
				x += textWidth + TextToControlDistance;
			}
			if (Control != null) Control.Bounds = new Rectangle(x, bounds.Y + 2, bounds.Right - x, bounds.Height - 4);
		}
	}

	public class SimpleLabelItem : BaseLayoutItem
	{
		public bool AllowHotTrack { get; set; }
		public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();

		internal override void Arrange(LayoutControl owner, Rectangle bounds, int textWidth)
		{
			Label label = GetLabel(owner);
			label.Bounds = bounds;
			label.TextAlign = AppearanceItemCaption.TextOptions.HAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
		}
	}
}
