/*
 * Starts the program through a new b4p on its own STA thread and polls the open forms until its
 * main CEnhancedForm has a handle. It then gives tests the program's controls by name and runs
 * code on that thread through BeginInvoke. Console output goes to a StringWriter, which tests
 * search for lines written by the Hardware class. Dispose closes the main form if the thread still
 * runs and waits for it to end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

// Starts SmartLocker as its Main does, on a thread of its own, and drives it on that thread.
public class Locker : MarshalByRefObject, IDisposable
{
	public static string dir = Path.GetDirectoryName(new Uri(typeof(b4p).Assembly.CodeBase).LocalPath);
	public static string settings = Path.Combine(dir, "sett.dat");
	public b4p b4p;
	public CEnhancedForm main;
	public StringWriter console = new StringWriter();
	private Thread thread;

	public Locker() : this(false)
	{
	}

	public Locker(bool keepSettings)
	{
		// Without keepSettings, each run starts with no sett.dat.
		if(!keepSettings)
			File.Delete(settings);
		Console.SetOut(console);
		// Away from the time, which unlocks the screen when the pointer rests on it.
		Cursor.Position = Point.Empty;
		thread = new Thread(() => new b4p(new string[0]));
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		// 400 tries of 50 ms wait up to 20 seconds.
		for(int i = 0; main == null && i < 400; i++)
		{
			Thread.Sleep(50);
			main = (CEnhancedForm)Find(f => f is CEnhancedForm && f.IsHandleCreated && !f.IsDisposed);
		}
		Assert.NotNull(main);
		b4p = main.b4p;
	}

	public Control this[string name]
	{
		// Controls are keyed by their name with a leading underscore.
		get { return (Control)b4p.htControls["_" + name]; }
	}

	public object Get(string name)
	{
		return b4p.htControls["_" + name];
	}

	public void Do(MethodInvoker action)
	{
		Assert.True(main.BeginInvoke(action).AsyncWaitHandle.WaitOne(10000), "the program did not answer");
	}

	public void Run(string sub)
	{
		Do(delegate { ((b4p.del0)b4p.htSubs[sub])(); });
	}

	public void Click(string name)
	{
		Do(delegate { ((Button)this[name]).PerformClick(); });
	}

	public void Menu(string name)
	{
		Do(delegate { ((MenuItem)Get(name)).PerformClick(); });
	}

	// Runs the sub and answers the dialog that it opens with xdotool's commands, as a user's keys.
	public void Answer(string sub, params string[] keys)
	{
		// Not waited for, since the sub stays inside the modal dialog until the keys answer it.
		main.BeginInvoke((MethodInvoker)delegate { ((b4p.del0)b4p.htSubs[sub])(); });
		Form dialog = null;
		for(int i = 0; dialog == null && i < 200; i++)
		{
			Thread.Sleep(50);
			dialog = Find(f => f.Modal && f.Visible);
		}
		Assert.NotNull(dialog);
		Thread.Sleep(500);
		foreach(string key in keys)
			Keys(key);
	}

	public static void Keys(string keys)
	{
		System.Diagnostics.Process.Start("xdotool", keys).WaitForExit();
		Thread.Sleep(300);
	}

	public Form Find(Predicate<Form> match)
	{
		try
		{
			// OpenForms can change while the program thread opens or closes forms; the exception
			// then counts as no match, and callers poll again.
			foreach(Form f in Application.OpenForms)
				if(match(f))
					return f;
		}
		catch(InvalidOperationException)
		{
		}
		return null;
	}

	public Color Pixel(int x, int y)
	{
		return ((Bitmap)main.BackgroundImage).GetPixel(x, y);
	}

	public bool Ended()
	{
		return thread.Join(10000);
	}

	public void Dispose()
	{
		if(thread.IsAlive)
			main.BeginInvoke((MethodInvoker)delegate { main.Close(); });
		thread.Join(10000);
	}
}
