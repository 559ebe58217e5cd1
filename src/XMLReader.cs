using System;
using System.Xml;

/// <summary>
/// Reads a document into an XMLNode tree: the returned root holds the document's top elements.
/// </summary>
public class XMLReader
{
 public XMLNode read(String xml)
 {
  XmlDocument document = new XmlDocument();
  document.LoadXml(xml);
  XMLNode root = new XMLNode();
  AddChildren(document, root);
  return root;
 }

 static void AddChildren(XmlNode from, XMLNode to)
 {
  foreach(XmlNode child in from.ChildNodes)
  {
   if(child.NodeType != XmlNodeType.Element) continue;

   XMLNode node = new XMLNode();
   node.tagName = child.Name;
   node.content = child.InnerText;
   node.parentNode = to;
   foreach(XmlAttribute attribute in child.Attributes)
   {
    node.attributes[attribute.Name] = attribute.Value;
   }
   to.children.Add(node);
   AddChildren(child, node);
  }
 }
}
