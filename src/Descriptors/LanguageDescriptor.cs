using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TALVINIX.Shared.Language.Descriptors
{
	using Exceptions;

	/// <summary>
	/// Describes the fields and attributes of a language file: the standard ones, and the extensions
	/// declared by a descriptor XML file.
	/// </summary>
	internal class LanguageDescriptor : IHeaderDescriptor, ICategoryDescriptor, IItemDescriptor
	{
		#region Instance Variables

		/// <summary>
		/// Parser of each declaration tag found in a descriptor file
		/// </summary>
		private static readonly IList<DescriptorParserMap>	parserMaps = new List<DescriptorParserMap>
		{
			new DescriptorParserMap(DescriptorConstants.HeaderFieldExtensionTag, (target, extension) =>
				Declare(target.HeaderFields, target.HeaderFieldExtensions, extension.InnerText)),
			new DescriptorParserMap(DescriptorConstants.CategoryAttributeExtensionTag, (target, extension) =>
				Declare(target.CategoryAttributes, target.CategoryAttributeExtensions, extension.InnerText)),
			new DescriptorParserMap(DescriptorConstants.ItemFieldExtensionTag, (target, extension) =>
				Declare(target.ItemFields, target.ItemFieldExtensions, extension.InnerText)),
			new DescriptorParserMap(DescriptorConstants.ItemAttributeExtensionTag, (target, extension) =>
				Declare(target.ItemAttributes, target.ItemAttributeExtensions, extension.InnerText)),
		};

		private ICollection<string>	headerFields;
		private ICollection<string>	headerFieldExtensions;
		private ICollection<string>	categoryFields;
		private ICollection<string>	categoryAttributes;
		private ICollection<string>	categoryAttributeExtensions;
		private ICollection<string>	itemFields;
		private ICollection<string>	itemFieldExtensions;
		private ICollection<string>	itemAttributes;
		private ICollection<string>	itemAttributeExtensions;

		#endregion Instance Variables

		#region Constructors & Destructor

		/// <summary>
		/// Descriptor holding the standard fields and attributes, without extensions
		/// </summary>
		public LanguageDescriptor()
		{
			this.headerFields = new List<string> { DescriptorConstants.HeaderNameTag, DescriptorConstants.HeaderDescriptionTag,
				DescriptorConstants.HeaderDocumentVersionTag, DescriptorConstants.HeaderSchemaVersionTag };
			this.categoryFields		= new List<string> { DescriptorConstants.CategoryDescriptionTag };
			this.categoryAttributes	= new List<string> { DescriptorConstants.CategoryIdAttribute };
			this.itemFields			= new List<string> { DescriptorConstants.ItemMessageTag };
			this.itemAttributes		= new List<string> { DescriptorConstants.ItemIdAttribute };

			this.headerFieldExtensions			= new List<string>();
			this.categoryAttributeExtensions	= new List<string>();
			this.itemFieldExtensions			= new List<string>();
			this.itemAttributeExtensions		= new List<string>();
		}

		/// <summary>
		/// Descriptor holding the standard fields and attributes, and the extensions declared in a descriptor file
		/// </summary>
		/// <param name="fileName">Descriptor XML file</param>
		/// <exception cref="DescriptorNotFoundException">Thrown when the file can't be found or opened</exception>
		/// <exception cref="InvalidDescriptorException">Thrown when a declaration repeats a name of its set</exception>
		public LanguageDescriptor(string fileName) : this()
		{
			XmlDocument document = new XmlDocument();
			try
			{
				document.Load(fileName);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				throw new DescriptorNotFoundException(fileName, e);
			}

			foreach ( XmlNode declaration in document.DocumentElement.ChildNodes )
			{
				foreach ( DescriptorParserMap map in parserMaps )
				{
					if ( map.Tag == declaration.Name )
						map.Parser(this, declaration);
				}
			}
		}

		#endregion Constructors & Destructor

		#region Private Methods

		/// <summary>
		/// Add a declared extension to its set
		/// </summary>
		/// <param name="standard">Standard names of the set</param>
		/// <param name="extensions">Extension names of the set</param>
		/// <param name="name">Declared name</param>
		/// <exception cref="InvalidDescriptorException">Thrown when the name is already in the set</exception>
		private static void Declare(ICollection<string> standard, ICollection<string> extensions, string name)
		{
			if ( standard.Contains(name) || extensions.Contains(name) )
				throw new InvalidDescriptorException();
			extensions.Add(name);
		}

		#endregion Private Methods

		#region IHeaderDescriptor Interface

		public ICollection<string>	HeaderFields
		{
			get { return this.headerFields; }
		}

		public ICollection<string>	HeaderFieldExtensions
		{
			get { return this.headerFieldExtensions; }
		}

		#endregion IHeaderDescriptor Interface

		#region ICategoryDescriptor Interface

		public ICollection<string>	CategoryFields
		{
			get { return this.categoryFields; }
		}

		public ICollection<string>	CategoryAttributes
		{
			get { return this.categoryAttributes; }
		}

		public ICollection<string>	CategoryAttributeExtensions
		{
			get { return this.categoryAttributeExtensions; }
		}

		#endregion ICategoryDescriptor Interface

		#region IItemDescriptor Interface

		public ICollection<string>	ItemFields
		{
			get { return this.itemFields; }
		}

		public ICollection<string>	ItemFieldExtensions
		{
			get { return this.itemFieldExtensions; }
		}

		public ICollection<string>	ItemAttributes
		{
			get { return this.itemAttributes; }
		}

		public ICollection<string>	ItemAttributeExtensions
		{
			get { return this.itemAttributeExtensions; }
		}

		#endregion IItemDescriptor Interface
	}
}
