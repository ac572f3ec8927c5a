/*
 * Windows Forms control subclasses that hold a b4p reference and their own name, so their events
 * can be routed to subs through b4p.CEnhancedObject. Each AddEvents passes a fixed list of event
 * names, and only events with a matching sub in b4p.htSubs get a handler. AddRunTimeEvent attaches
 * one named event to a given sub. CEnhancedForm also draws into a background bitmap the size of
 * the working area and records the first form shown as b4p.mainForm; closing that form calls
 * b4p.CloseProgram.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public interface IEnhancedControl
	{
		void AddRunTimeEvent(string eventName, string subName);
	}

	public class CEnhancedForm : Form, IEnhancedControl
	{
		public b4p b4p;
		/// <summary>
		/// The name must be set before AddEvents or AddRunTimeEvent runs, since it becomes the
		/// prefix of the sub key.
		/// </summary>
		public string name;
		public Graphics graphics;

		public CEnhancedForm(b4p b4p)
		{
			this.b4p = b4p;
			StartPosition = FormStartPosition.Manual;
			Bounds = Screen.PrimaryScreen.WorkingArea;
			// The bitmap takes its size from the Bounds set just above, so Bounds must be assigned
			// first; graphics keeps drawing onto this same image.
			BackgroundImage = new Bitmap(Width, Height);
			graphics = Graphics.FromImage(BackgroundImage);
		}

		public void drawImage(Graphics g, Image image, int x, int y, int width, int height)
		{
			g.DrawImage(image, x, y, width, height);
		}

		public void show()
		{
			// The first form is not made visible here; it is only recorded as both mainForm and
			// shownForm. Later forms are shown and brought to the front.
			if(b4p.mainForm == null)
				b4p.mainForm = b4p.shownForm = this;
			else
			{
				Show();
				BringToFront();
			}
		}

		public void close()
		{
			// Only the main form is actually closed; other forms are hidden so that show() can
			// display them again.
			if(this == b4p.mainForm)
				Close();
			else
				Hide();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// The base call comes first, so Closed subscribers run before b4p.CloseProgram is
			// called for the main form.
			if(this == b4p.mainForm)
				b4p.CloseProgram();
		}

		public void AddEvents()
		{
			// Its Basic4ppc events (Show, Close, keys and mouse) have no subs in this program.
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedPanel : Panel, IEnhancedControl
	{
		public b4p b4p;
		public string name;

		public CEnhancedPanel(b4p b4p)
		{
			this.b4p = b4p;
		}

		public void AddEvents()
		{
			// Its Basic4ppc events (mouse) have no subs in this program.
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedTextBox : TextBox, IEnhancedControl
	{
		public b4p b4p;
		public string name;

		public CEnhancedTextBox(b4p b4p)
		{
			this.b4p = b4p;
		}

		public bool multiline
		{
			get { return Multiline; }
			set { Multiline = value; }
		}

		public void AddEvents()
		{
			b4p.CEnhancedObject.AddEvents(this, name, "GotFocus", "LostFocus");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedLabel : Label
	{
		public b4p b4p;
		public string name;

		public CEnhancedLabel(b4p b4p)
		{
			this.b4p = b4p;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Replaces the base text drawing with word-wrapped text across the whole client area.
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
		}
	}

	public class CEnhancedButton : Button, IEnhancedControl
	{
		public b4p b4p;
		public string name;

		public CEnhancedButton(b4p b4p)
		{
			this.b4p = b4p;
		}

		public void AddEvents()
		{
			b4p.CEnhancedObject.AddEvents(this, name, "Click", "GotFocus", "LostFocus");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedCheckBox : CheckBox, IEnhancedControl
	{
		public b4p b4p;
		public string name;

		public CEnhancedCheckBox(b4p b4p)
		{
			this.b4p = b4p;
		}

		public void AddEvents()
		{
			b4p.CEnhancedObject.AddEvents(this, name, "Click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedNumUpDown : NumericUpDown, IEnhancedControl
	{
		public b4p b4p;
		public string name;

		public CEnhancedNumUpDown(b4p b4p)
		{
			this.b4p = b4p;
		}

		public void AddEvents()
		{
			b4p.CEnhancedObject.AddEvents(this, name, "ValueChanged");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedImage : PictureBox, IEnhancedControl
	{
		public b4p b4p;
		public string name;

		public CEnhancedImage(b4p b4p)
		{
			this.b4p = b4p;
		}

		public Bitmap MyBitmap
		{
			get { return (Bitmap)Image; }
			set { Image = value; }
		}

		public string MyImageMode
		{
			get { return "c" + SizeMode; }
			// Mode strings carry a one-character prefix: "cZoom" parses to
			// PictureBoxSizeMode.Zoom, and the getter adds "c" back, so get and set round-trip. A
			// suffix that is not a member name makes Enum.Parse throw.
			set { SizeMode = (PictureBoxSizeMode)Enum.Parse(typeof(PictureBoxSizeMode), value.Substring(1)); }
		}

		public void AddEvents()
		{
			b4p.CEnhancedObject.AddEvents(this, name, "Click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedImageButton : Control, IEnhancedControl
	{
		public b4p b4p;
		public string name;
		public string imageMode;

		public CEnhancedImageButton(b4p b4p)
		{
			this.b4p = b4p;
			// Without this style, Windows Forms rejects Color.Transparent as a BackColor, which
			// Transparent relies on.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public bool Transparent
		{
			get { return BackColor == Color.Transparent; }
			set
			{
				if(value)
					BackColor = Color.Transparent;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Only the text is painted, centered both horizontally and vertically.
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}

		public void AddEvents()
		{
			b4p.CEnhancedObject.AddEvents(this, name, "Click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedTimer : Timer, IEnhancedControl
	{
		public b4p b4p;
		public string name;

		public CEnhancedTimer(b4p b4p)
		{
			this.b4p = b4p;
		}

		public void AddEvents()
		{
			b4p.CEnhancedObject.AddEvents(this, name, "Tick");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	public class CEnhancedMenu : MenuItem, IEnhancedControl
	{
		public b4p b4p;
		public string name;

		public CEnhancedMenu(b4p b4p)
		{
			this.b4p = b4p;
		}

		public void AddToObject(string parent)
		{
			// The raw parent string is used as the key here. A form parent gets a MainMenu created
			// on first use; any other parent entry is cast to Menu, so the item nests under
			// another menu.
			Form form = b4p.htControls[parent] as Form;
			if(form != null && form.Menu == null)
				form.Menu = new MainMenu();
			((form == null) ? (Menu)b4p.htControls[parent] : form.Menu).MenuItems.Add(this);
		}

		public void AddEvents()
		{
			b4p.CEnhancedObject.AddEvents(this, name, "Click");
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}
}
