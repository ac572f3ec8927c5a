/*
 * Runtime helpers that find controls and subs in the b4p instance's tables and connect .NET events
 * to those subs. Controls are keyed in b4p.htControls as "_" plus the lowercased name, and subs
 * are keyed in b4p.htSubs as control name, "_" and lowercased event name. CEnhancedObject builds
 * these keys and calls the stored b4p.del0 delegates, and Other works on the same control table.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;

namespace Dbasic
{
	public class CEnhancedObject
	{
		public Hashtable htShemotAzamim = new Hashtable();
		private b4p b4p;

		public CEnhancedObject(b4p b4p)
		{
			this.b4p = b4p;
		}

		public object GetControlStringOrRef(string name)
		{
			// For example, "Btn1" is looked up as "_btn1" using b4p.cul. If no control is found,
			// the name string itself is returned, so callers get either the control object or the
			// plain name.
			object cntrl = b4p.htControls["_" + name.ToLower(b4p.cul)];
			return (cntrl == null) ? name : cntrl;
		}

		public void AddEvents(object obj, string name, params string[] eventNames)
		{
			foreach(string eventName in eventNames)
			{
				// Only the event part is lowercased here, so the name must already match the case
				// used for keys in htSubs.
				string subName = name + "_" + eventName.ToLower(b4p.cul);
				if(b4p.htSubs.Contains(subName))
					AddRunTimeEvent(obj, name, eventName, subName);
			}
		}

		public void AddRunTimeEvent(object obj, string name, string eventName, string subName)
		{
			EventInfo ei = obj.GetType().GetEvent(eventName);
			// The handler ignores sender and arguments and calls the parameterless sub each time
			// the event fires.
			EventHandler handler = delegate(object sender, EventArgs e)
			{
				((b4p.del0)b4p.htSubs[subName])();
			};
			ei.AddEventHandler(obj, handler);
		}

		public void MetapelEruim(object sender, EventArgs e)
		{
			// The sub key joins the name stored for sender in htShemotAzamim with the first event
			// its type reports, lowercased.
			string subName = htShemotAzamim[sender] + "_" + sender.GetType().GetEvents()[0].Name.ToLower(b4p.cul);
			if(b4p.htSubs.Contains(subName))
				((b4p.del0)b4p.htSubs[subName])();
		}
	}

	public class Other
	{
		private b4p b4p;

		public Other(b4p b4p)
		{
			this.b4p = b4p;
		}

		public Bitmap GetBitmapFromString(string file)
		{
			return new Bitmap(new MemoryStream(File.ReadAllBytes(file)));
		}

		public Bitmap GetBitmapFromString(Bitmap bitmap)
		{
			return bitmap;
		}

		public void Shell(string file, string args)
		{
			System.Diagnostics.Process.Start(file, args);
		}

		public string[] GetControls(string parent)
		{
			string[] names = new string[b4p.htControls.Count];
			b4p.htControls.Keys.CopyTo(names, 0);
			for(int i = 0; i < names.Length; i++)
				names[i] = names[i].Substring(1);
			return names;
		}

		public string ControlType(string name)
		{
			return b4p.CEnhancedObject.GetControlStringOrRef(name).GetType().Name.Replace("CEnhanced", "");
		}
	}

	public interface IStream
	{
		void Close();
	}

	public class CStreamWriter : StreamWriter, IStream
	{
		public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding)
		{
		}
	}

	public class CStreamReader : StreamReader, IStream
	{
		public CStreamReader(string path, Encoding encoding) : base(path, encoding)
		{
		}
	}

	public class CCompareNumbers
	{
	}
}
