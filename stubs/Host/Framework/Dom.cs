// Stand-in for the XML DOM objects the host IDE returns from SelectNodesXML and GetXMLDocument. The
// controls were written against that DOM and call its members late-bound by their lower-case names, so
// these wrap System.Xml nodes under those names.
using System;
using System.Xml;

namespace Host
{
    public class DomNode
    {
        public readonly XmlNode Node;

        public DomNode(XmlNode node)
        {
            Node = node;
        }

        internal static DomNode Wrap(XmlNode node)
        {
            return node == null ? null : new DomNode(node);
        }

        public string nodeName
        {
            get { return Node.Name; }
        }

        /// <summary>
        /// The name of an attribute node.
        /// </summary>
        public string name
        {
            get { return Node.Name; }
        }

        public DomNodeList childNodes
        {
            get { return new DomNodeList(Node.ChildNodes); }
        }

        /// <summary>
        /// Live: removing an attribute shortens it.
        /// </summary>
        public DomNodeList attributes
        {
            get { return new DomNodeList(() => Node.Attributes.Count, i => Node.Attributes[i]); }
        }

        /// <summary>
        /// The attribute's value, or null when the element has no such attribute.
        /// </summary>
        public string getAttribute(string attributeName)
        {
            XmlAttribute attribute = ((XmlElement)Node).GetAttributeNode(attributeName);
            return attribute == null ? null : attribute.Value;
        }

        public void setAttribute(string attributeName, object value)
        {
            ((XmlElement)Node).SetAttribute(attributeName, Framework.Text(value));
        }

        public void removeAttribute(string attributeName)
        {
            ((XmlElement)Node).RemoveAttribute(attributeName);
        }

        public DomNodeList selectNodes(string path)
        {
            return new DomNodeList(Node.SelectNodes(path));
        }

        public DomNode selectSingleNode(string path)
        {
            return Wrap(Node.SelectSingleNode(path));
        }

        public DomNodeList getElementsByTagName(string tagName)
        {
            XmlDocument document = Node as XmlDocument;
            return new DomNodeList(document != null ? document.GetElementsByTagName(tagName) : ((XmlElement)Node).GetElementsByTagName(tagName));
        }
    }

    public class DomNodeList
    {
        private readonly Func<int> count;
        private readonly Func<int, XmlNode> item;

        public DomNodeList(XmlNodeList list) : this(() => list.Count, i => list[i])
        {
        }

        public DomNodeList(Func<int> count, Func<int, XmlNode> item)
        {
            this.count = count;
            this.item = item;
        }

        public int length
        {
            get { return count(); }
        }

        /// <summary>
        /// The node at that position, or null past the end.
        /// </summary>
        public DomNode this[int index]
        {
            get
            {
                return DomNode.Wrap(index >= 0 && index < count() ? item(index) : null);
            }
        }
    }
}
