/*
 * A country's code and name.
 */
namespace IxlaVel.Gaming.Plugins
{
	public struct CountryInfo
	{
		public string CountryCode;
		public string CountryName;
	}
}
