// Stand-in for LORVAVEX.PROCNASA.Controls.CTRL_LoadingSplash (the maker's "please wait" overlay): a framed label
// centered over the owner form.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace LORVAVEX.PROCNASA.Controls
{
	public class CTRL_LoadingSplash
	{
		public enum eLoadingType { DotsLineBackgroundColorAlpha }

		readonly Form owner;
		readonly Label panel;

		public CTRL_LoadingSplash(Form owner, eLoadingType loadingType, HorzAlignment alignment)
		{
			this.owner = owner;
			panel = new Label
			{
				AutoSize = false,
				Size = new Size(320, 70),
				BorderStyle = BorderStyle.FixedSingle,
				BackColor = Color.WhiteSmoke,
				TextAlign = alignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft,
				Visible = false
			};
			owner.Controls.Add(panel);
		}

		public void Show(string caption, string text)
		{
			panel.Text = caption + Environment.NewLine + text;
			panel.Location = new Point((owner.ClientSize.Width - panel.Width) / 2, (owner.ClientSize.Height - panel.Height) / 2);
			panel.Visible = true;
			panel.BringToFront();
		}

		public void Hide() => panel.Visible = false;
	}
}
