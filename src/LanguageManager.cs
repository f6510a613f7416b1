using System.Collections.Generic;
using System.Xml;

namespace TALVINIX.Shared.Language
{
	using Descriptors;

	/// <summary>
	/// Entry point of the library: loads, creates and saves languages
	/// </summary>
	public static class LanguageManager
	{
		#region Instance Variables

		internal const string	LanguageRootTag		= "language";
		/// <summary>
		/// Descriptor for every language, category and item created from now on
		/// </summary>
		private static LanguageDescriptor	languageDescriptor = new LanguageDescriptor();
		/// <summary>
		/// Flag handed to every language, category and item created from now on
		/// </summary>
		private static bool					isAccessErrorSuppressed;
		/// <summary>
		/// Language in use, and the objects whose text follows it
		/// </summary>
		private static ILanguage			activeLanguage;
		private static ICollection<ILocalizable>	localizableContainer = new List<ILocalizable>();
		/// <summary>
		/// Parsers of the language file's root children and of the category's children
		/// </summary>
		private static readonly IDictionary<string, LanguageParserEventHandler>	languageParsers =
			new Dictionary<string, LanguageParserEventHandler>
			{
				{ Language.LanguageHeaderTag, ParseHeader },
				{ Category.CategoryTag, ParseCategory },
			};
		private static readonly IDictionary<string, ItemParserEventHandler>		itemParsers =
			new Dictionary<string, ItemParserEventHandler>
			{
				{ Item.ItemTag, ParseItem },
			};

		#endregion Instance Variables

		#region Events

		/// <summary>
		/// Raised when the active language changes
		/// </summary>
		public static event LanguageChangedEventHandler	LanguageChanged;

		#endregion Events

		#region Properties

		/// <summary>
		/// Suppress exception throwing in the languages, categories and items created from now on
		/// </summary>
		public static bool	SuppressErrors
		{
			get { return isAccessErrorSuppressed; }
			set { isAccessErrorSuppressed = value; }
		}

		/// <summary>
		/// Language in use. Setting it updates every registered ILocalizable, then raises LanguageChanged
		/// </summary>
		public static ILanguage	ActiveLanguage
		{
			get { return activeLanguage; }
			set
			{
				activeLanguage = value;
				foreach ( ILocalizable target in localizableContainer )
					target.UpdateLanguage(value);
				LanguageChangedEventHandler handler = LanguageChanged;
				if ( handler != null )
					handler(null, value);
			}
		}

		#endregion Properties

		#region Private Methods

		/// <summary>
		/// Parse a language file
		/// </summary>
		/// <param name="fileName">Absolute or relative filename</param>
		/// <returns>Language instance</returns>
		private static Language Parse(string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);

			Language language = new Language(languageDescriptor, SuppressErrors);
			foreach ( XmlNode node in document.DocumentElement.ChildNodes )
			{
				LanguageParserEventHandler parser;
				if ( languageParsers.TryGetValue(node.Name, out parser) )
					parser(language, node);
			}
			return language;
		}

		private static void ParseHeader(Language target, XmlNode data)
		{
			target.Parse(data);
		}

		private static void ParseCategory(Language target, XmlNode data)
		{
			Category category = new Category(languageDescriptor, SuppressErrors);
			category.Parse(data);
			foreach ( XmlNode node in data.ChildNodes )
			{
				ItemParserEventHandler parser;
				if ( itemParsers.TryGetValue(node.Name, out parser) )
					parser(category, node);
			}
			target.AddCategory(category);
		}

		private static void ParseItem(Category target, XmlNode data)
		{
			Item item = new Item(languageDescriptor, SuppressErrors);
			item.Parse(data);
			target.AddItem(item);
		}

		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Load the descriptor used for all languages loaded or created from now on
		/// </summary>
		/// <param name="fileName">Descriptor XML file</param>
		/// <exception cref="Exceptions.DescriptorNotFoundException">Thrown when the file can't be found or opened</exception>
		/// <exception cref="Exceptions.InvalidDescriptorException">Thrown when a declaration repeats a name of its set</exception>
		public static void	LoadDescriptor(string fileName)
		{
			languageDescriptor = new LanguageDescriptor(fileName);
		}

		/// <summary>
		/// Register an object to be updated when the active language changes
		/// </summary>
		public static void	Register(ILocalizable target)
		{
			localizableContainer.Add(target);
		}

		/// <summary>
		/// Stop updating an object when the active language changes
		/// </summary>
		public static void	Unregister(ILocalizable target)
		{
			localizableContainer.Remove(target);
		}

		/// <summary>
		/// Load a language file for reading
		/// </summary>
		/// <param name="fileName">Absolute or relative filename</param>
		public static ILanguage	Load(string fileName)
		{
			return Parse(fileName);
		}

		/// <summary>
		/// Load a language file for editing
		/// </summary>
		/// <param name="fileName">Absolute or relative filename</param>
		public static ILanguageWritable	LoadWritable(string fileName)
		{
			return Parse(fileName);
		}

		/// <summary>
		/// Create a new empty language
		/// </summary>
		public static ILanguageWritable	Create()
		{
			return new Language(languageDescriptor, SuppressErrors);
		}

		/// <summary>
		/// Create a new empty category, to be added to a language
		/// </summary>
		public static ICategoryWritable	CreateCategory()
		{
			return new Category(languageDescriptor, SuppressErrors);
		}

		/// <summary>
		/// Create a new empty item, to be added to a category
		/// </summary>
		public static IItemWritable	CreateItem()
		{
			return new Item(languageDescriptor, SuppressErrors);
		}

		/// <summary>
		/// Save a language to the specified file
		/// </summary>
		/// <param name="fileName">Absolute or relative filename</param>
		/// <param name="language">Language to save</param>
		internal static void	Save(string fileName, Language language)
		{
			XmlDocument document = new XmlDocument();
			XmlNode root = document.CreateNode(XmlNodeType.Element, LanguageRootTag, null);
			document.AppendChild(root);

			language.Serialize(document, root);
			foreach ( Category category in language )
			{
				XmlNode categoryNode = category.Serialize(document, root);
				foreach ( Item item in category )
					item.Serialize(document, categoryNode);
			}
			document.Save(fileName);
		}

		#endregion Public Methods
	}
}
