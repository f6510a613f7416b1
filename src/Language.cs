using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace TALVINIX.Shared.Language
{
	using Descriptors;
	using Exceptions;

	#region Language

	/// <summary>
	/// Encapsulates a language resource, new or from an existing data source
	/// </summary>
	/// <remarks>
	/// Each language is based off the XML descriptor specified by the header descriptor, and adheres to the same key- pair
	/// identification methodology.
	/// </remarks>
	class Language : ILanguage, IEnumerable<ICategory>, IDisposable, ILanguageWritable, IEnumerable<ICategoryWritable>
	{
		#region Instance Variables

		/// <summary>
		/// Store the data contained in the language header file
		/// </summary>
		internal const string	LanguageHeaderTag		= "descriptor";
		private string			languageName;
		private string			languageDescription;
		private string			languageDocVersion;
		private string			languageSchemaVersion;
		/// <summary>
		/// Store the data contained in the language category table from the source file
		/// </summary>
		private IHeaderDescriptor			localDescriptor;
		private IDictionary<string, Category>		categoryContainer;
		private IDictionary<string, string>			fieldExtensions;
		/// <summary>
		/// Flag used to suppress thrown exceptions
		/// </summary>
		private bool							isAccessErrorSuppressed;
		/// <summary>
		/// Store a record of missing elements referenced
		/// </summary>
		private IDictionary<string, ICollection<string>>	exportContainer;

		#endregion Instance Variables

		#region Properties

		protected IHeaderDescriptor			Descriptor
		{
			get { return localDescriptor; }
		}

		protected IDictionary<string, Category>		Categories
		{
			get { return categoryContainer; }
		}

		protected IDictionary<string, string>		Fields
		{
			get { return fieldExtensions; }
		}

		protected IDictionary<string, ICollection<string>>	Exports
		{
			get { return exportContainer; }
		}

		/// <summary>
		/// When true, a missing category or extension gives null or empty, and duplicate adds or
		/// invalid edits are ignored instead of throwing.
		/// </summary>
		internal bool		SuppressError
		{
			get { return isAccessErrorSuppressed; }
		}

		/// <summary>
		/// Schema version specified for the document
		/// </summary>
		internal string		SchemaVersion
		{
			get { return this.languageSchemaVersion; }
			// Null maps to empty, so this property never returns null. Name, Description and
			// DocumentVersion keep the same rule.
			set { this.languageSchemaVersion = value == null ? string.Empty : value; }
		}

		#endregion Properties

		#region Constructors & Destructor

		/// <summary>
		/// Default constructor which populates the language members with empty values
		/// </summary>
		/// <param name="descriptor">Field descriptor with which to parse the resources</param>
		/// <param name="suppressErrors">Suppress exception throwing</param>
		public Language(IHeaderDescriptor descriptor, bool suppressErrors)
		{
			// init the internal literals
			this.languageName		= string.Empty;
			this.languageDescription= string.Empty;
			this.languageDocVersion	= string.Empty;
			this.languageSchemaVersion = string.Empty;

			// capture the exception suppression flag
			this.isAccessErrorSuppressed = suppressErrors;
			// keep the XML element names for the parsing
			this.localDescriptor	= descriptor;
			// create the internal containers
			this.categoryContainer	= CreateCategoryContainer();
			this.fieldExtensions	= CreateExtensionContainer();
			this.exportContainer	= CreateExportContainer();
		}

		#endregion Constructors & Destructor

		#region Private Methods

		/// <summary>
		/// Parse the header block containg metadata about the language file
		/// </summary>
		/// <param name="header">First node in the document</param>
		internal void Parse(XmlNode header)
		{
			ICollection<string>	fieldDescriptors = Descriptor.HeaderFields;

			// Fields absent from the header are skipped and keep their current value, which is
			// empty on a fresh instance.
			foreach ( string descriptor in fieldDescriptors )
			{
				// Each descriptor name is evaluated as an XPath expression relative to header, so
				// header must be the descriptor element. Only the first match is read.
				XmlNode headerField = header.SelectSingleNode(descriptor);
				if ( headerField == null )
					continue;

				// Descriptor names other than the four header constants are ignored here, and
				// Serialize writes nothing for them either.
				switch ( descriptor )
				{
					case DescriptorConstants.HeaderNameTag				: Name = headerField.InnerText;					break;
					case DescriptorConstants.HeaderDescriptionTag		: Description = headerField.InnerText;			break;
					case DescriptorConstants.HeaderDocumentVersionTag	: DocumentVersion = headerField.InnerText;		break;
					case DescriptorConstants.HeaderSchemaVersionTag		: this.SchemaVersion = headerField.InnerText;	break;
				}
			}

			fieldDescriptors = Descriptor.HeaderFieldExtensions;
			IDictionary<string, string> extensions = this.Fields;
			foreach ( string extension in fieldDescriptors )
			{
				XmlNode fieldExtensions = header.SelectSingleNode(extension);
				if ( fieldExtensions == null )
					continue;
				// Parsing again overwrites an existing extension value instead of failing on the
				// duplicate key.
				if ( !extensions.ContainsKey(extension) )
					extensions.Add(extension, fieldExtensions.InnerText);
				else
					extensions[extension] = fieldExtensions.InnerText;
			}
		}

		/// <summary>
		/// Write out the header block
		/// </summary>
		/// <param name="generator">Owning document</param>
		/// <param name="parent">Parent node</param>
		/// <returns>Header node</returns>
		internal XmlNode Serialize(XmlDocument generator, XmlNode parent)
		{
			// create the header block
			XmlNode headBlock = generator.CreateNode(XmlNodeType.Element, LanguageHeaderTag, null);
			// The header element is attached to parent before its children are built. Parent
			// therefore already holds it if a later step throws.
			parent.AppendChild(headBlock);
			ICollection<string>	fieldDescriptors = Descriptor.HeaderFields;
			XmlNode holding = null;

			// Elements are written in the order the descriptor lists its header fields, not in a
			// fixed order.
			foreach ( string descriptor in fieldDescriptors )
			{
				switch ( descriptor )
				{
					case DescriptorConstants.HeaderNameTag :
						holding = generator.CreateNode(XmlNodeType.Element, descriptor, null);
						holding.InnerText = this.Name;
						headBlock.AppendChild(holding);
						break;
					case DescriptorConstants.HeaderDescriptionTag :
						holding = generator.CreateNode(XmlNodeType.Element, descriptor, null);
						holding.InnerText = this.Description;
						headBlock.AppendChild(holding);
						break;
					case DescriptorConstants.HeaderDocumentVersionTag :
						holding = generator.CreateNode(XmlNodeType.Element, descriptor, null);
						holding.InnerText = this.DocumentVersion;
						headBlock.AppendChild(holding);
						break;
					case DescriptorConstants.HeaderSchemaVersionTag :
						holding = generator.CreateNode(XmlNodeType.Element, descriptor, null);
						holding.InnerText = this.SchemaVersion;
						headBlock.AppendChild(holding);
						break;
				}
			}

			// save the extended header tags
			fieldDescriptors = Descriptor.HeaderFieldExtensions;
			IDictionary<string, string> extensions = this.Fields;
			// Every declared extension is written, with empty text when unset. A saved file
			// therefore carries the full extension set even if the source lacked some of them.
			foreach ( string extension in fieldDescriptors )
			{
				holding = generator.CreateNode(XmlNodeType.Element, extension, null);
				if ( extensions.ContainsKey(extension) )
					holding.InnerText = extensions[extension];
				else
					holding.InnerText = string.Empty;
				headBlock.AppendChild(holding);
			}

			return headBlock;
		}

		/// <summary>
		/// Create the internal collection for holding references to categories
		/// </summary>
		/// <returns>IDictionary instance</returns>
		static private IDictionary<string, Category>	CreateCategoryContainer()
		{
			return new Dictionary<string, Category>();
		}

		/// <summary>
		/// Create the internal collection for extensions
		/// </summary>
		/// <returns>IDictionary instance</returns>
		static private IDictionary<string, string>		CreateExtensionContainer()
		{
			return new Dictionary<string, string>();
		}

		/// <summary>
		/// Create the container used to hold unmatched elements
		/// </summary>
		/// <returns>IDictionary instance</returns>
		static private IDictionary<string, ICollection<string>>	CreateExportContainer()
		{
			return new Dictionary<string, ICollection<string>>();
		}

		/// <summary>
		/// Method to record an unmatched element
		/// </summary>
		/// <param name="categoryID">Category to match</param>
		/// <param name="itemID">Item ID to match</param>
		[System.Diagnostics.Conditional("EXPORT_MISSING")] // build config dependent
		private void	ExportElement(string categoryID, string itemID)
		{
			try
			{
				IDictionary<string, ICollection<string>> unmatched = this.Exports;
				// Each category ID maps to a list of item IDs, each recorded once. A repeated item
				// ID is not added again.
				if ( unmatched.ContainsKey(categoryID) )
				{
					if ( !unmatched[categoryID].Contains(itemID) )
						unmatched[categoryID].Add(itemID);
				}
				else
				{
					unmatched.Add(categoryID, new List<string>());
					unmatched[categoryID].Add(itemID);
				}
			}
			catch (NullReferenceException) { }
		}


		#endregion Private Methods

		#region IEnumerable Interface

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// The non-generic enumerator and both generic enumerators all walk the same category
			// dictionary.
			return new Enumerators.LanguageEnumerator<Category, ICategory>(this.Categories);
		}

		#endregion IEnumerable

		#region ILanguage Importer Implementation

		/// <summary>
		/// Name of the specified language
		/// </summary>
		public string		Name
		{
			get { return this.languageName; }
			private set { this.languageName = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Description of the specified language
		/// </summary>
		public string		Description
		{
			get { return this.languageDescription; }
			private set { this.languageDescription = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Version specified for the document/language
		/// </summary>
		public string		DocumentVersion
		{
			get { return this.languageDocVersion; }
			private set { this.languageDocVersion = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Returns the Category instance represented by the key
		/// </summary>
		/// <param name="categoryID">Category ID</param>
		/// <returns>Category instance if found, null if not</returns>
		/// <exception cref="CategoryNotFoundException">Thrown when no Category exists using key</exception>
		public ICategory	this[string categoryID]
		{
			get
			{
			    try
			    {
			        ICategory	category = null;
			        var categories = this.Categories;
			        if ( categories.ContainsKey(categoryID) )
			        {
			            category = categories[categoryID];
			        }
			        else if ( !this.SuppressError )
			        {
			        	throw new CategoryNotFoundException(categoryID);
				    }
				    return category;
				}
				catch (NullReferenceException)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Return the message field for the specified categroy and item ID
		/// </summary>
		/// <param name="categoryID">Category ID to access</param>
		/// <param name="itemID">Item ID to access</param>
		/// <returns>Message if set, otherwise string.Empty</returns>
		public string	GetMessage(string categoryID, string itemID)
		{
		    // string.Empty comes back for a missing category or item only when errors are
		    // suppressed. Otherwise the indexers' not-found exceptions propagate out of this
		    // method, because only NullReferenceException is caught.
		    try
		    {
		        ICategory category = this[categoryID];
		        if ( category == null )
		            return string.Empty;
		        IItem	item = category[itemID];
		        if ( item == null )
		            return string.Empty;
			    return item.Message;
			}
			catch (NullReferenceException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Return the requested extended information from a category item
		/// </summary>
		/// <param name="categoryID">Category ID to access</param>
		/// <param name="itemID">Item ID to access</param>
		/// <param name="fieldName">XML element to return</param>
		/// <returns>Extended value if found, or string.Empty</returns>
		public string	GetItemInfo(string categoryID, string itemID, string fieldName)
		{
		    // As in GetMessage, missing keys return string.Empty only under suppression.
		    // Item.GetExtendedInfo also obeys the item's own flag, which may differ from this
		    // language's.
		    try
		    {
		        ICategory category = this[categoryID];
		        if ( category == null )
		            return string.Empty;
		        IItem	item = category[itemID];
		        if ( item == null )
		            return string.Empty;
			    return item.GetExtendedInfo(fieldName);
			}
			catch (NullReferenceException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Return an extended information block stored in the header.
		/// </summary>
		/// <param name="fieldName">XML element to return</param>
		/// <returns>Extended value if found, or string.Empty</returns>
		/// <exception cref="ExtensionNotFoundException">Thrown when fieldName is not the exact name of an extension</exception>
		public string	GetExtendedInfo(string fieldName)
		{
		    // Fields holds only extensions read from the source header or set through
		    // SetExtendedInfo. A declared extension that the file lacked counts as not found here.
		    try
		    {
		        string	info = string.Empty;
			    IDictionary<string, string>	fieldExtensions = this.Fields;
			    if ( fieldExtensions.ContainsKey(fieldName) )
			    {
			        info = this.Fields[fieldName];
			    }
			    else if ( !this.SuppressError )
			    {
			        throw new ExtensionNotFoundException(fieldName);
			    }
				return info;
			}
			catch (NullReferenceException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Return an enumerator for use with a foreach statement
		/// </summary>
		/// <returns>Enumerator pointing to the category collection</returns>
		public IEnumerator<ICategory> GetEnumerator()
		{
			return new Enumerators.LanguageEnumerator<Category, ICategory>(this.Categories);
		}


		#endregion ILanguage Importer Implementation

		#region ILanguage Exporter Implementation
		
		/// <summary>
		/// Returns the Category instance represented by the key
		/// </summary>
		/// <param name="categoryID">Category ID</param>
		/// <returns>Category instance if found, null if not</returns>
		/// <exception cref="CategoryNotFoundException">Thrown when no Category exists using key</exception>
		ICategoryWritable	ILanguageWritable.this[string categoryID]
		{
			// This performs the same lookup as the read-only indexer. Edits through the returned
			// interface change the stored Category object itself.
			get
			{
			    try
			    {
			        ICategoryWritable	category = null;
			        var categories = this.Categories;
			        if ( categories.ContainsKey(categoryID) )
			        {
			            category = categories[categoryID];
			        }
			        else if ( !this.SuppressError )
			        {
			        	throw new CategoryNotFoundException(categoryID);
				    }
				    return category;
				}
				catch (NullReferenceException)
				{
					return null;
				}
			}
		}

		public void		SetName(string name)
		{
			this.Name = name;
		}

		public void		SetDescription(string description)
		{
			this.Description = description;
		}

		public void		SetDocumentVersion(string documentVersion)
		{
			this.DocumentVersion = documentVersion;
		}

		/// <summary>
		/// Add a category to the collection
		/// </summary>
		/// <param name="category">Category to add</param>
		public void	AddCategory(ICategoryWritable category)
		{
			// A null category, or a call after Dispose, is ignored through the caught
			// NullReferenceException.
			try
			{
				string categoryID		= category.ID;
				var categories			= this.Categories;
				// The entry is keyed by the category's ID at the moment of adding. A later SetID
				// on that same category does not move it to a new key, so lookups must still use
				// the old ID.
				if ( !categories.ContainsKey(categoryID) )
				{
					Category categoryInst = category as Category;
					categories.Add(categoryID, categoryInst);
				}
				else if ( !this.SuppressError )
				{
					// Under suppression a duplicate ID keeps the first category and drops the new
					// one.
					throw new DuplicateElementException(ExceptionContext.CategoryAttribute, "Language", category.ID);
				}
			}
			catch(NullReferenceException)
			{}
		}

		/// <summary>
		/// Remove a category from the collection
		/// </summary>
		/// <param name="category">Category to remove</param>
		public void RemoveCategory(ICategoryWritable category)
		{
			// A null category throws here, because this dereference sits outside the try block of
			// the string overload.
			RemoveCategory(category.ID);
		}

		/// <summary>
		/// Remove a category from the collection
		/// </summary>
		/// <param name="categoryID">Category to remove</param>
		public void RemoveCategory(string categoryID)
		{
			try
			{
				IDictionary<string, Category>	categories = this.Categories;
				// Removing an unknown ID throws CategoryNotFoundException, or does nothing when
				// errors are suppressed.
				if ( categories.ContainsKey(categoryID) )
				{
					categories.Remove(categoryID);
				}
				else if ( !this.SuppressError )
				{
					throw new CategoryNotFoundException(categoryID);
				}
			}
			catch(NullReferenceException)
			{}
		}

		/// <summary>
		/// Set the value for the extended information
		/// </summary>
		/// <param name="fieldName">XML element to update</param>
		/// <param name="fieldValue">New value for the XML element</param>
		/// <exception cref="InvalidExtensionException">thrown when fieldName is not the exact name of an extension</exception>
		public void SetExtendedInfo(string fieldName, string fieldValue)
		{
			try
			{
				// Only names the descriptor declares as header extensions are accepted. An
				// undeclared name throws InvalidExtensionException, or changes nothing under
				// suppression.
				if ( Descriptor.HeaderFieldExtensions.Contains(fieldName) )
				{
					IDictionary<string, string> fieldExtensions = this.Fields;
					if ( fieldExtensions.ContainsKey(fieldName) )
						fieldExtensions[fieldName] = fieldValue;
					else
						fieldExtensions.Add(fieldName, fieldValue);
				}
				else if ( !this.SuppressError )
				{
					throw new InvalidExtensionException(fieldName, fieldValue);
				}
			}
			catch (NullReferenceException)
			{}
		}

		/// <summary>
		/// Remove an extended information block
		/// </summary>
		/// <param name="fieldName">XML element</param>
		public void		RemoveExtendedInfo(string fieldName)
		{
			try
			{
				// Removing a declared extension that was never set does nothing. Serialize still
				// writes that element with empty text.
				if ( Descriptor.HeaderFieldExtensions.Contains(fieldName) )
				{
					IDictionary<string, string> fieldExtensions = this.Fields;
					if ( fieldExtensions.ContainsKey(fieldName) )
						fieldExtensions.Remove(fieldName);
				}
				else if ( !this.SuppressError )
				{
					throw new InvalidExtensionException(fieldName);
				}
			}
			catch (NullReferenceException)
			{}
		}

		/// <summary>
		/// Save the collection to the specified file.
		/// </summary>
		/// <param name="fileName">Absolute or relative filename</param>
		public void		Save(string fileName)
		{
			LanguageManager.Save(fileName, this);
		}




		IEnumerator<ICategoryWritable> IEnumerable<ICategoryWritable>.GetEnumerator()
		{
			return new Enumerators.LanguageEnumerator<Category, ICategoryWritable>(this.Categories);
		}

		#endregion

		#region IDisposable Interface

		/// <summary>
		/// Clears and nulls every container, and a second call is harmless. Afterwards the guarded
		/// reads return null or empty and the guarded edits do nothing. The categories themselves
		/// are only dropped from the map.
		/// </summary>
		public void Dispose()
		{
			if ( this.categoryContainer != null )
			{
				this.categoryContainer.Clear();
				this.categoryContainer = null;
			}
			if ( this.fieldExtensions != null )
			{
				this.fieldExtensions.Clear();
				this.fieldExtensions = null;
			}
			if ( this.exportContainer != null )
			{
				this.exportContainer.Clear();
				this.exportContainer = null;
			}
		}

		#endregion IDisposable
	}

	#endregion Language

	#region Category

	/// <summary>
	/// Represents the fields found in a language category element
	/// </summary>
	class Category : ICategory, IEnumerable<IItem>, ICategoryWritable, IEnumerable<IItemWritable>
	{
		#region Instance Variables

		internal const string		CategoryTag							= "category";
		/// <summary>
		/// Store the data contained in the language category element from the source file
		/// </summary>
		private string				categoryID;
		private string				categoryDescription;
		private ICategoryDescriptor	localDescriptor;
		private IDictionary<string, Item>	itemContainer;
		private IDictionary<string, string>	attributeExtensions;
		/// <summary>
		/// Flag used to suppress thrown exceptions
		/// </summary>
		private bool				isAccessErrorSuppressed;

		#endregion Instance Variables

		#region Properties

		protected ICategoryDescriptor	Descriptor
		{
			get { return localDescriptor; }
		}
		protected IDictionary<string, Item>	Items
		{
			get { return itemContainer; }
		}
		protected IDictionary<string, string>	Attributes
		{
			get { return attributeExtensions; }
		}

		/// <summary>
		/// Exception suppression flag
		/// </summary>
		internal bool	SuppressError
		{
			get { return isAccessErrorSuppressed; }
		}

		#endregion Properties

		#region Constructors & Destructor

		/// <summary>
		/// Default constructor which populates the category block with empty values
		/// </summary>
		public Category(ICategoryDescriptor descriptor, bool suppressErrors)
		{
			// init the internal literals
			this.categoryID				= string.Empty;
			this.categoryDescription	= string.Empty;
			// capture the exception suppression flag
			this.isAccessErrorSuppressed = suppressErrors;

			this.localDescriptor		= descriptor;
			this.itemContainer			= CreateItemContainer();
			this.attributeExtensions	= CreateExtensionContainer();
		}

		#endregion Constructors & Destructor

		#region Private Methods

		/// <summary>
		/// Method to parse a category element
		/// </summary>
		/// <param name="category">Category element</param>
		internal void Parse(XmlNode category)
		{
			// first, look for any standard elements
			ICollection<string> fields = Descriptor.CategoryFields;
			foreach(string field in fields)
			{
				XmlNode fieldNode = category.SelectSingleNode(field);
				if ( fieldNode == null )
					continue;
				switch( field )
				{
					case DescriptorConstants.CategoryDescriptionTag	: Description	= fieldNode.InnerText; break;
				}
			}

			// then, look for any pre-defined attributes
			ICollection<string> attributes = Descriptor.CategoryAttributes;
			foreach ( string attrName in attributes )
			{
				XmlAttribute attr = category.Attributes[attrName];
				if ( attr == null )
					continue;
				switch ( attrName )
				{
					// The ID comes only from the id attribute, never from a child element.
					case DescriptorConstants.CategoryIdAttribute : ID = attr.InnerText; break;
				}
			}

			// and finally, grab any other specified attributes
			attributes = Descriptor.CategoryAttributeExtensions;
			IDictionary<string, string> localExtensions = this.Attributes;
			foreach ( string extension in attributes )
			{
				XmlAttribute attr = category.Attributes[extension];
				if ( attr == null )
					continue;
				// Parsing again overwrites an existing extension attribute instead of failing on
				// the key.
				if ( !localExtensions.ContainsKey(extension) )
					localExtensions.Add(extension, attr.InnerText);
				else
					localExtensions[extension] = attr.InnerText;
			}
		}

		/// <summary>
		/// Serialize a category element
		/// </summary>
		/// <param name="generator">Owning document</param>
		/// <param name="parent">Category parent</param>
		/// <returns>Category node</returns>
		internal XmlNode Serialize(XmlDocument generator, XmlNode parent)
		{
			// create the category block
			XmlNode block = generator.CreateNode(XmlNodeType.Element, CategoryTag, null);
			parent.AppendChild(block);

			// first, the standard elements
			ICollection<string> fields = Descriptor.CategoryFields;
			XmlNode holding = null;
			foreach(string field in fields)
			{
				switch( field )
				{
					case DescriptorConstants.CategoryDescriptionTag :
						holding = generator.CreateNode(XmlNodeType.Element, field, null);
						holding.InnerText = this.Description;
						block.AppendChild(holding);
						break;
				}
			}

			// then, the pre-defined attributes
			ICollection<string> attributes = Descriptor.CategoryAttributes;
			XmlAttribute attrHolding = null;
			foreach ( string attrName in attributes )
			{
				switch ( attrName )
				{
					case DescriptorConstants.CategoryIdAttribute : 
						attrHolding = generator.CreateAttribute(attrName);
						attrHolding.InnerText = this.ID;
						block.Attributes.Append(attrHolding);
						break;
				}
			}

			// and finally, any other specified attributes
			attributes = Descriptor.CategoryAttributeExtensions;
			IDictionary<string, string> localExtensions = this.Attributes;
			// Every declared extension attribute is written, with empty text when unset.
			foreach ( string extension in attributes )
			{
				attrHolding = generator.CreateAttribute(extension);
				if ( localExtensions.ContainsKey(extension) )
					attrHolding.InnerText = localExtensions[extension];
				else
					attrHolding.InnerText = string.Empty;
				// XmlAttributeCollection.Append replaces any attribute of the same name. If an
				// extension shares the id's name, the extension's value is the one saved.
				block.Attributes.Append(attrHolding);
			}

			return block;
		}

		/// <summary>
		/// Create the internal Item container
		/// </summary>
		/// <returns>IDictionary of Items</returns>
		static private IDictionary<string, Item>	CreateItemContainer()
		{
			return new Dictionary<string, Item>();
		}

		/// <summary>
		/// Create the internal collection for extensions
		/// </summary>
		/// <returns>IDictionary instance</returns>
		static private IDictionary<string, string>		CreateExtensionContainer()
		{
			return new Dictionary<string, string>();
		}

		#endregion Private Methods

		#region IEnumerable Interface

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new Enumerators.LanguageEnumerator<Item, IItem>(Items);
		}

		#endregion IEnumerable

		#region ICategory Importer Implementation

		public string			ID
		{
			get { return this.categoryID; }
			private set { this.categoryID = value == null ? string.Empty : value; }
		}

		public string			Description
		{
			get { return this.categoryDescription; }
			private set { this.categoryDescription = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Return an IItem reference by index
		/// </summary>
		/// <param name="itemID">Item within</param>
		/// <returns>Child enumeration instance, null if not found</returns>
		public IItem this[string itemID]
		{
			get
			{
			    try
			    {
			        IItem	item = null;
			        var items = this.Items;
			        if ( items.ContainsKey(itemID) )
			        {
			            item = items[itemID];
			        }
			        else if ( !this.SuppressError )
			        {
			        	// The exception carries the owning category's ID along with the missing
			        	// item ID.
			        	throw new ItemNotFoundException(this.ID, itemID);
				    }
				    return item;
				}
				catch (NullReferenceException)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Access extended attributes not accounted for in the standard
		/// </summary>
		/// <param name="attributeName">Attribute name</param>
		/// <returns>Value of attribute or string.Empty</returns>
		public string GetAttribute(string attributeName)
		{
			try
			{
				string value = string.Empty;
				IDictionary<string, string> attributes = this.Attributes;
				if ( attributes.ContainsKey(attributeName) )
				{
					value = attributes[attributeName];
				}
				else if ( !this.SuppressError )
				{
					throw new ExtensionNotFoundException(attributeName);
				}
				return value;
			}
			catch (NullReferenceException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Return an enumerator for use with a foreach statement
		/// </summary>
		/// <returns>Enumerator pointing to the item collection</returns>
		public IEnumerator<IItem> GetEnumerator()
		{
			return new Enumerators.LanguageEnumerator<Item, IItem>(Items);
		}


		#endregion ICategory Importer Implementation

		#region ICategory Exporter Implementation

		/// <summary>
		/// Return an IItem reference by index
		/// </summary>
		/// <param name="itemID">Item within</param>
		/// <returns>Child enumeration instance, null if not found</returns>
		IItemWritable	ICategoryWritable.this[string itemID]
		{
			// This lookup matches the read-only indexer. The returned interface refers to the
			// stored Item itself.
			get
			{
			    try
			    {
			        IItemWritable	item = null;
			        var items = this.Items;
			        if ( items.ContainsKey(itemID) )
			        {
			            item = items[itemID];
			        }
			        else if ( !this.SuppressError )
			        {
			        	throw new ItemNotFoundException(this.ID, itemID);
				    }
				    return item;
				}
				catch (NullReferenceException)
				{
					return null;
				}
			}
		}

		public void		SetID(string categoryID)
		{
			this.ID = categoryID;
		}

		public void		SetDescription(string description)
		{
			this.Description = description;
		}

		/// <summary>
		/// Add a item to the collection
		/// </summary>
		/// <param name="item">Item to add</param>
		public void AddItem(IItemWritable item)
		{
			try
			{
				string itemID = item.ID;
				IDictionary<string, Item>	items = this.Items;
				// The entry is keyed by the item's ID at the moment of adding. Calling SetID
				// afterwards leaves the entry under the old key.
				if ( !items.ContainsKey(itemID) )
				{
					Item itemInst = item as Item;
					items.Add(itemID, itemInst);
				}
				else if ( !this.SuppressError )
				{
					// Under suppression a duplicate item ID keeps the first item and drops the new
					// one.
					throw new DuplicateElementException(ExceptionContext.ItemAttribute, this.ID, item.ID);
				}
			}
			catch(NullReferenceException)
			{ }
		}

		/// <summary>
		/// Remove a item from the collection
		/// </summary>
		/// <param name="item">Item to remove</param>
		public void RemoveItem(IItemWritable item)
		{
			// A null item throws here, outside the try block of the string overload.
			RemoveItem(item.ID);
		}

		/// <summary>
		/// Remove a Item from the collection
		/// </summary>
		/// <param name="itemID">Item to remove</param>
		public void RemoveItem(string itemID)
		{
			try
			{
				IDictionary<string, Item>	items = this.Items;
				if ( items.ContainsKey(itemID) )
				{
					items.Remove(itemID);
				}
				else if ( !this.SuppressError )
				{
					throw new ItemNotFoundException(this.ID, itemID);
				}
			}
			catch(NullReferenceException)
			{ }
		}

		/// <summary>
		/// Change or add an attribute to the collection
		/// </summary>
		/// <param name="attributeName">XML attribute</param>
		/// <param name="attributeValue">Attribute value</param>
		public void SetAttribute(string attributeName, string attributeValue)
		{
			try
			{
				// Only declared attribute extensions are accepted. Anything else throws
				// InvalidExtensionException, or is ignored under suppression.
				if ( Descriptor.CategoryAttributeExtensions.Contains(attributeName) )
				{
					IDictionary<string, string> extensions = this.Attributes;
					if ( extensions.ContainsKey(attributeName) )
						extensions[attributeName] = attributeValue;
					else
						extensions.Add(attributeName, attributeValue);
				}
				else if ( !this.SuppressError )
				{
					throw new InvalidExtensionException(attributeName, attributeValue);
				}
			}
			catch (NullReferenceException)
			{}
		}

		/// <summary>
		/// Remove an attribute from the collection
		/// </summary>
		/// <param name="attributeName">XML attribute</param>
		public void RemoveAttribute(string attributeName)
		{
			try
			{
				// Removing a declared attribute that was never set does nothing. Serialize still
				// emits it with an empty value.
				if ( Descriptor.CategoryAttributeExtensions.Contains(attributeName) )
				{
					IDictionary<string, string> extensions = this.Attributes;
					if ( extensions.ContainsKey(attributeName) )
						extensions.Remove(attributeName);
				}
				else if ( !this.SuppressError )
				{
					throw new InvalidExtensionException(attributeName);
				}
			}
			catch (NullReferenceException)
			{}
		}

		IEnumerator<IItemWritable> IEnumerable<IItemWritable>.GetEnumerator()
		{
			return new Enumerators.LanguageEnumerator<Item, IItemWritable>(this.Items);
		}

		#endregion ICategory Exporter Implementation
	}

	#endregion Category

	#region Item

	/// <summary>
	/// Represents the fields found in a language item tag
	/// </summary>
	class Item : IItem, IItemWritable
	{
		#region Instance Variables

		internal const string		ItemTag					= "item";

		/// <summary>
		/// Store the data contained in the language item element from the source file
		/// </summary>
		private string				itemID;
		private string				itemMessage;
		private IItemDescriptor		localDescriptor;
		private IDictionary<string, string>		attributeExtensions;
		private IDictionary<string, string>		fieldExtensions;
		/// <summary>
		/// Flag used to suppress thrown exceptions
		/// </summary>
		private bool				isAccessErrorSuppressed;

		#endregion Instance Variables

		#region Properties

		protected IItemDescriptor	Descriptor
		{
			get { return localDescriptor; }
		}
		protected IDictionary<string, string>	Attributes
		{
			get { return attributeExtensions; }
		}
		protected IDictionary<string, string>	Fields
		{
			get { return fieldExtensions; }
		}

		/// <summary>
		/// Exception suppression flag
		/// </summary>
		internal bool	SuppressError
		{
			get { return isAccessErrorSuppressed; }
		}

		#endregion Properties

		#region Constructors & Destructor

		/// <summary>
		/// Default constructor which populates the item block with empty values
		/// </summary>
		public Item(IItemDescriptor descriptor, bool suppressErrors)
		{
			// init the internal literals
			this.itemID				= string.Empty;
			this.itemMessage		= string.Empty;
			// capture the exception suppression flag
			this.isAccessErrorSuppressed = suppressErrors;

			this.localDescriptor	= descriptor;
			this.attributeExtensions= CreateContainer();
			this.fieldExtensions	= CreateContainer();
		}

		#endregion Constructors & Destructor

		#region Private Methods

		/// <summary>
		/// Method to parse an item element
		/// </summary>
		/// <param name="item">Item element</param>
		internal void Parse(XmlNode item)
		{
			// first, look for standard elements
			ICollection<string> fields = Descriptor.ItemFields;
			foreach ( string field in fields )
			{
				XmlNode fieldNode = item.SelectSingleNode(field);
				if ( fieldNode == null )
					continue;
				switch ( field )
				{
					// Only the message tag is recognised among the standard fields. Other names in
					// ItemFields are ignored here and in Serialize.
					case DescriptorConstants.ItemMessageTag : Message	= fieldNode.InnerText; break;
				}
			}

			fields = Descriptor.ItemFieldExtensions;
			IDictionary<string, string> extensions = this.Fields;
			foreach ( string extension in fields )
			{
				XmlNode extNode = item.SelectSingleNode(extension);
				if ( extNode == null )
					continue;
				// Parsing again overwrites an existing field extension instead of failing on the
				// key.
				if ( !extensions.ContainsKey(extension) )
					extensions.Add(extension, extNode.InnerText);
				else
					extensions[extension] = extNode.InnerText;
			}


			// then, look for any pre-defined attributes
			fields = Descriptor.ItemAttributes;
			foreach ( string name in fields )
			{
				XmlAttribute attr = item.Attributes[name];
				if ( attr == null )
					continue;
				switch ( name )
				{
					case DescriptorConstants.ItemIdAttribute : ID = attr.InnerText; break;
				}
			}

			// and finally, grab any other attributes
			fields = Descriptor.ItemAttributeExtensions;
			IDictionary<string, string> attributes = this.Attributes;
			foreach ( string attrName in fields )
			{
				XmlAttribute attr = item.Attributes[attrName];
				if ( attr == null )
					continue;
				if ( !attributes.ContainsKey(attrName) )
					attributes.Add(attrName, attr.InnerText);
				else
					attributes[attrName] = attr.InnerText;
			}
		}

		/// <summary>
		/// Serialize an item element
		/// </summary>
		/// <param name="generator">Owning document</param>
		/// <param name="parent">Item parent</param>
		/// <returns>Item node</returns>
		internal XmlNode Serialize(XmlDocument generator, XmlNode parent)
		{
			// create the item block
			XmlNode block = generator.CreateNode(XmlNodeType.Element, ItemTag, null);
			parent.AppendChild(block);

			// first, save the standard field
			ICollection<string> fields = Descriptor.ItemFields;
			XmlNode holding = null;
			foreach ( string field in fields )
			{
				switch ( field )
				{
					case DescriptorConstants.ItemMessageTag :
						holding = generator.CreateNode(XmlNodeType.Element, field, null);
						holding.InnerText = this.Message;
						block.AppendChild(holding);
						break;
				}
			}

			// then the field extensions
			fields = Descriptor.ItemFieldExtensions;
			IDictionary<string, string> extensions = this.Fields;
			foreach ( string extension in fields )
			{
				// Every declared field extension becomes a child element, with empty text when
				// unset.
				holding = generator.CreateNode(XmlNodeType.Element, extension, null);
				if ( extensions.ContainsKey(extension) )
					holding.InnerText = extensions[extension];
				else
					holding.InnerText = string.Empty;
				block.AppendChild(holding);
			}

			XmlAttribute attrHolding = null;
			// save the pre-defined attributes
			fields = Descriptor.ItemAttributes;
			foreach ( string name in fields )
			{
				switch ( name )
				{
					case DescriptorConstants.ItemIdAttribute : 
						attrHolding = generator.CreateAttribute(name);
						attrHolding.InnerText = this.ID;
						block.Attributes.Append(attrHolding);
						break;
				}
			}

			// and finally, any other attributes
			fields = Descriptor.ItemAttributeExtensions;
			IDictionary<string, string> attributes = this.Attributes;
			foreach ( string attrName in fields )
			{
				attrHolding = generator.CreateAttribute(attrName);
				if ( attributes.ContainsKey(attrName) )
					attrHolding.InnerText = attributes[attrName];
				else
					attrHolding.InnerText = string.Empty;
				// Append replaces an attribute of the same name. An extension named like the id
				// therefore overrides the ID written above.
				block.Attributes.Append(attrHolding);
			}

			return block;
		}

		/// <summary>
		/// Create the internal collection for holding attributes
		/// </summary>
		/// <returns>IDictionary instance</returns>
		static private IDictionary<string, string>		CreateContainer()
		{
			return new Dictionary<string, string>();
		}

		#endregion Private Methods

		#region IItem Importer Implementation

		/// <summary>
		/// The item identifier
		/// </summary>
		public string		ID
		{
			get { return this.itemID; }
			private set { this.itemID = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Message data, usually containing format specifiers
		/// </summary>
		public string		Message
		{
			// Null maps to empty, so callers formatting the message never receive null.
			get { return this.itemMessage; }
			private set { this.itemMessage = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Get the attribute from the specified item
		/// </summary>
		/// <param name="attributeName">XML element name</param>
		/// <returns>Item attribute if found, empty string if not</returns>
		public string GetAttribute(string attributeName)
		{
			try
			{
				string	attribute = string.Empty;
				IDictionary<string,string> attributes = Attributes;
				if ( attributes.ContainsKey(attributeName) )
				{
					attribute = attributes[attributeName];
				}
				else if ( !this.SuppressError )
				{
					throw new ExtensionNotFoundException(attributeName);
				}
				return attribute;
			}
			catch (NullReferenceException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Get the extended information from the specified item
		/// </summary>
		/// <param name="fieldName">XML element name</param>
		/// <returns>Item extended field value if found, empty string if not</returns>
		public string GetExtendedInfo(string fieldName)
		{
			// A field declared by the descriptor but absent from the source item counts as not
			// found.
			try
			{
				string	info = string.Empty;
				IDictionary<string,string> fields = Fields;
				if ( Fields.ContainsKey(fieldName) )
				{
					info = fields[fieldName];
				}
				else if ( !this.SuppressError )
				{
					throw new ExtensionNotFoundException(fieldName);
				}
				return info;
			}
			catch (NullReferenceException)
			{
				return string.Empty;
			}
		}

		#endregion IItem Importer Implementation

		#region IItem Exporter Implementation

		public void		SetID(string itemID)
		{
			this.ID = itemID;
		}

		public void		SetMessage(string message)
		{
			this.Message = message;
		}

		/// <summary>
		/// Set an attribute to the specified value
		/// </summary>
		/// <param name="attributeName">XML element to set</param>
		/// <param name="attributeValue">Item attribute value</param>
		public void SetAttribute(string attributeName, string attributeValue)
		{
			try
			{
				// Only declared attribute extensions are accepted. The id has to be changed
				// through SetID.
				if ( Descriptor.ItemAttributeExtensions.Contains(attributeName) )
				{
					IDictionary<string, string> attributes = this.Attributes;
					if ( attributes.ContainsKey(attributeName) )
						attributes[attributeName] = attributeValue;
					else
						attributes.Add(attributeName, attributeValue);
				}
				else if ( !this.SuppressError )
				{
					throw new InvalidExtensionException(attributeName, attributeValue);
				}
			}
			catch (NullReferenceException)
			{}
		}

		/// <summary>
		/// Remove the specified attribute
		/// </summary>
		/// <param name="attributeName">XML element</param>
		public void RemoveAttribute(string attributeName)
		{
			try
			{
				if ( Descriptor.ItemAttributeExtensions.Contains(attributeName) )
				{
					IDictionary<string, string> attributes = this.Attributes;
					if ( attributes.ContainsKey(attributeName) )
						attributes.Remove(attributeName);
				}
				else if ( !this.SuppressError )
				{
					throw new InvalidExtensionException(attributeName);
				}
			}
			catch (NullReferenceException)
			{}
		}

		/// <summary>
		/// Set an extended field to a specified value
		/// </summary>
		/// <param name="fieldName">XML element to set</param>
		/// <param name="fieldValue">New item field value</param>
		public void SetExtendedInfo(string fieldName, string fieldValue)
		{
			try
			{
				// Only declared field extensions are accepted. The message has to be changed
				// through SetMessage.
				if ( Descriptor.ItemFieldExtensions.Contains(fieldName) )
				{
					IDictionary<string, string> fields = this.Fields;
					if ( fields.ContainsKey(fieldName) )
						fields[fieldName] = fieldValue;
					else
						fields.Add(fieldName, fieldValue);
				}
				else if ( !this.SuppressError )
				{
					throw new InvalidExtensionException(fieldName, fieldValue);
				}
			}
			catch (NullReferenceException)
			{}
		}

		/// <summary>
		/// Remove the specified field value
		/// </summary>
		/// <param name="fieldName">XML element</param>
		public void		RemoveExtendedInfo(string fieldName)
		{
			try
			{
				// Removing a declared field that was never set does nothing. Serialize still
				// writes it with empty text.
				if ( Descriptor.ItemFieldExtensions.Contains(fieldName) )
				{
					IDictionary<string, string> fields = this.Fields;
					if ( fields.ContainsKey(fieldName) )
						fields.Remove(fieldName);
				}
				else if ( !this.SuppressError )
				{
					throw new InvalidExtensionException(fieldName);
				}
			}
			catch (NullReferenceException)
			{}
		}

		#endregion IItem Exporter Implementation
	}

	#endregion Item
}
