// Stand-in for the Mobage ad SDK's AdError: why an event was not reported.
namespace Mobage.Ad
{
	public class AdError
	{
		public AdError(string code)
		{
			Code = code;
		}

		public string Code { get; private set; }

		public override string ToString()
		{
			return Code;
		}
	}
}
