// Stand-in for the device's Hardware library: says on the console what it was asked to do.
using System;

public class Hardware
{
	public void KeepAlive()
	{
		Console.WriteLine("Hardware: KeepAlive");
	}

	public void BackLightOn()
	{
		Console.WriteLine("Hardware: BackLightOn");
	}

	public void BackLightNormal()
	{
		Console.WriteLine("Hardware: BackLightNormal");
	}
}

// Stand-in for the device's HardKeys library: only its type is used.
public class HardKeys
{
}
