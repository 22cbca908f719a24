/*
 * Provides an ICollection<T> that forwards every member to a collection fetched from a delegate, a
 * string key/value collection built on it that declares IXmlSerializable, and a helper that writes
 * key/value pairs as XML elements. Transaction's three constructors hand CollectionWrapper a fresh
 * List, an existing collection or a factory delegate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DaldaLor.Code;

public class Transaction : CollectionWrapper<KeyValuePair<string, string>>, IXmlSerializable
{
    public Transaction() :
        base(new List<KeyValuePair<string, string>>())
    {
    }

    public Transaction(ICollection<KeyValuePair<string, string>> baseCollection) :
        base(baseCollection)
    {
    }

    public Transaction(Func<ICollection<KeyValuePair<string, string>>> getCollection) :
        base(getCollection)
    {
    }


    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        TypeConverter typeConverter = TypeDescriptor.GetConverter(typeof(string));
    }

    public void WriteXml(XmlWriter writer)
    {
        TypeConverter typeConverter = TypeDescriptor.GetConverter(typeof(string));
    }
}
public static class XmlKeyValueListHelper
{
    /// <summary>
    /// Each pair becomes one element named from its key, holding the value as invariant text. Keys
    /// that are not valid XML names are escaped by XmlConvert.EncodeName, so "a b" becomes
    /// a_x0020_b. Duplicate keys give repeated elements in collection order.
    /// </summary>
    public static void WriteXml<T>(XmlWriter writer, ICollection<KeyValuePair<string, T>> collection,
        TypeConverter typeConverter)
    {
        foreach (var entry in collection)
        {
            writer.WriteStartElement(XmlConvert.EncodeName(entry.Key));
            writer.WriteValue(typeConverter.ConvertToInvariantString(entry.Value));
            writer.WriteEndElement();
        }
    }
}

public class CollectionWrapper<T> : ICollection<T>
{
    readonly Func<ICollection<T>> getCollection;

    /// <summary>
    /// The null check runs after the chained constructor, which accepts the non-null lambda; the
    /// lambda captures baseCollection, so this wrapper always targets that instance.
    /// </summary>
    public CollectionWrapper(ICollection<T> baseCollection) :
        this(() => baseCollection)
    {
        if (baseCollection == null)
            throw new ArgumentNullException();
    }

    public CollectionWrapper(Func<ICollection<T>> getCollection)
    {
        this.getCollection = getCollection ?? throw new ArgumentNullException();
    }

    /// <summary>
    /// True when other is the same instance (reference comparison) or a wrapper whose own check
    /// matches this collection, so two wrappers over one List report true.
    /// </summary>
    public bool IsWrapperFor(ICollection<T> other)
    {
        if (other == Collection)
            return true;
        if (other is CollectionWrapper<T> wrapper)
            return wrapper.IsWrapperFor(Collection);
        return false;
    }

    /// <summary>
    /// Invokes the delegate on every member call, so a factory returning a new collection each time
    /// sends Add and Count to different instances.
    /// </summary>
    ICollection<T> Collection => getCollection();

    #region ICollection<T> Members

    public void Add(T item)
    {
        Collection.Add(item);
    }

    public void Clear()
    {
        Collection.Clear();
    }

    public bool Contains(T item)
    {
        return Collection.Contains(item);
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
        Collection.CopyTo(array, arrayIndex);
    }

    public int Count => Collection.Count;

    public bool IsReadOnly => Collection.IsReadOnly;

    public bool Remove(T item)
    {
        return Collection.Remove(item);
    }

    #endregion

    #region IEnumerable<T> Members

    public IEnumerator<T> GetEnumerator()
    {
        return Collection.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion
}
