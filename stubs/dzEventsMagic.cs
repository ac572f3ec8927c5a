// Stand-in for the dzEventsMagic library: catches chosen window messages of a control, keeps their lParam
// and raises MagicEvent; with swallow set the message goes no further.
using System;
using System.Collections;
using System.Windows.Forms;

namespace dzEventsMagic
{
	public class dzEventsMagic : IMessageFilter
	{
		public event EventHandler MagicEvent;
		public int lParam;
		private Control control;
		private bool swallow;
		private ArrayList messages = new ArrayList();

		public dzEventsMagic(object control, bool swallow)
		{
			this.control = (Control)control;
			this.swallow = swallow;
			Application.AddMessageFilter(this);
		}

		public void Hook(uint message)
		{
			messages.Add((int)message);
		}

		public bool PreFilterMessage(ref Message m)
		{
			if(!control.IsHandleCreated || m.HWnd != control.Handle || !messages.Contains(m.Msg))
				return false;
			lParam = (int)m.LParam.ToInt64();
			MagicEvent(this, EventArgs.Empty);
			return swallow;
		}
	}
}
