// Stand-in for the FormLib library of Basic4ppc: a form's minimize box and full screen mode.
using System.Windows.Forms;

namespace FormLib
{
	public class FormLib
	{
		private Form form;

		public FormLib(Form form, Dbasic.b4p b4p)
		{
			this.form = form;
		}

		public bool MinimizeBox
		{
			get { return form.MinimizeBox; }
			set { form.MinimizeBox = value; }
		}

		public void FullScreen(bool full)
		{
			if(full)
			{
				form.MaximizeBox = false;
				form.ControlBox = false;
				form.FormBorderStyle = FormBorderStyle.None;
				form.Menu = null;
				form.WindowState = FormWindowState.Maximized;
				form.Bounds = Screen.PrimaryScreen.Bounds;
			}
		}
	}
}
