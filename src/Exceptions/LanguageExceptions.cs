/*
 * Exceptions the language classes throw when a category is missing, an ID is added twice, or an
 * extension is absent or undeclared; each message comes from string.Format over the constructor
 * arguments.
 */
using System;

namespace TALVINIX.Shared.Language.Exceptions
{
	public class CategoryNotFoundException : Exception
	{
		public CategoryNotFoundException(string categoryID) :
			base(string.Format("Category '{0}' not found", categoryID))
		{}
	}

	public class DuplicateElementException : Exception
	{
		private ExceptionContext	exceptionContext;
		private string				exceptionGroup;
		private string				exceptionElement;

		public string Context
		{
			// Language.AddCategory passes CategoryAttribute here, and Category.AddItem passes
			// ItemAttribute.
			get { return this.exceptionContext.ToString(); }
		}
		public string Group
		{
			get { return this.exceptionGroup; }
		}
		public string Element
		{
			get { return this.exceptionElement; }
		}

		/// <summary>
		/// Group is "Language" for a duplicate category, or the owning category ID for a duplicate
		/// item; element is the repeated ID.
		/// </summary>
		public DuplicateElementException(ExceptionContext context, string group, string element) : 
			base(string.Format("A duplicate element was specified in the {0} context. Operation details are [{1}, {2}]", context, group, element))
		{
			this.exceptionContext	= context;
			this.exceptionGroup		= group;
			this.exceptionElement	= element;
		}
	}

	public class ExtensionNotFoundException : Exception
	{
		private string	extensionName;

		public string	RequestedExtension
		{
			get { return this.extensionName; }
		}

		public ExtensionNotFoundException(string name) :
			base(string.Format("Missing or invalid extension requested: {0}", name))
		{
			this.extensionName = name;
		}
	}

	public class InvalidExtensionException : Exception
	{
		public InvalidExtensionException(string name) :
			base(string.Format("Extension '{0}' is not declared by the descriptor", name))
		{}

		/// <summary>
		/// Setters use this form so the message also shows the rejected value; removers use the
		/// one-argument form.
		/// </summary>
		public InvalidExtensionException(string name, string value) :
			base(string.Format("Extension '{0}' is not declared by the descriptor, value '{1}' not set", name, value))
		{}
	}
}
