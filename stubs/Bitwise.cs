// Stand-in for the Bitwise library of Basic4ppc: bitwise operations on unsigned 32-bit numbers.
namespace Bitwise
{
	public class Bitwise
	{
		public uint OR(uint a, uint b)
		{
			return a | b;
		}

		public uint XOR(uint a, uint b)
		{
			return a ^ b;
		}
	}
}
