/*
 * xUnit tests that drive SmartLocker through Locker. Each test starts the program on its own
 * thread, clicks buttons, picks menu items, runs subs by name or answers dialogs with xdotool
 * keys. It then checks controls, the form, pixels of the background bitmap, the settings file and
 * the console lines. Parallel runs are turned off because every Locker shares the settings file,
 * the console and the mouse pointer. One test runs the program in a second AppDomain on a 480x640
 * Xvfb display, and another runs the executable under mono with a minutes argument.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmartLockerTests
{
	/// <summary>
	/// Writes a 20x20 PNG of one color to the temp folder and returns its path; the name comes from
	/// the color's name, so each color reuses one file.
	/// </summary>
	static string Picture(Color color)
	{
		string file = Path.Combine(Path.GetTempPath(), "smartlocker-" + color.Name + ".png");
		using(Bitmap bitmap = new Bitmap(20, 20))
		{
			using(Graphics g = Graphics.FromImage(bitmap))
				g.Clear(color);
			bitmap.Save(file);
		}
		return file;
	}

	/// <summary>
	/// Text is read as a regular expression and matched against everything written to the console
	/// since the Locker began.
	/// </summary>
	static int Count(Locker locker, string text)
	{
		return Regex.Matches(locker.console.ToString(), text).Count;
	}

	/// <summary>
	/// One click on butt starts the lock, and the enabled twake timer is what these tests take as
	/// locked.
	/// </summary>
	static void Lock(Locker locker)
	{
		locker.Click("butt");
		Assert.True(((Timer)locker.Get("twake")).Enabled);
	}

	[Fact]
	public void StartShowsTheWindowAndWritesTheSettings()
	{
		using(Locker locker = new Locker())
		{
			Assert.Equal("Locker", locker.main.Text);
			Assert.Equal(Screen.PrimaryScreen.Bounds, locker.main.Bounds);
			Assert.Equal("Интервал засыпания(мин.):", locker["l1"].Text);
			Assert.Equal(5m, ((NumericUpDown)locker["waketime"]).Value);
			Assert.Equal(100m, ((NumericUpDown)locker["waketime"]).Maximum);
			Assert.Equal("Держать подсветку", locker["backlight"].Text);
			Assert.Equal("Запустить", locker["butt"].Text);
			Assert.Equal("Запустить и Выкл. экран", locker["butt2"].Text);
			Menu menu = locker.main.Menu;
			Assert.Equal("Выход Меню", menu.MenuItems[0].Text + " " + menu.MenuItems[1].Text);
			Assert.Equal("Настройки О программе", menu.MenuItems[1].MenuItems[0].Text + " " + menu.MenuItems[1].MenuItems[1].Text);
			// Defaults written at start: the picture path joined with a backslash, then th 320 and
			// tw 240, which match the preview bitmap's 240-wide, 320-high size.
			Assert.Equal(new string[] { Locker.dir + "\\fon.jpg", "320", "240" }, File.ReadAllLines(Locker.settings));
			Assert.Equal(new Size(240, 320), ((CEnhancedImage)locker["imgprev"]).MyBitmap.Size);
		}
	}

	[Fact]
	public void LargeScreenDoublesTheControls()
	{
		// -displayfd 1 makes Xvfb print the display number it picked on standard output, which is
		// read below; -terminate ends it when its last client leaves.
		Process xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -terminate -screen 0 480x640x24") { UseShellExecute = false, RedirectStandardOutput = true });
		string display = Environment.GetEnvironmentVariable("DISPLAY");
		try
		{
			Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
			// The second domain starts the program anew with DISPLAY pointing at the Xvfb screen;
			// since Locker is a MarshalByRefObject, the test works with it through a proxy.
			AppDomain domain = AppDomain.CreateDomain("480x640", null, AppDomain.CurrentDomain.SetupInformation);
			using(Locker locker = (Locker)domain.CreateInstanceAndUnwrap(typeof(Locker).Assembly.FullName, "Locker"))
			{
				Assert.Equal(new Rectangle(40, 360, 400, 70), locker["butt"].Bounds);
				Assert.Equal(new Point(110, 70), locker["tw"].Location);
				Assert.Equal(70, locker["tw"].Width);
				Assert.Equal(new Rectangle(230, 10, 120, 140), locker["imgprev"].Bounds);
				Assert.Equal(new Rectangle(20, 450, 440, 80), locker["timel"].Bounds);
				Assert.Equal(new Rectangle(0, 0, 480, 540), locker["pan"].Bounds);
				Assert.Equal(new Point(170, 120), locker["waketime"].Location);
			}
			// Unloading the domain ends what is left of the program there.
			AppDomain.Unload(domain);
		}
		finally
		{
			// The old DISPLAY comes back even when an assertion fails, so later tests use the
			// usual display.
			Environment.SetEnvironmentVariable("DISPLAY", display);
		}
	}

	[Fact]
	public void LockShowsThePictureWithDateAndTimeAndSwallowsKeys()
	{
		using(Locker locker = new Locker())
		{
			Assert.Equal(Color.White.ToArgb(), locker.Pixel(10, 10).ToArgb());
			Lock(locker);
			Assert.Equal(FormBorderStyle.None, locker.main.FormBorderStyle);
			Assert.Null(locker.main.Menu);
			Assert.Equal(Screen.PrimaryScreen.Bounds, locker.main.Bounds);
			Assert.False(locker["pan"].Visible);
			Assert.Equal("Остановить Остановить", locker["butt"].Text + " " + locker["butt2"].Text);
			Assert.False(locker["waketime"].Enabled);
			// The pixel at 10,10 was white before locking and is black after it.
			Assert.Equal(Color.Black.ToArgb(), locker.Pixel(10, 10).ToArgb());
			Assert.Equal(DateTime.Now.ToString("dd MMMM yyyy", b4p.cul), locker["datel"].Text);
			Assert.Matches("^[0-2][0-9]:[0-5][0-9]$", locker["timel"].Text);
			// xdotool types on the focused window; the empty block text shows the keys did not
			// reach it.
			Locker.Keys("type abc");
			Assert.Equal("", locker["block"].Text);
		}
	}

	[Fact]
	public void TickRefreshesLocksAgainAndKeepsAliveOnceTheMinutesHavePassed()
	{
		using(Locker locker = new Locker())
		{
			Lock(locker);
			// Parts of the lock are undone by hand, so the ticks must set them back.
			locker.Do(delegate { locker["timel"].Text = ""; locker["pan"].Visible = true; locker.main.FormBorderStyle = FormBorderStyle.Sizable; });
			// Nine ticks refresh the screen without a KeepAlive line; the tenth writes the first
			// one.
			for(int i = 0; i < 9; i++)
				locker.Run("_twake_tick");
			Assert.Matches("^[0-2][0-9]:[0-5][0-9]$", locker["timel"].Text);
			Assert.False(locker["pan"].Visible);
			Assert.Equal(FormBorderStyle.None, locker.main.FormBorderStyle);
			Assert.Equal(0, Count(locker, "Hardware: KeepAlive"));
			locker.Run("_twake_tick");
			Assert.Equal(1, Count(locker, "Hardware: KeepAlive"));
		}
	}

	[Fact]
	public void MovingAlongTheTimeUnlocksOnlyPastTheMark()
	{
		using(Locker locker = new Locker())
		{
			Lock(locker);
			// PointToScreen turns a point inside timel into screen coordinates: at x 100 the lock
			// holds, at x 160 it opens, so the mark lies between them.
			locker.Do(delegate { Cursor.Position = locker["timel"].PointToScreen(new Point(100, 20)); });
			System.Threading.Thread.Sleep(500);
			Assert.False(locker["pan"].Visible);
			locker.Do(delegate { Cursor.Position = locker["timel"].PointToScreen(new Point(160, 20)); });
			System.Threading.Thread.Sleep(500);
			Assert.True(locker["pan"].Visible);
			Assert.Equal(FormBorderStyle.Sizable, locker.main.FormBorderStyle);
			Assert.True(locker.main.ControlBox);
			Assert.Equal(FormWindowState.Normal, locker.main.WindowState);
			Assert.Equal("Выход", locker.main.Menu.MenuItems[0].Text);
		}
	}

	[Fact]
	public void StopRestoresTheStartState()
	{
		using(Locker locker = new Locker())
		{
			Lock(locker);
			// Pan is shown first, as an unlock would show it, before the second click on butt.
			locker.Do(delegate { locker["pan"].Visible = true; });
			locker.Click("butt");
			Assert.False(((Timer)locker.Get("twake")).Enabled);
			Assert.Equal("Запустить", locker["butt"].Text);
			Assert.Equal("Запустить и Выкл. экран", locker["butt2"].Text);
			// The start colors come back: light green for the button and light red for the panel.
			Assert.Equal(Color.FromArgb(128, 255, 128).ToArgb(), locker["butt"].BackColor.ToArgb());
			Assert.Equal(Color.FromArgb(255, 128, 128).ToArgb(), locker["pan"].BackColor.ToArgb());
			Assert.True(locker["waketime"].Enabled);
		}
	}

	[Fact]
	public void LockAndScreenOffRunsScrnOffThenLocksAndOnlyStopsWhenLocked()
	{
		using(Locker locker = new Locker())
		{
			locker.Click("butt2");
			Assert.True(((Timer)locker.Get("twake")).Enabled);
			Assert.False(locker["pan"].Visible);
			// Pan is shown before the second click on butt2, which then stops the lock.
			locker.Do(delegate { locker["pan"].Visible = true; });
			locker.Click("butt2");
			Assert.False(((Timer)locker.Get("twake")).Enabled);
			Assert.Equal("Запустить и Выкл. экран", locker["butt2"].Text);
		}
	}

	[Fact]
	public void BacklightFollowsTheCheckBox()
	{
		using(Locker locker = new Locker())
		{
			// Setting Checked from code does not raise a Click, so the sub is run by name
			// afterwards.
			locker.Do(delegate { ((CheckBox)locker["backlight"]).Checked = true; });
			locker.Run("_backlight_click");
			// EndsWith on the trimmed output checks the last line written.
			Assert.EndsWith("Hardware: BackLightOn", locker.console.ToString().Trim());
			locker.Do(delegate { ((CheckBox)locker["backlight"]).Checked = false; });
			locker.Run("_backlight_click");
			Assert.EndsWith("Hardware: BackLightNormal", locker.console.ToString().Trim());
		}
	}

	[Fact]
	public void SettingsPanelComesToTheFront()
	{
		using(Locker locker = new Locker())
		{
			locker.Menu("msett");
			Assert.True(locker["psett"].Visible);
			// Child index 0 is the front of the z-order.
			Assert.Equal(0, locker.main.Controls.GetChildIndex(locker["psett"]));
			Assert.Equal("Высота: Ширина: Применить Отмена", locker["label2"].Text + " " + locker["label3"].Text + " " + locker["psettok"].Text + " " + locker["psettc"].Text);
		}
	}

	[Fact]
	public void ChoosingThePictureShowsItAndCancelLeavesIt()
	{
		using(Locker locker = new Locker())
		{
			CEnhancedImage preview = (CEnhancedImage)locker["imgprev"];
			Bitmap before = preview.MyBitmap;
			// Escape cancels the dialog and leaves the same bitmap object; typing a path and
			// pressing Return loads the red picture.
			locker.Answer("_imgprev_click", "key Escape");
			Assert.Same(before, preview.MyBitmap);
			locker.Answer("_imgprev_click", "type " + Picture(Color.Red), "key Return");
			Assert.Equal(Color.Red.ToArgb(), preview.MyBitmap.GetPixel(5, 5).ToArgb());
		}
	}

	[Fact]
	public void ApplyWritesTheSettingsThatTheNextLockAndStartUse()
	{
		using(Locker locker = new Locker())
		{
			string red = Picture(Color.Red);
			locker.Menu("msett");
			locker.Answer("_imgprev_click", "type " + red, "key Return");
			// th 100 and tw 50 become lines two and three of sett.dat.
			locker.Do(delegate { locker["th"].Text = "100"; locker["tw"].Text = "50"; });
			locker.Click("psettok");
			Assert.Equal(new string[] { red, "100", "50" }, File.ReadAllLines(Locker.settings));
			Assert.False(locker["psett"].Visible);
			Lock(locker);
			// With th 100 and tw 50, the lock screen is red at 25,50 but white at 55,10 and at
			// 10,105, beyond the 50 by 100 area.
			Assert.Equal(Color.Red.ToArgb(), locker.Pixel(25, 50).ToArgb());
			Assert.Equal(Color.White.ToArgb(), locker.Pixel(55, 10).ToArgb());
			Assert.Equal(Color.White.ToArgb(), locker.Pixel(10, 105).ToArgb());
		}
		// Locker(true) keeps sett.dat, so this start reads 100, 50 and the red file.
		using(Locker locker = new Locker(true))
		{
			Assert.Equal("100 50", locker["th"].Text + " " + locker["tw"].Text);
			Assert.Equal(Color.Red.ToArgb(), ((CEnhancedImage)locker["imgprev"]).MyBitmap.GetPixel(5, 5).ToArgb());
		}
	}

	[Fact]
	public void CancelReadsTheSettingsBack()
	{
		using(Locker locker = new Locker())
		{
			locker.Menu("msett");
			// After tw and the preview are changed, Cancel must bring back 320, 240 and the
			// 240x320 image from the settings.
			locker.Do(delegate { locker["tw"].Text = "1"; ((CEnhancedImage)locker["imgprev"]).MyBitmap = new Bitmap(Picture(Color.Red)); });
			locker.Click("psettc");
			Assert.Equal("320 240", locker["th"].Text + " " + locker["tw"].Text);
			Assert.Equal(new Size(240, 320), ((CEnhancedImage)locker["imgprev"]).MyBitmap.Size);
			Assert.False(locker["psett"].Visible);
		}
	}

	[Fact]
	public void AboutOpensClosesAndOpensAgain()
	{
		using(Locker locker = new Locker())
		{
			locker.Menu("mabout");
			// The same about form object is checked after it is hidden and shown again.
			Form about = (Form)locker["about"];
			Assert.True(about.Visible);
			Assert.Equal("SmartLocker v0.4", locker["label9"].Text + " " + locker["label10"].Text);
			Assert.Equal("Назад", about.Menu.MenuItems[0].Text);
			locker.Menu("mback");
			Assert.False(about.Visible);
			locker.Menu("mabout");
			Assert.True(about.Visible);
		}
	}

	[Fact]
	public void ExitClosesTheProgram()
	{
		using(Locker locker = new Locker())
		{
			locker.Menu("mexit");
			// Exit ends the program thread, sets quitFlag and empties the control table.
			Assert.True(locker.Ended());
			Assert.True(locker.main.IsDisposed);
			Assert.True(locker.b4p.quitFlag);
			Assert.Equal(0, locker.b4p.htControls.Count);
		}
	}

	[Fact]
	public void WithMinutesKeepsAliveWithoutAWindow()
	{
		// 0.005 minutes is 0.3 seconds, so two KeepAlive lines come soon with no window; the
		// process is killed because it does not end by itself.
		ProcessStartInfo start = new ProcessStartInfo("mono", "SmartLocker.exe 0.005") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Locker.dir };
		using(Process program = Process.Start(start))
		{
			Assert.Equal("Hardware: KeepAlive", program.StandardOutput.ReadLine());
			Assert.Equal("Hardware: KeepAlive", program.StandardOutput.ReadLine());
			Assert.False(program.HasExited);
			program.Kill();
		}
	}

	[Fact]
	public void AnErrorAsksWhetherToContinue()
	{
		using(Locker locker = new Locker())
		{
			// An empty tw makes the butt sub fail, and the program asks in a dialog; Return keeps
			// it running with the lock started, while Tab then Return ends it.
			locker.Do(delegate { locker["tw"].Text = ""; });
			locker.Answer("_butt_click", "key Return");
			Assert.True(((Timer)locker.Get("twake")).Enabled);
			Assert.False(locker.main.IsDisposed);
		}
		using(Locker locker = new Locker())
		{
			locker.Do(delegate { locker["tw"].Text = ""; });
			locker.Answer("_butt_click", "key Tab Return");
			Assert.True(locker.Ended());
			Assert.Equal(0, locker.b4p.htControls.Count);
		}
	}
}
