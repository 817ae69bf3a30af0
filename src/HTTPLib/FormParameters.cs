/*
 * Stores form parameters as name/content pairs in insertion order, keeping names exactly as given
 * and allowing duplicates; lookups match names ignoring case and return the first hit.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HTTPLib
{
	public class FormParameters
	{
		public class FormParametersDescriptor
		{
			public readonly string paramName;
			public readonly string paramContent;

			public FormParametersDescriptor(string name, string content)
			{
				paramName = name;
				paramContent = content;
			}
		}
		
		private List<FormParametersDescriptor> parameters = new List<FormParametersDescriptor>();
        
		public void AddParameter(string name, string content)
		{
			// Unlike header names, the name is not lower-cased here; case is folded only when
			// GetParameter compares.
			parameters.Add(new FormParametersDescriptor(name, content));
		}
		
		public FormParametersDescriptor[] GetParameters()
		{
			return parameters.ToArray();
		}
		
		/// <summary>
		/// Compares lower-cased stored names against the lower-cased argument and returns the first
		/// match, or null.
		/// </summary>
		public FormParametersDescriptor GetParameter(string parameter)
		{
			for (int i = 0; i < parameters.Count; ++i)
			{
				if (parameters[i].paramName.ToLower() == parameter.ToLower())
				{
					return parameters[i];
				}
			}
			
			return null;
		}
		
		public bool HasParameter(string parameter)
		{
			// True when any stored name equals the argument, ignoring case.
			return GetParameter(parameter) != null;
		}

		public int Count
		{
			get
			{
				return parameters.Count;
			}
		}
	}
}
