using System.IO;
using System.Xml;

// Reads XML text into the XMLNode tree: each element is an XMLNode holding its trimmed text
// under "_text", its attributes under "@name" and its child elements, grouped by tag name, as an
// XMLNodeList under that name. The returned root holds the top-level elements the same way (the
// text may have several), so "dress>0>item3>0>category>0>_text" reads
// <dress><item3><category>hijab</category></item3></dress>.
public class XMLParser
{
	public XMLNode Parse(string content)
	{
		XMLNode root = this.newNode();
		XMLNodeList stack = new XMLNodeList();
		stack.Push(root);

		XmlReaderSettings settings = new XmlReaderSettings();
		settings.ConformanceLevel = ConformanceLevel.Fragment;
		settings.DtdProcessing = DtdProcessing.Ignore;
		settings.XmlResolver = null;
		settings.IgnoreComments = true;
		settings.IgnoreProcessingInstructions = true;
		settings.IgnoreWhitespace = true;

		using (XmlReader reader = XmlReader.Create(new StringReader(content), settings))
		{
			while (reader.Read())
			{
				XMLNode current = stack[stack.Count - 1] as XMLNode;
				switch (reader.NodeType)
				{
				case XmlNodeType.Element:
					XMLNode node = this.newNode();
					bool isEmpty = reader.IsEmptyElement;
					string name = reader.Name;
					while (reader.MoveToNextAttribute())
					{
						node["@" + reader.Name] = reader.Value;
					}
					XMLNodeList list = current[name] as XMLNodeList;
					if (list == null)
					{
						list = new XMLNodeList();
						current[name] = list;
					}
					list.Push(node);
					if (!isEmpty)
					{
						stack.Push(node);
					}
					break;
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.SignificantWhitespace:
					current["_text"] = (string)current["_text"] + reader.Value;
					break;
				case XmlNodeType.EndElement:
					current["_text"] = ((string)current["_text"]).Trim();
					stack.Pop();
					break;
				}
			}
		}
		return root;
	}

	private XMLNode newNode()
	{
		XMLNode node = new XMLNode();
		node["_text"] = string.Empty;
		return node;
	}
}
