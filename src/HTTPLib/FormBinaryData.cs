/*
 * Collects form file entries (field name, MIME type, file name, bytes) in insertion order; entries
 * are only appended, never removed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HTTPLib
{
	public class FormBinaryData
	{
		public class FormBinaryDataDescriptor
		{
			public readonly string fieldName;
			public readonly string mimeType;
			public readonly string fileName;
			public readonly byte[] dataContent;

			public FormBinaryDataDescriptor(string name, string mime, string file, byte[] data)
			{
				fieldName = name;
				mimeType = mime;
				dataContent = data;
				fileName = file;
			}
		}
		
		private List<FormBinaryDataDescriptor> binaryData = new List<FormBinaryDataDescriptor>();
		
		public FormBinaryData()
		{ }
		
		public void AddBinaryData(string name, string mime, string file, byte[] data)
		{
			binaryData.Add(new FormBinaryDataDescriptor(name, mime, file, data));
		}
		
		public FormBinaryDataDescriptor[] GetBinaryData()
		{
			// Returns a fresh array on each call, so changing that array leaves the stored list
			// alone, but the descriptors themselves are shared.
			return binaryData.ToArray();
		}

		public int Count
		{
			get
			{
				return binaryData.Count;
			}
		}
	}
}
