/*
 * Parses profile XML and keeps the document and its root node for subclasses to read.
 */
using System.Xml;
using TorroTia.Exceptions;

namespace TorroTia.Profiles
{
    public class Profile
    {
        protected XmlDocument doc;
        protected XmlNode node;

        internal Profile()
        {
            doc = null;
            node = null;
        }

        internal Profile(string text)
        {
            doc = new XmlDocument();
            doc.InnerXml = text;
            // Any sibling of the root, such as an XML declaration or a comment, counts as a child
            // node and is rejected.
            if (doc.ChildNodes.Count != 1)
            {
                throw new SArgumentException("Invalid Node in Provider Profile");
            }

            node = doc.FirstChild;
        }
    }
}
