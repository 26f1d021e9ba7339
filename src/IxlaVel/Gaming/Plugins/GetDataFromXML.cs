/*
 * Reads one value out of an XML document by XPath.
 */
using System.Xml;

namespace IxlaVel.Gaming.Plugins
{
	public static class GetDataFromXML
	{
		/// <summary>
		/// The text of the first node the path selects, or empty when there is none.
		/// </summary>
		public static string RetriveFromXML(XmlDocument document, string xpath)
		{
			XmlNode node = document.SelectSingleNode(xpath);
			if (node == null)
			{
				return string.Empty;
			}
			return node.InnerText;
		}
	}
}
