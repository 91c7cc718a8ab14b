// Stand-in for DevExpress.XtraEditors (DevExpress WinForms): form, editors, buttons, progress bar and repository
// items, built on System.Windows.Forms. Only the members that the module's forms use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class XtraForm : Form { }

	public class PanelControl : Panel, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }
	}

	public class SimpleButton : Button
	{
		public SimpleButton() { TextImageRelation = TextImageRelation.ImageBeforeText; }

		public object StyleController { get; set; }
	}

	/// <summary>
	/// Caja de texto; Text es el del TextBox interno, para que los enlaces a datos lo lean y escriban.
	/// </summary>
	public class TextEdit : UserControl
	{
		readonly TextBox box = new TextBox { Dock = DockStyle.Fill };

		public TextEdit()
		{
			Height = 20;
			Controls.Add(box);
			box.TextChanged += (s, e) => OnTextChanged(e);
		}

		[Bindable(true), Browsable(true)]
		public override string Text { get => box.Text; set => box.Text = value; }

		public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

		public object StyleController { get; set; }

		protected override void OnGotFocus(EventArgs e) => box.Focus();
	}

	/// <summary>
	/// Caja de texto con un botón a la derecha que lanza ButtonClick.
	/// </summary>
	public class ButtonEdit : TextEdit
	{
		public ButtonEdit()
		{
			var button = new Button { Text = "...", Dock = DockStyle.Right, Width = 24, Font = new Font(FontFamily.GenericSansSerif, 6f) };
			button.Click += (s, e) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(Properties.Buttons.Count > 0 ? Properties.Buttons[0] : null));
			Controls.Add(button);
		}

		public new RepositoryItemButtonEdit Properties { get; } = new RepositoryItemButtonEdit();

		public event ButtonPressedEventHandler ButtonClick;
	}

	/// <summary>
	/// Casilla de verificación.
	/// </summary>
	public class CheckEdit : CheckBox { }

	/// <summary>
	/// Barra de progreso; EditValue acepta enteros o texto numérico.
	/// </summary>
	public class ProgressBarControl : ProgressBar
	{
		public object EditValue
		{
			get => Value;
			set
			{
				Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value)));
				if (IsHandleCreated) Refresh();
			}
		}

		public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();

		public object MenuManager { get; set; }

		public object StyleController { get; set; }
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Ellipsis, Combo }

	public class EditorButton
	{
		public EditorButton() { }

		public EditorButton(ButtonPredefines kind) { Kind = kind; }

		public ButtonPredefines Kind { get; set; }
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }

		public EditorButton Button { get; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public bool AutoHeight { get; set; } = true;

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class RepositoryItemTextEdit : RepositoryItem { }

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		public List<EditorButton> Buttons { get; } = new List<EditorButton>();
	}

	public class RepositoryItemImageEdit : RepositoryItemButtonEdit { }

	public class RepositoryItemCheckEdit : RepositoryItem { }

	public class RepositoryItemPictureEdit : RepositoryItem { }

	public class RepositoryItemProgressBar : RepositoryItem
	{
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public bool ShowTitle { get; set; }
	}
}

// Espacio de nombres que los formularios importan sin usar ningún tipo.
namespace DevExpress.XtraDialogs
{
	internal static class NamespaceMarker { }
}
