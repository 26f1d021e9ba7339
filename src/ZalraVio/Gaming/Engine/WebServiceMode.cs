/*
 * Which base URL the web service manager uses.
 */
namespace ZalraVio.Gaming.Engine
{
	public enum WebServiceMode
	{
		Development,
		Live
	}
}
