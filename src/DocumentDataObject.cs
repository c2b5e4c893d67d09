/*
 * Models a named record as an object that owns an ordered list of name and value fields. Each
 * DocumentDataObject builds its own field collection and passes itself in, and the collection
 * stamps that owner onto every field added through either Add overload, so a field can reach its
 * object through Object.
 */
using System;
using System.Collections.Generic;

namespace Dalritor
{
	public class DocumentDataField
	{
		private DocumentDataObject dataObject;
		private string name;
		private string value;

		public DocumentDataObject Object
		{
			get { return this.dataObject; }
		}

		public String Name
		{
			get { return this.name; }
		}

		public String Value
		{
			get { return this.value; }
			// A null assignment is stored as an empty string, so Value never reads null after a
			// set.
			set { this.value = ((value != null) ? value : ""); }
		}

		public DocumentDataField(String name, String value)
		{
			this.name = name;
			this.value = value;
		}

		internal void SetObject(DocumentDataObject dataObject)
		{
			this.dataObject = dataObject;
		}
	}

	public class DocumentDataFieldCollection : ICollection<DocumentDataField>
	{
		private List<DocumentDataField> fields = new List<DocumentDataField>();
		private DocumentDataObject dataObject;

		public DocumentDataObject Object
		{
			get { return this.dataObject; }
		}

		public int Count
		{
			get { return this.fields.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		internal DocumentDataFieldCollection(DocumentDataObject dataObject)
		{
			this.dataObject = dataObject;
		}

		public void Add(String fieldName, String fieldValue)
		{
			Add(new DocumentDataField(fieldName, fieldValue));
		}

		/// <summary>
		/// Neither duplicate names nor a repeat of the same instance are rejected, and enumeration
		/// returns fields in insertion order.
		/// </summary>
		public void Add(DocumentDataField item)
		{
			this.fields.Add(item);
			item.SetObject(this.dataObject);
		}

		public void Clear()
		{
			this.fields.Clear();
		}

		/// <summary>
		/// Matches by reference, because DocumentDataField does not override Equals, so a separate
		/// field with equal name and value is not found.
		/// </summary>
		public bool Contains(DocumentDataField item)
		{
			return this.fields.Contains(item);
		}

		public void CopyTo(DocumentDataField[] array, int arrayIndex)
		{
			this.fields.CopyTo(array, arrayIndex);
		}

		public bool Remove(DocumentDataField item)
		{
			return this.fields.Remove(item);
		}

		public IEnumerator<DocumentDataField> GetEnumerator()
		{
			return this.fields.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.fields.GetEnumerator();
		}
	}

	public class DocumentDataObject
	{
		private String name;
		private DocumentDataFieldCollection fields;

		public String Name
		{
			get { return this.name; }
		}

		public DocumentDataFieldCollection Fields
		{
			get { return this.fields; }
		}

		public DocumentDataObject(String name)
		{
			this.name = name;
			// Passing this lets the collection record this object as the owner of each field added
			// later.
			this.fields = new DocumentDataFieldCollection(this);
		}
	}
}
