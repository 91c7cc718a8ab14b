// Stand-in for DevExpress.Utils (DevExpress WinForms): enums, appearance, super tooltips and the image collection,
// built on System.Windows.Forms. Only the members that the module's forms use.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { Default, True, False }

	public enum HorzAlignment { Default, Near, Center, Far }

	public class AppearanceObject
	{
		public Color BackColor { get; set; }
		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();
	}

	public class AppearanceOptions
	{
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
	}

	public class BaseToolTipItem
	{
		public string Text { get; set; }
		public int LeftIndent { get; set; }
	}

	public class ToolTipItem : BaseToolTipItem { }

	public class ToolTipTitleItem : BaseToolTipItem { }

	public class SuperToolTip
	{
		public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
	}

	/// <summary>
	/// Tira de imágenes (una al lado de otra) tal como se guarda en el .resx: se crea desde el stream del archivo.
	/// </summary>
	public class ImageCollectionStreamer
	{
		public ImageCollectionStreamer(Stream stream)
		{
			using (Image img = Image.FromStream(stream)) Strip = new Bitmap(img);
		}

		public Bitmap Strip { get; }
	}

	/// <summary>
	/// Colección de imágenes de un mismo tamaño sobre un ImageList.
	/// </summary>
	public class ImageCollection : Component, ISupportInitialize
	{
		readonly ImageList list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
		ImageCollectionStreamer stream;

		public ImageCollection() { }

		public ImageCollection(IContainer container) { container.Add(this); }

		public ImageList.ImageCollection Images => list.Images;

		public Size ImageSize { get => list.ImageSize; set => list.ImageSize = value; }

		/// <summary>
		/// Corta la tira en imágenes del ancho de ImageSize.
		/// </summary>
		public ImageCollectionStreamer ImageStream
		{
			get => stream;
			set
			{
				stream = value;
				Images.Clear();
				Bitmap strip = value.Strip;
				for (int x = 0; x + ImageSize.Width <= strip.Width; x += ImageSize.Width)
					Images.Add(strip.Clone(new Rectangle(x, 0, ImageSize.Width, strip.Height), strip.PixelFormat));
			}
		}

		public void BeginInit() { }

		public void EndInit() { }
	}
}

// Espacio de nombres que los formularios importan sin usar ningún tipo.
namespace DevExpress.Utils.Win
{
	internal static class NamespaceMarker { }
}
