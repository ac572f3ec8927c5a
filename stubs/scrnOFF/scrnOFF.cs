// Stand-in for the device's scrnOFF.exe, which turns the screen off: says so on the console and ends.
class scrnOFF
{
	static void Main()
	{
		System.Console.WriteLine("scrnOFF: screen off");
	}
}
