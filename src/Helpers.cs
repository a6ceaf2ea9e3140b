/*
 * Extension methods that turn any object into an XML string and back with XmlSerializer. The save
 * system uses them to store its state as text.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
public static class Helper
{
public static string Serialize<T>(this T toSerialize)
{
    XmlSerializer xml = new XmlSerializer(typeof(T));
    StringWriter writer = new StringWriter();
    xml.Serialize(writer, toSerialize);
    return writer.ToString();
}

public static T Deserialize<T>(this string toDeserialize)
{
    XmlSerializer xml = new XmlSerializer(typeof(T));
    StringReader reader = new StringReader(toDeserialize);
    // DTD processing is prohibited and no resolver is set, so the loaded XML cannot pull in
    // external entities or document type definitions.
    XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
    using (XmlReader xmlReader = XmlReader.Create(reader, settings))
    {
        return (T)xml.Deserialize(xmlReader);
    }
}
}
