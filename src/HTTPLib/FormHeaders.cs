/*
 * Keeps an ordered list of header name/content pairs with names lower-cased on entry, so lookups
 * ignore the argument's case; duplicates are kept and the first match wins.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HTTPLib
{
	public class FormHeaders
	{
		public class FormHeaderDescriptor
		{
			public readonly string headerName;
			public readonly string headerContent;

			public FormHeaderDescriptor(string name, string content)
			{
				headerName = name;
				headerContent = content;
			}
		}
		
		private List<FormHeaderDescriptor> headers = new List<FormHeaderDescriptor>();
		
		public FormHeaders() : this(null)
		{
		}
		
		public FormHeaders(Dictionary<string, string> headers)
		{
			if (headers != null)
			{
				foreach(KeyValuePair<string, string> item in headers)
				{
					AddHeader(item.Key, item.Value);
				}
			}
		}
		
		public void AddHeader(string name, string content)
		{
			// The name is lower-cased before storing, so a null name throws; "Content-Type" is
			// stored as "content-type".
			headers.Add(new FormHeaderDescriptor(name.ToLower(), content));
		}
		
		public FormHeaderDescriptor[] GetHeaders()
		{
			return headers.ToArray();
		}
		
		public FormHeaderDescriptor GetHeader(string header)
		{
			for (int i = 0; i < headers.Count; ++i)
			{
				// Only the argument needs lower-casing here, because stored names already are.
				if (headers[i].headerName == header.ToLower())
				{
					return headers[i];
				}
			}
			
			return null;
		}
		
		public bool HasHeader(string header)
		{
			return GetHeader(header) != null;
		}
		
		public string GetHeaderContent(string header)
		{
			FormHeaderDescriptor descriptor = GetHeader(header);
			// A missing header yields an empty string, not null, so use HasHeader to tell absence
			// apart from an empty value.
			return descriptor != null ? descriptor.headerContent : string.Empty;
		}

		public int Count
		{
			get
			{
				return headers.Count;
			}
		}
	}
}
