/*
 * Builds a full-screen lock screen that keeps the device from going to sleep, and with a
 * command-line argument runs a window-less loop that only keeps the device awake. The constructor
 * fixes the program folder, then initialize registers every event sub by name in htSubs and
 * creates each control into htControls, _globals resets shared counters, and _app_start creates
 * the helper objects, loads the settings and shows the form before the message loop starts.
 * Settings live in sett.dat in the program folder as three lines: image path, height, width. Every
 * sub catches its own exceptions and passes them to ShowError, and file access goes through the
 * shared htStreams table under the key "c".
 */
using System;
using Dbasic.EnhancedControls;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.IO;
using Bitwise;


namespace Dbasic
{
  

	/// <summary>
	/// Holds all program state. Event subs are plain methods returning an empty string, so they fit
	/// the del0 delegate stored in htSubs.
	/// </summary>
	public class b4p
	{
		/// <summary>
		/// Fixed en-US culture used for every number parse, number-to-string conversion and date
		/// format, so a decimal point is always "." whatever the device locale. The false argument
		/// makes it ignore user overrides of that culture.
		/// </summary>
		public static System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("en-US",false);
		public System.Collections.CaseInsensitiveComparer caseNotCompare;
		public System.Collections.Comparer caseCompare;
		public CCompareNumbers numbersCompare;
		private Other Other;
		public string dateFormat;
		public string timeFormat;
		public string b4pdir;
		/// <summary>
		/// Command-line arguments, read by _app_start: none selects the locking UI, and otherwise
		/// the first one is a keep-alive interval in minutes.
		/// </summary>
		private string[] var_args;
		/// <summary>
		/// Stays "true" unless the code base path starts with "file:\" and the platform is not
		/// Windows CE, in which case the constructor sets it to "false".
		/// </summary>
		private string cPPC;
		/// <summary>
		/// The thread that ran the constructor, and therefore the one that runs the message loop.
		/// </summary>
		public System.Threading.Thread tdRunning;

		public Exception lastError = null;

		/// <summary>
		/// All work, including the message loop, happens inside the b4p constructor, so Main
		/// returns only after the loop ends or loading fails.
		/// </summary>
		static void Main(string[] args)
		{
			new b4p(args);
		}

		/// <summary>
		/// Attaches a sub to a control event at run time. Controls implementing IEnhancedControl
		/// handle it themselves; anything else is passed to CEnhancedObject with its name.
		/// </summary>
		private void AddRuntimeEvent(string name,string eventName,string subName)
		{
			if(htControls[name] is IEnhancedControl)
				((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName,subName);
			else
				CEnhancedObject.AddRunTimeEvent(htControls[name],name,eventName,subName);
		}
		/// <summary>
		/// Equality in which "" and "0" count as equal in either order, so ("0","") is true. Every
		/// other pair is compared as exact strings, so "0" and "0.0" are not equal.
		/// </summary>
		public bool CompareEqual(string rSide,string lSide)
		{
			if(lSide == "" && rSide == "0" || lSide == "0" && rSide == "")
				return true;
			else
				return (lSide == rSide);
		}
		/// <summary>
		/// Reports an error from a sub and returns true when the program is stopping. It returns
		/// false when the user chose to continue.
		/// </summary>
		public bool ShowError(Exception ex, string subName)
		{
			Cursor.Current = Cursors.Default;
			// Once quitting has started, later errors are swallowed without a dialog, so a
			// shutdown does not produce a chain of message boxes.
			if(quitFlag)
				return true;
			// Collects only the timers that were running and stops them while the modal box is up,
			// so their ticks cannot raise further errors behind it. Timers that were already off
			// are not recorded and stay off afterwards.
			System.Collections.ArrayList arrs = new System.Collections.ArrayList();
			foreach (DictionaryEntry de in htControls)
			{
				object cntrl = de.Value;
				if(cntrl is System.Windows.Forms.Timer)
				{
					if(((System.Windows.Forms.Timer)cntrl).Enabled)
					{
						((System.Windows.Forms.Timer)cntrl).Enabled = false;
						arrs.Add(cntrl);
					}
				}
			}
			
			if(MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?","Basic4ppc",MessageBoxButtons.YesNo,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
			{
				// Setting quitFlag first makes any errors raised while the form closes return
				// silently through the check above.
				quitFlag = true;
				if(mainForm != null)
					mainForm.Close();
				return true;
			} else {
				// Restarts exactly the timers paused above and no others.
				foreach(System.Windows.Forms.Timer tmr in arrs)
				{
					tmr.Enabled = true;
				}
				return false;
			}
		}

		/// <summary>
		/// Shuts everything down: it marks quitting, closes open streams, closes secondary forms,
		/// stops timers, disposes every disposable entry and empties the registries.
		/// </summary>
		public void CloseProgram()
		{

			quitFlag = true;
			shownForm = null;
			if(CEnhancedObject.htShemotAzamim != null)
				CEnhancedObject.htShemotAzamim.Clear();
			// Streams are closed before the table is cleared so buffered writes are flushed and
			// file handles are released.
			foreach(DictionaryEntry d in htStreams)
			{
				((IStream)d.Value).Close();
			}
		
			htStreams.Clear();
            foreach (DictionaryEntry d in htControls)
			{
				object cntrl = d.Value;
				// The main form is left out of this Close call, but it is still disposed below
				// like any other IDisposable entry.
				if(cntrl is CEnhancedForm && cntrl != this.mainForm)
				{
					((CEnhancedForm)cntrl).Close();
				}
				else if(cntrl is System.Windows.Forms.Timer)
				{
					((System.Windows.Forms.Timer)cntrl).Enabled = false;
				}
				// A failing Dispose is ignored so that one control cannot stop the cleanup of the
				// rest.
				try
				{
					if(cntrl != null && cntrl is System.IDisposable)
						((System.IDisposable)cntrl).Dispose();
				}
				catch
				{
				}
			}

			htControls.Clear();
			// A forced collection follows the mass Dispose so released objects are reclaimed right
			// away.
			System.GC.Collect();
			Cursor.Current = Cursors.Default;

		}
			
		/// <summary>
		/// Closed by _mexit_click and by ShowError when it is not null. When it is null,
		/// _mexit_click calls CloseProgram instead.
		/// </summary>
		public CEnhancedForm mainForm = null;
		/// <summary>
		/// If this is non-null after _app_start, the constructor runs the message loop on it.
		/// CloseProgram sets it to null.
		/// </summary>
		public CEnhancedForm shownForm = null;
		/// <summary>
		/// Maps sub names such as "_butt_click" to their del0 delegates. It is filled at the start
		/// of initialize.
		/// </summary>
		public Hashtable htSubs = new Hashtable();
		/// <summary>
		/// Delegate shapes for subs taking zero to three string arguments. All subs in this class
		/// use del0.
		/// </summary>
		public delegate string del0();
		public delegate string del1(string a);
		public delegate string del2(string a,string b);
		public delegate string del3(string a,string b,string c);
		public System.Drawing.Color transColor = System.Drawing.Color.Violet;
		public System.Drawing.SolidBrush foreBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Violet);
		public CEnhancedObject CEnhancedObject = null;
		public bool quitFlag = false;
		/// <summary>
		/// Registry of every control and helper object, keyed by "_" plus its lower-case name.
		/// _app_start builds keys the same way when it rescales controls.
		/// </summary>
		public System.Collections.Hashtable htControls = new System.Collections.Hashtable();
		public System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
		public string sender = "";
		/// <summary>
		/// Open readers and writers by handle. This class uses only "c" and removes it after each
		/// use; Add throws if "c" is still present.
		/// </summary>
		public Hashtable htStreams = new Hashtable();
		private string[] localVars = null;
		private System.Random rnd = new System.Random();
		/// <summary>
		/// UI controls and the dialog are created in initialize. The helper objects below (_obj
		/// through _hw) are created in _app_start, and all except _hw exist only when no
		/// command-line argument was given.
		/// </summary>
		private CEnhancedForm _main = null;
		private CEnhancedPanel _psett = null;
		private OpenFileDialog _setimg = null;
		private CEnhancedTextBox _tw = null;
		private CEnhancedTextBox _th = null;
		private CEnhancedLabel _label3 = null;
		private CEnhancedLabel _label2 = null;
		private CEnhancedButton _psettok = null;
		private CEnhancedButton _psettc = null;
		private CEnhancedImage _imgprev = null;
		private CEnhancedTextBox _block = null;
		private CEnhancedPanel _pan = null;
		private CEnhancedImageButton _timel = null;
		private CEnhancedImageButton _datel = null;
		private CEnhancedButton _butt2 = null;
		private CEnhancedButton _butt = null;
		private CEnhancedCheckBox _backlight = null;
		private CEnhancedNumUpDown _waketime = null;
		private CEnhancedLabel _l1 = null;
		private CEnhancedTimer _twake = null;
		private CEnhancedMenu _mexit = null;
		private CEnhancedMenu _menu3 = null;
		private CEnhancedMenu _msett = null;
		private CEnhancedMenu _mabout = null;
		private CEnhancedForm _about = null;
		private CEnhancedLabel _label16 = null;
		private CEnhancedLabel _label12 = null;
		private CEnhancedLabel _label11 = null;
		private CEnhancedLabel _label10 = null;
		private CEnhancedLabel _label9 = null;
		private CEnhancedMenu _mback = null;
		private Door.Object _obj = null;
		private dzEventsMagic.dzEventsMagic _emmain = null;
		private Bitwise.Bitwise _bit = null;
		private HardKeys _hk = null;
		private Door.Object _obj2 = null;
		private dzEventsMagic.dzEventsMagic _emclose = null;
		private FormLib.FormLib _flib = null;
		private Hardware _hw = null;
		/// <summary>
		/// Array of control names used by the 480-pixel rescaling loop. _globals resets it to an
		/// empty array.
		/// </summary>
		object var_controls = null;
		/// <summary>
		/// Seconds elapsed since the last KeepAlive, kept as a string. _twake_tick adds 30 on each
		/// tick.
		/// </summary>
		string var_tick = "";
		/// <summary>
		/// Loads and runs the program. Any exception escaping the steps below is shown as a load
		/// error and ends the program, because Main has nothing left to run.
		/// </summary>
		public b4p(string[] args)
		{
			try
			{
				var_args = args;
				CEnhancedObject = new CEnhancedObject(this);
				Other = new Other(this);
				dateFormat = "MM/dd/yyyy";
				timeFormat = "HH:mm";
				tdRunning = System.Threading.Thread.CurrentThread;
				// Gets the folder that holds the executable. CodeBase is a URI, so the directory
				// name still carries a "file:" prefix, which is stripped below. For example
				// "file:\C:\App" has six characters removed and becomes "C:\App".
				b4pdir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
				cPPC = "true";
				if(b4pdir.StartsWith(@"file:\")) {
					b4pdir = b4pdir.Remove(0,6);
					if (Environment.OSVersion.Platform != PlatformID.WinCE)
						cPPC = "false";
				}
				else if(b4pdir.StartsWith("file:"))
					b4pdir = b4pdir.Remove(0,5);
			
				// Order matters: initialize must create the controls before _app_start reads _th,
				// _tw, _setimg and _pan, and before it registers helpers next to them in
				// htControls.
				initialize();
				_globals();
				_app_start();
				// With an argument, _app_start loops forever, so this message loop is reached only
				// in UI mode.
				if(shownForm != null)
					Application.Run(shownForm);
			}catch(Exception ex){
				MessageBox.Show("Error loading program.\n" + ex.Message,"Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Stop,MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Resets the shared counters. The tick counter restarts at "0".
		/// </summary>
		private string _globals()
		{
			try{
				var_tick = "0";
				var_controls = new string[0];
				return "";
			}catch(Exception ex){
				ShowError(ex,"_globals");
				return "";
			}
		}

		private string _mexit_click()
		{
			try{
				if(mainForm != null)
					mainForm.Close();
				else
					CloseProgram();
				return "";
			}catch(Exception ex){
				ShowError(ex,"_mexit_click");
				return "";
			}
		}

		/// <summary>
		/// Runs when the hook on the time control reports message 512. It unlocks the screen if the
		/// low 16 bits of lParam pass a threshold.
		/// </summary>
		private string _emclose_magicevent()
		{
			string var_param = "";
			string var_state = "";
			string var_and = "";
			try{
				// OR with 0xFFFF0000 sets the upper 16 bits, and the XOR below clears them again,
				// leaving only the low 16 bits. For example lParam 0x00C80050 gives 0xFFC80050
				// here and 0x50 (80) after the XOR.
				var_and = _bit.OR((uint)(double)_emclose.lParam,4294901760).ToString(cul);
				var_state = _bit.XOR((uint)((var_and == "")?0:double.Parse(var_and,cul)),4294901760).ToString(cul);
				// The threshold is 150, doubled to 300 on a 480-pixel-wide screen because
				// _app_start doubles every control position there. A low word of 200 unlocks on a
				// 240-pixel screen but not on a 480-pixel one.
				var_param = "150";
				if((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width).ToString(cul) == "480"){{
						var_param = "300";
					}}
				if(((var_state == "")?0:double.Parse(var_state,cul)) > ((var_param == "")?0:double.Parse(var_param,cul))){{
						// Unlocking shows the control panel and uses reflection through _obj to
						// restore the main window's maximize box, control box, sizable border and
						// normal window state.
						_pan.Visible = bool.Parse(("True").ToLower(cul) );
						_obj.FromControl(CEnhancedObject.GetControlStringOrRef("main"));
						_obj.SetProperty("MaximizeBox","true");
						_obj.SetProperty("ControlBox","true");
						_obj.SetProperty("FormBorderStyle","Sizable");
						_obj.SetProperty("WindowState","Normal");
						_obj.FromControl(CEnhancedObject.GetControlStringOrRef("main"));
						// Puts back the menu captured in _obj2.Value by _app_start.
						_obj.SetProperty("Menu",_obj2.Value);
					}
					}
				return "";
			}catch(Exception ex){
				ShowError(ex,"_emclose_magicevent");
				return "";
			}
		}

		/// <summary>
		/// Closes the about form opened by _mabout_click.
		/// </summary>
		private string _mback_click()
		{
			try{
				_about.close();
				return "";
			}catch(Exception ex){
				ShowError(ex,"_mback_click");
				return "";
			}
		}

		/// <summary>
		/// Saves the settings and hides the panel. The file is overwritten (append is false) with
		/// three lines in the order image path, height, width; both readers expect that order.
		/// </summary>
		private string _psettok_click()
		{
			try{
				// Because the second argument is already a rooted path, Path.Combine returns it as
				// is, giving the file sett.dat inside b4pdir.
				htStreams.Add("c",new CStreamWriter(System.IO.Path.Combine(b4pdir,b4pdir + "\\sett.dat"),false,System.Text.Encoding.UTF8));
				((StreamWriter)htStreams["c"]).WriteLine(_setimg.FileName);
				((StreamWriter)htStreams["c"]).WriteLine(_th.Text);
				((StreamWriter)htStreams["c"]).WriteLine(_tw.Text);
				// Closing flushes the writer, and removing the key frees "c" for the next Add.
				if(htStreams.Contains("c")){
					((IStream)htStreams["c"]).Close();
					htStreams.Remove("c");
					System.GC.Collect();
				}
				_psett.Visible = bool.Parse(("False").ToLower(cul) );
				return "";
			}catch(Exception ex){
				ShowError(ex,"_psettok_click");
				return "";
			}
		}

		/// <summary>
		/// A checked box calls BackLightOn and an unchecked one calls BackLightNormal. The state is
		/// compared as lower-case text, so "True" matches "true".
		/// </summary>
		private string _backlight_click()
		{
			try{
				if(_backlight.Checked.ToString(cul).ToLower(cul) == "True".ToLower(cul) ){{
						_hw.BackLightOn();
					} } else {{
						_hw.BackLightNormal();
					}
					}
				return "";
			}catch(Exception ex){
				ShowError(ex,"_backlight_click");
				return "";
			}
		}

		/// <summary>
		/// Runs every 30 seconds while locked. It refreshes the date and time, keeps focus on the
		/// hidden text box, re-locks if the panel was revealed, and calls KeepAlive once the set
		/// number of minutes has passed.
		/// </summary>
		private string _twake_tick()
		{
			try{
				// Adds 30 because the timer interval is 30000 ms. Those two values must change
				// together.
				var_tick = (((var_tick == "")?0:double.Parse(var_tick,cul)) + (30)).ToString(cul);
				_datel.Text = (DateTime.Now).ToString(dateFormat,cul);
				_timel.Text = (DateTime.Now).ToString(timeFormat,cul);
				_block.Focus();
				// A panel revealed by _emclose_magicevent stays visible only until the next tick,
				// which hides it again and returns to full screen.
				if((_pan.Visible).ToString(cul).ToLower(cul) == "True".ToLower(cul) ){{
						_pan.Visible = bool.Parse(("False").ToLower(cul) );
						_psett.Visible = bool.Parse(("False").ToLower(cul) );
						_block.Focus();
						_flib.FullScreen(bool.Parse(("True").ToLower(cul) ));
					}
					}
				// The limit is the number of minutes times 60. With 5 minutes that is 300 seconds,
				// reached on the tenth tick, and then the count starts again. With 0 every tick
				// triggers KeepAlive.
				if(((var_tick == "")?0:double.Parse(var_tick,cul)) >= (double)_waketime.Value*60){{
						_hw.KeepAlive();
						var_tick = "0";
					}
					}
				return "";
			}catch(Exception ex){
				ShowError(ex,"_twake_tick");
				return "";
			}
		}

		private string _psettc_click()
		{
			string var_tr = "";
			string var_w = "";
			string var_h = "";
			try{
				htStreams.Add("c",new CStreamReader(System.IO.Path.Combine(b4pdir,b4pdir + "\\sett.dat"),System.Text.Encoding.UTF8));
				_setimg.FileName = ((var_tr = ((StreamReader)htStreams["c"]).ReadLine()) == null) ? "@eof@" : var_tr;
				_th.Text = ((var_h = ((StreamReader)htStreams["c"]).ReadLine()) == null) ? "@eof@" : var_h;
				_tw.Text = ((var_w = ((StreamReader)htStreams["c"]).ReadLine()) == null) ? "@eof@" : var_w;
				if(htStreams.Contains("c")){
					((IStream)htStreams["c"]).Close();
					htStreams.Remove("c");
					System.GC.Collect();
				}
				_imgprev.MyBitmap = Other.GetBitmapFromString(_setimg.FileName);
				_psett.Visible = bool.Parse(("False").ToLower(cul) );
				return "";
			}catch(Exception ex){
				ShowError(ex,"_psettc_click");
				return "";
			}
		}

		/// <summary>
		/// When locking is off, this first launches scrnOFF.exe from the program folder and then
		/// toggles through _butt_click. When locking is on, it only toggles, which stops the lock.
		/// </summary>
		private string _butt2_click()
		{
			try{
				if(_twake.Enabled.ToString(cul).ToLower(cul) == "False".ToLower(cul) ){{
						Other.Shell(b4pdir + "\\scrnOFF.exe","");
					}
					}
				_butt_click();
				return "";
			}catch(Exception ex){
				ShowError(ex,"_butt2_click");
				return "";
			}
		}

		/// <summary>
		/// BringToFront keeps the settings panel above its sibling controls on the main form.
		/// </summary>
		private string _msett_click()
		{
			try{
				_psett.Visible = bool.Parse(("True").ToLower(cul) );
				_psett.BringToFront();
				return "";
			}catch(Exception ex){
				ShowError(ex,"_msett_click");
				return "";
			}
		}

		/// <summary>
		/// Creates the hardware helper in both modes. With no arguments it builds the lock UI;
		/// otherwise it never returns, sleeping and calling KeepAlive in a loop.
		/// </summary>
		private string _app_start()
		{
			string var_tr = "";
			string var_w = "";
			string var_tmp = "";
			string var_h = "";
			string var_param = "";
			string var_cntrl = "";
			try{
				htControls.Remove("_hw");
				_hw = new Hardware();
				htControls.Add("_hw",_hw);
				// htShemotAzamim maps each object to its name. The Contains check on the key
				// avoids a duplicate-key exception if the object is already registered.
				if(!CEnhancedObject.htShemotAzamim.Contains(_hw))
					CEnhancedObject.htShemotAzamim.Add(_hw,"_hw");
				if((var_args.GetLength(0)).ToString(cul) == "0"){{
						htControls.Remove("_bit");
						_bit = new Bitwise.Bitwise();
						htControls.Add("_bit",_bit);
						if(!CEnhancedObject.htShemotAzamim.Contains(_bit))
							CEnhancedObject.htShemotAzamim.Add(_bit,"_bit");
						// On a 480-pixel-wide screen every control of the listed types has its
						// position and size doubled. For example a button at Left 20 with Width
						// 200 becomes Left 40 with Width 400. Forms, menus and timers are not in
						// the list and stay unchanged.
						if((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width).ToString(cul) == "480"){{
								var_controls = Other.GetControls("");
								for(double var_i = 0;var_i <= (((Array)var_controls).GetLength(0) - 1);var_i = (var_i + 1)){{
										bool bl = false;
										var_cntrl = ((string[])var_controls)[(int)var_i];
										var_tmp = Other.ControlType((var_cntrl == null) ? "" : (string)var_cntrl);
										// Runs at most twice: a listed type sets bl, and any
										// non-empty type name breaks out. An empty name is changed
										// to "0" and breaks on the second pass, and non-listed
										// types are skipped.
										while(!bl){
											if(var_tmp == "ListBox" || var_tmp == "NumUpDown" || var_tmp == "Button" || var_tmp == "TextBox" || var_tmp == "Label" || var_tmp == "ComboBox" || var_tmp == "Panel" || var_tmp == "RadioBtn" || var_tmp == "Table" || var_tmp == "ImageButton" || var_tmp == "CheckBox" || var_tmp == "Image"){{
													((System.Windows.Forms.Control)htControls["_" + ((var_cntrl == null) ? "" : var_cntrl).ToLower(cul) ]).Left = (int)(2 * ((System.Windows.Forms.Control)htControls["_" + ((var_cntrl == null) ? "" : var_cntrl).ToLower(cul) ]).Left);
													((System.Windows.Forms.Control)htControls["_" + ((var_cntrl == null) ? "" : var_cntrl).ToLower(cul) ]).Top = (int)(2 * ((System.Windows.Forms.Control)htControls["_" + ((var_cntrl == null) ? "" : var_cntrl).ToLower(cul) ]).Top);
													((System.Windows.Forms.Control)htControls["_" + ((var_cntrl == null) ? "" : var_cntrl).ToLower(cul) ]).Height = (int)(2 * ((System.Windows.Forms.Control)htControls["_" + ((var_cntrl == null) ? "" : var_cntrl).ToLower(cul) ]).Height);
													((System.Windows.Forms.Control)htControls["_" + ((var_cntrl == null) ? "" : var_cntrl).ToLower(cul) ]).Width = (int)(2 * ((System.Windows.Forms.Control)htControls["_" + ((var_cntrl == null) ? "" : var_cntrl).ToLower(cul) ]).Width);
													bl = true;
												}}
											if(bl || var_tmp != ""){
												break;
											}
											var_tmp = "0";
										}
									}
									}
							}
							}
						// On first run the settings file is created with the default image fon.jpg
						// from the program folder and the text box defaults, 320 for height and
						// 240 for width.
						if(System.IO.File.Exists(System.IO.Path.Combine(b4pdir,b4pdir + "\\sett.dat")).ToString(cul).ToLower(cul) == "False".ToLower(cul) ){{
								htStreams.Add("c",new CStreamWriter(System.IO.Path.Combine(b4pdir,b4pdir + "\\sett.dat"),false,System.Text.Encoding.UTF8));
								((StreamWriter)htStreams["c"]).WriteLine(b4pdir + "\\fon.jpg");
								((StreamWriter)htStreams["c"]).WriteLine(_th.Text);
								((StreamWriter)htStreams["c"]).WriteLine(_tw.Text);
								if(htStreams.Contains("c")){
									((IStream)htStreams["c"]).Close();
									htStreams.Remove("c");
									System.GC.Collect();
								}
							}
							}
						// The file is read back right away, so both a first run and later runs
						// take their values from sett.dat.
						htStreams.Add("c",new CStreamReader(System.IO.Path.Combine(b4pdir,b4pdir + "\\sett.dat"),System.Text.Encoding.UTF8));
						_setimg.FileName = ((var_tr = ((StreamReader)htStreams["c"]).ReadLine()) == null) ? "@eof@" : var_tr;
						_th.Text = ((var_h = ((StreamReader)htStreams["c"]).ReadLine()) == null) ? "@eof@" : var_h;
						_tw.Text = ((var_w = ((StreamReader)htStreams["c"]).ReadLine()) == null) ? "@eof@" : var_w;
						if(htStreams.Contains("c")){
							((IStream)htStreams["c"]).Close();
							htStreams.Remove("c");
							System.GC.Collect();
						}
						_imgprev.MyBitmap = Other.GetBitmapFromString(_setimg.FileName);
						// Turns "dd mmmm yyyy" into "dd MMMM yyyy", because in .NET formats "mm"
						// means minutes and "MMMM" is the full month name. With cul this gives the
						// day, the English month name and a four-digit year.
						dateFormat = ("dd mmmm yyyy").ToLower(cul).Replace(("m"),("M"));
						// Moves the control panel from its design position to the top-left corner.
						_pan.Top = (int)(0);
						_pan.Left = (int)(0);
						htControls.Remove("_emmain");
						// Two message hooks are created, one on the hidden text box and one on the
						// time control. Both raise MagicEvent into CEnhancedObject.MetapelEruim,
						// and the hook numbers are set just below.
						_emmain = new dzEventsMagic.dzEventsMagic(CEnhancedObject.GetControlStringOrRef("block"),bool.Parse(("True").ToLower(cul) ));
						htControls.Add("_emmain",_emmain);
						if(!CEnhancedObject.htShemotAzamim.Contains(_emmain))
							CEnhancedObject.htShemotAzamim.Add(_emmain,"_emmain");
						_emmain.MagicEvent += new System.EventHandler(CEnhancedObject.MetapelEruim);
						htControls.Remove("_emclose");
						_emclose = new dzEventsMagic.dzEventsMagic(CEnhancedObject.GetControlStringOrRef("timel"),bool.Parse(("False").ToLower(cul) ));
						htControls.Add("_emclose",_emclose);
						if(!CEnhancedObject.htShemotAzamim.Contains(_emclose))
							CEnhancedObject.htShemotAzamim.Add(_emclose,"_emclose");
						_emclose.MagicEvent += new System.EventHandler(CEnhancedObject.MetapelEruim);
						_emmain.Hook((uint)256);
						_emclose.Hook((uint)512);
						// The main form is shown before FormLib is created, because FormLib wraps
						// that form.
						_main.show();
						htControls.Remove("_flib");
						_flib = new FormLib.FormLib((Form)(CEnhancedObject.GetControlStringOrRef("main")),this);
						htControls.Add("_flib",_flib);
						if(!CEnhancedObject.htShemotAzamim.Contains(_flib))
							CEnhancedObject.htShemotAzamim.Add(_flib,"_flib");
						_flib.MinimizeBox = bool.Parse(("True").ToLower(cul) );
						htControls.Remove("_obj");
						_obj = new Door.Object(bool.Parse(("False").ToLower(cul) ));
						htControls.Add("_obj",_obj);
						if(!CEnhancedObject.htShemotAzamim.Contains(_obj))
							CEnhancedObject.htShemotAzamim.Add(_obj,"_obj");
						htControls.Remove("_obj2");
						_obj2 = new Door.Object(bool.Parse(("False").ToLower(cul) ));
						htControls.Add("_obj2",_obj2);
						if(!CEnhancedObject.htShemotAzamim.Contains(_obj2))
							CEnhancedObject.htShemotAzamim.Add(_obj2,"_obj2");
						// Captures the main form's Menu at startup so _emclose_magicevent can put
						// it back when unlocking.
						_obj2.FromControl(CEnhancedObject.GetControlStringOrRef("main"));
						_obj2.Value = _obj2.GetProperty("Menu");
					}} else {{
						while(bool.Parse("True")){{
								var_param = var_args[0];
								// Sleeps the argument's number of minutes. "2" gives 120000 ms,
								// while an empty or null argument gives 0, so KeepAlive runs
								// without pause. A non-numeric argument throws, which ends the
								// loop through ShowError.
								System.Threading.Thread.Sleep((int)(((var_param == null)?0:double.Parse((var_param == "")?"0":var_param,cul)) * (60000)));
								_hw.KeepAlive();
							}
							}
					}
					}
				return "";
			}catch(Exception ex){
				ShowError(ex,"_app_start");
				return "";
			}
		}

		/// <summary>
		/// Lets the user pick a new image. Cancel leaves the current preview as is. The chosen path
		/// is saved only when the settings are applied.
		/// </summary>
		private string _imgprev_click()
		{
			try{
				if(_setimg.ShowDialog() == DialogResult.Cancel){{
						return "";
					}
					}
				_imgprev.MyBitmap = Other.GetBitmapFromString(_setimg.FileName);
				return "";
			}catch(Exception ex){
				ShowError(ex,"_imgprev_click");
				return "";
			}
		}

		/// <summary>
		/// Toggles locking based on whether _twake is running. Starting enables the timer, goes
		/// full screen, draws the chosen image and shows the clock; stopping reverses the labels,
		/// colours and timer.
		/// </summary>
		private string _butt_click()
		{
			try{
				if(_twake.Enabled.ToString(cul).ToLower(cul) == "False".ToLower(cul) ){{
						_twake.Enabled = bool.Parse(("True").ToLower(cul) );
						_flib.FullScreen(bool.Parse(("True").ToLower(cul) ));
						_block.Focus();
						_block.SelectionLength = (int)(1);
						_pan.Visible = bool.Parse(("False").ToLower(cul) );
						// Builds the colour from hex "FF" "80" "FF" "80", that is 0xFF80FF80,
						// which parses as the int -8323200. That is the same light green the
						// buttons get in initialize.
						_l1.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						_pan.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						_backlight.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						// 0xFFFF8080 parses as -32640, the light red the panel starts with. While
						// locked the buttons and the panel swap these two colours.
						_butt.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						_butt2.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						// The interval control is disabled while locked, so the KeepAlive period
						// cannot change mid-run.
						_waketime.Enabled = bool.Parse(("False").ToLower(cul) );
						_butt.Text = "Остановить";
						_butt2.Text = "Остановить";
						// Draws a copy of the preview image at the top-left corner of the form,
						// scaled to the width in _tw and the height in _th. Non-numeric text in
						// either box throws and is reported by ShowError.
						_main.drawImage(_main.graphics,Other.GetBitmapFromString(new System.Drawing.Bitmap(((System.Drawing.Image)_imgprev.MyBitmap))),(int)0,(int)0,(int)(double.Parse(_tw.Text,cul)),(int)(double.Parse(_th.Text,cul)));
						_datel.Text = (DateTime.Now).ToString(dateFormat,cul);
						_timel.Text = (DateTime.Now).ToString(timeFormat,cul);
						_main.Refresh();
					} } else {{
						_butt.Text = "Запустить";
						_butt2.Text = "Запустить и Выкл. экран";
						_twake.Enabled = bool.Parse(("False").ToLower(cul) );
						_l1.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						_pan.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						_backlight.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						_butt.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						_butt2.BackColor = System.Drawing.Color.FromArgb(int.Parse("FF"+Convert.ToInt32(128).ToString("X2")+Convert.ToInt32(255).ToString("X2")+Convert.ToInt32(128).ToString("X2"),System.Globalization.NumberStyles.HexNumber,cul));
						_waketime.Enabled = bool.Parse(("True").ToLower(cul) );
					}
					}
				return "";
			}catch(Exception ex){
				ShowError(ex,"_butt_click");
				return "";
			}
		}

		private string _emmain_magicevent()
		{
			try{
				return "";
			}catch(Exception ex){
				ShowError(ex,"_emmain_magicevent");
				return "";
			}
		}

		/// <summary>
		/// Shows the about form, which _mback_click closes.
		/// </summary>
		private string _mabout_click()
		{
			try{
				_about.show();
				return "";
			}catch(Exception ex){
				ShowError(ex,"_mabout_click");
				return "";
			}
		}

		/// <summary>
		/// Registers every sub under its "_name_event" key, then creates each control, sets its
		/// design properties, adds it to its parent and records it in htControls. A duplicate key
		/// here throws into the constructor's load-error handler.
		/// </summary>
		private void initialize()
		{
			htSubs.Add("_mabout_click",new del0(_mabout_click));
			htSubs.Add("_emmain_magicevent",new del0(_emmain_magicevent));
			htSubs.Add("_butt_click",new del0(_butt_click));
			htSubs.Add("_imgprev_click",new del0(_imgprev_click));
			htSubs.Add("_app_start",new del0(_app_start));
			htSubs.Add("_msett_click",new del0(_msett_click));
			htSubs.Add("_butt2_click",new del0(_butt2_click));
			htSubs.Add("_psettc_click",new del0(_psettc_click));
			htSubs.Add("_twake_tick",new del0(_twake_tick));
			htSubs.Add("_backlight_click",new del0(_backlight_click));
			htSubs.Add("_psettok_click",new del0(_psettok_click));
			htSubs.Add("_mback_click",new del0(_mback_click));
			htSubs.Add("_emclose_magicevent",new del0(_emclose_magicevent));
			htSubs.Add("_mexit_click",new del0(_mexit_click));
 
			htSubs.Add("_globals",new del0(_globals));

			_main = new CEnhancedForm(this);
			_main.name = "_main";
			_main.Text = ("Locker");
			_main.BackColor = System.Drawing.Color.FromArgb(-1);
			// Fills the form's drawing surface with its background colour.
			_main.graphics.FillRectangle(new System.Drawing.SolidBrush(_main.BackColor),0,0,_main.Width,_main.Height);
			_main.AddEvents();
			htControls.Add("_main",_main);

			// Settings panel, hidden until the settings menu shows it.
			_psett = new CEnhancedPanel(this);
			_psett.name = "_psett";
			_psett.Left = int.Parse("25");
			_psett.Top = int.Parse("55");
			_psett.Width = int.Parse("190");
			_psett.Height = int.Parse("105");
			_psett.BackColor = System.Drawing.Color.FromArgb(-1);
			_psett.Enabled = true;
			_psett.Visible = false;
			_psett.AddEvents();
			_main.Controls.Add(_psett);
			htControls.Add("_psett",_psett);
			_setimg = new OpenFileDialog();
			_setimg.Filter = "All images|*.jpg;*.bmp;*.gif;*.png";
			htControls.Add("_setimg",_setimg);
			// Text box for the width of the drawn image, 240 by default. It is persisted as the
			// third line of sett.dat.
			_tw = new CEnhancedTextBox(this);
			_tw.name = "_tw";
			_tw.Left = int.Parse("55");
			_tw.Top = int.Parse("35");
			_tw.Width = int.Parse("35");
			_tw.Height = int.Parse("20");
			_tw.Text = ("240");
			_tw.BackColor = System.Drawing.Color.FromArgb(-1);
			_tw.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_tw.Enabled = true;
			_tw.Visible = true;
			_tw.Font = new System.Drawing.Font(_tw.Font.Name,int.Parse("8"),_tw.Font.Style);
			_tw.multiline = bool.Parse("false");
			_tw.AddEvents();
			_psett.Controls.Add(_tw);
			htControls.Add("_tw",_tw);
			// Text box for the height of the drawn image, 320 by default. It is persisted as the
			// second line of sett.dat.
			_th = new CEnhancedTextBox(this);
			_th.name = "_th";
			_th.Left = int.Parse("55");
			_th.Top = int.Parse("5");
			_th.Width = int.Parse("35");
			_th.Height = int.Parse("20");
			_th.Text = ("320");
			_th.BackColor = System.Drawing.Color.FromArgb(-1);
			_th.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_th.Enabled = true;
			_th.Visible = true;
			_th.Font = new System.Drawing.Font(_th.Font.Name,int.Parse("8"),_th.Font.Style);
			_th.multiline = bool.Parse("false");
			_th.AddEvents();
			_psett.Controls.Add(_th);
			htControls.Add("_th",_th);
			_label3 = new CEnhancedLabel(this);
			_label3.name = "_label3";
			_label3.Left = int.Parse("0");
			_label3.Top = int.Parse("35");
			_label3.Width = int.Parse("60");
			_label3.Height = int.Parse("20");
			_label3.Text = ("Ширина:");
			_label3.BackColor = System.Drawing.Color.FromArgb(-1);
			_label3.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_label3.Enabled = true;
			_label3.Visible = true;
			_label3.Font = new System.Drawing.Font(_label3.Font.Name,int.Parse("9"),_label3.Font.Style);
			_psett.Controls.Add(_label3);
			htControls.Add("_label3",_label3);
			_label2 = new CEnhancedLabel(this);
			_label2.name = "_label2";
			_label2.Left = int.Parse("0");
			_label2.Top = int.Parse("5");
			_label2.Width = int.Parse("60");
			_label2.Height = int.Parse("20");
			_label2.Text = ("Высота:");
			_label2.BackColor = System.Drawing.Color.FromArgb(-1);
			_label2.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_label2.Enabled = true;
			_label2.Visible = true;
			_label2.Font = new System.Drawing.Font(_label2.Font.Name,int.Parse("9"),_label2.Font.Style);
			_psett.Controls.Add(_label2);
			htControls.Add("_label2",_label2);
			_psettok = new CEnhancedButton(this);
			_psettok.name = "_psettok";
			_psettok.Left = int.Parse("5");
			_psettok.Top = int.Parse("80");
			_psettok.Width = int.Parse("80");
			_psettok.Height = int.Parse("23");
			_psettok.Text = ("Применить");
			_psettok.BackColor = System.Drawing.Color.FromArgb(-1);
			_psettok.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_psettok.Enabled = true;
			_psettok.Visible = true;
			_psettok.Font = new System.Drawing.Font(_psettok.Font.Name,int.Parse("8"),_psettok.Font.Style);
			_psettok.AddEvents();
			_psett.Controls.Add(_psettok);
			htControls.Add("_psettok",_psettok);
			_psettc = new CEnhancedButton(this);
			_psettc.name = "_psettc";
			_psettc.Left = int.Parse("100");
			_psettc.Top = int.Parse("80");
			_psettc.Width = int.Parse("80");
			_psettc.Height = int.Parse("23");
			_psettc.Text = ("Отмена");
			_psettc.BackColor = System.Drawing.Color.FromArgb(-1);
			_psettc.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_psettc.Enabled = true;
			_psettc.Visible = true;
			_psettc.Font = new System.Drawing.Font(_psettc.Font.Name,int.Parse("8"),_psettc.Font.Style);
			_psettc.AddEvents();
			_psett.Controls.Add(_psettc);
			htControls.Add("_psettc",_psettc);
			_imgprev = new CEnhancedImage(this);
			_imgprev.name = "_imgprev";
			_imgprev.Left = int.Parse("115");
			_imgprev.Top = int.Parse("5");
			_imgprev.Width = int.Parse("60");
			_imgprev.Height = int.Parse("70");
			_imgprev.BackColor = System.Drawing.Color.FromArgb(-657956);
			_imgprev.Enabled = true;
			_imgprev.Visible = true;
			_imgprev.MyImageMode = "cStretchImage";
			_imgprev.AddEvents();
			_psett.Controls.Add(_imgprev);
			htControls.Add("_imgprev",_imgprev);
			// Placed at Top -70, above the visible area, so it is not seen yet can take focus and
			// keyboard input while the screen is locked.
			_block = new CEnhancedTextBox(this);
			_block.name = "_block";
			_block.Left = int.Parse("95");
			_block.Top = int.Parse("-70");
			_block.Width = int.Parse("75");
			_block.Height = int.Parse("22");
			_block.Text = ("");
			_block.BackColor = System.Drawing.Color.FromArgb(-1);
			_block.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_block.Enabled = true;
			_block.Visible = true;
			_block.Font = new System.Drawing.Font(_block.Font.Name,int.Parse("9"),_block.Font.Style);
			_block.multiline = bool.Parse("false");
			_block.AddEvents();
			_main.Controls.Add(_block);
			htControls.Add("_block",_block);
			// Control panel holding the start buttons, the backlight option and the interval.
			// _app_start moves it to the top-left corner.
			_pan = new CEnhancedPanel(this);
			_pan.name = "_pan";
			_pan.Left = int.Parse("218");
			_pan.Top = int.Parse("105");
			_pan.Width = int.Parse("240");
			_pan.Height = int.Parse("270");
			_pan.BackColor = System.Drawing.Color.FromArgb(-32640);
			_pan.Enabled = true;
			_pan.Visible = true;
			_pan.AddEvents();
			_main.Controls.Add(_pan);
			htControls.Add("_pan",_pan);
			// Transparent image buttons that show the time and the date text. The date control is
			// disabled, so it shows text only.
			_timel = new CEnhancedImageButton(this);
			_timel.name = "_timel";
			_timel.Left = int.Parse("10");
			_timel.Top = int.Parse("225");
			_timel.Width = int.Parse("220");
			_timel.Height = int.Parse("40");
			_timel.Text = ("");
			_timel.BackColor = System.Drawing.Color.FromArgb(-1);
			_timel.ForeColor = System.Drawing.Color.FromArgb(-1);
			_timel.imageMode = "cCenterImage";
			_timel.Transparent = bool.Parse("True");
			_timel.Enabled = true;
			_timel.Visible = true;
			_timel.Font = new System.Drawing.Font(_timel.Font.Name,int.Parse("24"),_timel.Font.Style);
			_timel.AddEvents();
			_main.Controls.Add(_timel);
			htControls.Add("_timel",_timel);
			_datel = new CEnhancedImageButton(this);
			_datel.name = "_datel";
			_datel.Left = int.Parse("10");
			_datel.Top = int.Parse("185");
			_datel.Width = int.Parse("220");
			_datel.Height = int.Parse("40");
			_datel.Text = ("");
			_datel.BackColor = System.Drawing.Color.FromArgb(-1);
			_datel.ForeColor = System.Drawing.Color.FromArgb(-1);
			_datel.imageMode = "cCenterImage";
			_datel.Transparent = bool.Parse("True");
			_datel.Enabled = false;
			_datel.Visible = true;
			_datel.Font = new System.Drawing.Font(_datel.Font.Name,int.Parse("16"),_datel.Font.Style);
			_datel.AddEvents();
			_main.Controls.Add(_datel);
			htControls.Add("_datel",_datel);
			_butt2 = new CEnhancedButton(this);
			_butt2.name = "_butt2";
			_butt2.Left = int.Parse("20");
			_butt2.Top = int.Parse("220");
			_butt2.Width = int.Parse("200");
			_butt2.Height = int.Parse("35");
			_butt2.Text = ("Запустить и Выкл. экран");
			_butt2.BackColor = System.Drawing.Color.FromArgb(-8323200);
			_butt2.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_butt2.Enabled = true;
			_butt2.Visible = true;
			_butt2.Font = new System.Drawing.Font(_butt2.Font.Name,int.Parse("11"),_butt2.Font.Style);
			_butt2.AddEvents();
			_pan.Controls.Add(_butt2);
			htControls.Add("_butt2",_butt2);
			_butt = new CEnhancedButton(this);
			_butt.name = "_butt";
			_butt.Left = int.Parse("20");
			_butt.Top = int.Parse("180");
			_butt.Width = int.Parse("200");
			_butt.Height = int.Parse("35");
			_butt.Text = ("Запустить");
			_butt.BackColor = System.Drawing.Color.FromArgb(-8323200);
			_butt.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_butt.Enabled = true;
			_butt.Visible = true;
			_butt.Font = new System.Drawing.Font(_butt.Font.Name,int.Parse("16"),_butt.Font.Style);
			_butt.AddEvents();
			_pan.Controls.Add(_butt);
			htControls.Add("_butt",_butt);
			_backlight = new CEnhancedCheckBox(this);
			_backlight.name = "_backlight";
			_backlight.Left = int.Parse("15");
			_backlight.Top = int.Parse("95");
			_backlight.Width = int.Parse("220");
			_backlight.Height = int.Parse("25");
			_backlight.Text = ("Держать подсветку");
			_backlight.BackColor = System.Drawing.Color.FromArgb(-32640);
			_backlight.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_backlight.Enabled = true;
			_backlight.Visible = true;
			_backlight.Checked = false;
			_backlight.Font = new System.Drawing.Font(_backlight.Font.Name,int.Parse("11"),_backlight.Font.Style);
			_backlight.AddEvents();
			_pan.Controls.Add(_backlight);
			htControls.Add("_backlight",_backlight);
			// Interval in minutes between KeepAlive calls, from 0 to 100, starting at 5.
			_waketime = new CEnhancedNumUpDown(this);
			_waketime.name = "_waketime";
			_waketime.Left = int.Parse("85");
			_waketime.Top = int.Parse("60");
			_waketime.Width = int.Parse("65");
			_waketime.Maximum = int.Parse("100");
			_waketime.Value = int.Parse("5");
			_waketime.BackColor = System.Drawing.Color.FromArgb(-1);
			_waketime.Enabled = true;
			_waketime.Visible = true;
			_waketime.AddEvents();
			_pan.Controls.Add(_waketime);
			htControls.Add("_waketime",_waketime);
			_l1 = new CEnhancedLabel(this);
			_l1.name = "_l1";
			_l1.Left = int.Parse("25");
			_l1.Top = int.Parse("20");
			_l1.Width = int.Parse("205");
			_l1.Height = int.Parse("25");
			_l1.Text = ("Интервал засыпания(мин.):");
			_l1.BackColor = System.Drawing.Color.FromArgb(-32640);
			_l1.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_l1.Enabled = true;
			_l1.Visible = true;
			_l1.Font = new System.Drawing.Font(_l1.Font.Name,int.Parse("11"),_l1.Font.Style);
			_pan.Controls.Add(_l1);
			htControls.Add("_l1",_l1);
			// Starts disabled; _butt_click turns it on. The 30000 ms interval must match the 30
			// seconds added in _twake_tick.
			_twake = new CEnhancedTimer(this);
			_twake.name = "_twake";
			_twake.Enabled = bool.Parse("False");
			_twake.Interval = int.Parse("30000");
			_twake.AddEvents();
			htControls.Add("_twake",_twake);
			// AddToObject takes the parent's name: the exit and menu items hang on the main form,
			// and the settings and about items hang under _menu3.
			_mexit = new CEnhancedMenu(this);
			_mexit.name = "_mexit";
			_mexit.Text = ("Выход");
			_mexit.Enabled = true;
			_mexit.Checked = bool.Parse("False");
			_mexit.AddToObject("_main");
			_mexit.AddEvents();
			htControls.Add("_mexit",_mexit);
			_menu3 = new CEnhancedMenu(this);
			_menu3.name = "_menu3";
			_menu3.Text = ("Меню");
			_menu3.Enabled = true;
			_menu3.Checked = bool.Parse("False");
			_menu3.AddToObject("_main");
			_menu3.AddEvents();
			htControls.Add("_menu3",_menu3);
			_msett = new CEnhancedMenu(this);
			_msett.name = "_msett";
			_msett.Text = ("Настройки");
			_msett.Enabled = true;
			_msett.Checked = bool.Parse("False");
			_msett.AddToObject("_menu3");
			_msett.AddEvents();
			htControls.Add("_msett",_msett);
			_mabout = new CEnhancedMenu(this);
			_mabout.name = "_mabout";
			_mabout.Text = ("О программе");
			_mabout.Enabled = true;
			_mabout.Checked = bool.Parse("False");
			_mabout.AddToObject("_menu3");
			_mabout.AddEvents();
			htControls.Add("_mabout",_mabout);
			// Separate about form, opened by _mabout_click and closed by the back menu item added
			// at the end.
			_about = new CEnhancedForm(this);
			_about.name = "_about";
			_about.Text = ("");
			_about.BackColor = System.Drawing.Color.FromArgb(-1);
			_about.graphics.FillRectangle(new System.Drawing.SolidBrush(_about.BackColor),0,0,_about.Width,_about.Height);
			_about.AddEvents();
			htControls.Add("_about",_about);
			_label16 = new CEnhancedLabel(this);
			_label16.name = "_label16";
			_label16.Left = int.Parse("5");
			_label16.Top = int.Parse("195");
			_label16.Width = int.Parse("230");
			_label16.Height = int.Parse("75");
			_label16.Text = ("Если Вам понравилась программа и Вы хотите поддержать дальнейшее её развитие, Вы можете перечислить пиво на мой мобильный кошелёк: 9000000000");
			_label16.BackColor = System.Drawing.Color.FromArgb(-1);
			_label16.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_label16.Enabled = true;
			_label16.Visible = true;
			_label16.Font = new System.Drawing.Font(_label16.Font.Name,int.Parse("9"),_label16.Font.Style);
			_about.Controls.Add(_label16);
			htControls.Add("_label16",_label16);
			_label12 = new CEnhancedLabel(this);
			_label12.name = "_label12";
			_label12.Left = int.Parse("0");
			_label12.Top = int.Parse("75");
			_label12.Width = int.Parse("230");
			_label12.Height = int.Parse("105");
			_label12.Text = ("Программа блокирующая устройство но непозволяющая ему засыпать.пригодится если вы оставили скачиваться большой файл наночь или решили послушать музыку а ваш плеер неподдерживает удержание.");
			_label12.BackColor = System.Drawing.Color.FromArgb(-1);
			_label12.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_label12.Enabled = true;
			_label12.Visible = true;
			_label12.Font = new System.Drawing.Font(_label12.Font.Name,int.Parse("9"),_label12.Font.Style);
			_about.Controls.Add(_label12);
			htControls.Add("_label12",_label12);
			_label11 = new CEnhancedLabel(this);
			_label11.name = "_label11";
			_label11.Left = int.Parse("25");
			_label11.Top = int.Parse("40");
			_label11.Width = int.Parse("220");
			_label11.Height = int.Parse("25");
			_label11.Text = ("(www.smartlocker.example)");
			_label11.BackColor = System.Drawing.Color.FromArgb(-1);
			_label11.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_label11.Enabled = true;
			_label11.Visible = true;
			_label11.Font = new System.Drawing.Font(_label11.Font.Name,int.Parse("12"),_label11.Font.Style);
			_about.Controls.Add(_label11);
			htControls.Add("_label11",_label11);
			_label10 = new CEnhancedLabel(this);
			_label10.name = "_label10";
			_label10.Left = int.Parse("180");
			_label10.Top = int.Parse("5");
			_label10.Width = int.Parse("75");
			_label10.Height = int.Parse("30");
			_label10.Text = ("v0.4");
			_label10.BackColor = System.Drawing.Color.FromArgb(-1);
			_label10.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_label10.Enabled = true;
			_label10.Visible = true;
			_label10.Font = new System.Drawing.Font(_label10.Font.Name,int.Parse("20"),_label10.Font.Style);
			_about.Controls.Add(_label10);
			htControls.Add("_label10",_label10);
			_label9 = new CEnhancedLabel(this);
			_label9.name = "_label9";
			_label9.Left = int.Parse("5");
			_label9.Top = int.Parse("5");
			_label9.Width = int.Parse("230");
			_label9.Height = int.Parse("40");
			_label9.Text = ("SmartLocker");
			_label9.BackColor = System.Drawing.Color.FromArgb(-1);
			_label9.ForeColor = System.Drawing.Color.FromArgb(-16777216);
			_label9.Enabled = true;
			_label9.Visible = true;
			_label9.Font = new System.Drawing.Font(_label9.Font.Name,int.Parse("20"),_label9.Font.Style);
			_about.Controls.Add(_label9);
			htControls.Add("_label9",_label9);
			_mback = new CEnhancedMenu(this);
			_mback.name = "_mback";
			_mback.Text = ("Назад");
			_mback.Enabled = true;
			_mback.Checked = bool.Parse("False");
			_mback.AddToObject("_about");
			_mback.AddEvents();
			htControls.Add("_mback",_mback);
		}
		
	}

}
