/*
 * Tests drive LanguageManager end to end against a sample language file and a descriptor that
 * declares extensions. They cover reading headers, categories, items and extension values, errors
 * with and without SuppressErrors, descriptor validation, editing or creating a language and
 * reloading it after Save, duplicate IDs, and switching the active language. LanguageManager keeps
 * its descriptor, its SuppressErrors flag, its registered objects and its LanguageChanged handlers
 * in static fields, so the tests cannot run in parallel and each one must undo any change it makes
 * to that shared state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALVINIX.Shared.Language;
using TALVINIX.Shared.Language.Exceptions;
using Xunit;

// LanguageManager keeps static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LanguageManagerTests
{
    // the example's sample files, copied beside the tests
    const string Descriptor = "descriptor.xml";
    const string English = "english.xml";

    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test. It undoes a
    /// failed descriptor load and a SuppressErrors value left by an earlier test.
    /// </summary>
    public LanguageManagerTests()
    {
        // Languages created afterwards receive this descriptor; the extension names the tests read
        // or set, such as author, comment, context and max_length, come from its declarations.
        LanguageManager.LoadDescriptor(Descriptor);
        LanguageManager.SuppressErrors = false;
    }

    /// <summary>
    /// Path.GetTempFileName creates an empty file, which WriteAllText then overwrites; the empty
    /// default gives Save a path to write to.
    /// </summary>
    static string TempFile(string content = "")
    {
        string fileName = Path.GetTempFileName();
        File.WriteAllText(fileName, content);
        return fileName;
    }

    [Fact]
    public void LoadReadsHeaderCategoriesItemsAndExtensions()
    {
        ILanguage language = LanguageManager.Load(English);

        Assert.Equal("English", language.Name);
        Assert.Equal("1.0", language.DocumentVersion);
        // author is not one of the four standard header fields, so it is read as a header
        // extension rather than through a property.
        Assert.Equal("TALVINIX", language.GetExtendedInfo("author"));
        Assert.Equal(new[] { "menu", "errors" }, language.Select(category => category.ID));
        Assert.Equal(new[] { "open", "quit" }, language["menu"].Select(item => item.ID));
        Assert.Equal("main window", language["menu"].GetAttribute("context"));
        Assert.Equal("Quit", language.GetMessage("menu", "quit"));
        Assert.Equal("File '{0}' not found", language["errors"]["not_found"].Message);
        Assert.Equal("80", language["errors"]["not_found"].GetAttribute("max_length"));
        Assert.Equal("Opens a file", language.GetItemInfo("menu", "open", "comment"));
    }

    [Fact]
    public void MissingElementsThrow()
    {
        ILanguage language = LanguageManager.Load(English);

        // With SuppressErrors false, both a missing element and an undeclared extension name
        // throw, each with its own exception type.
        Assert.Throws<CategoryNotFoundException>(() => language["help"]);
        Assert.Throws<ItemNotFoundException>(() => language.GetMessage("menu", "save"));
        Assert.Throws<ExtensionNotFoundException>(() => language.GetExtendedInfo("translator"));
        Assert.Throws<ExtensionNotFoundException>(() => language["menu"].GetAttribute("tooltip"));
        Assert.Throws<ExtensionNotFoundException>(() => language["menu"]["open"].GetExtendedInfo("tooltip"));
    }

    [Fact]
    public void MissingElementsWithSuppressErrorsGiveNullOrEmpty()
    {
        LanguageManager.SuppressErrors = true;
        ILanguage language = LanguageManager.Load(English);

        // When errors are suppressed, a missing category or item comes back as null, while text
        // lookups return an empty string.
        Assert.Null(language["help"]);
        Assert.Null(language["menu"]["save"]);
        Assert.Equal(string.Empty, language.GetMessage("help", "open"));
        Assert.Equal(string.Empty, language.GetExtendedInfo("translator"));
        Assert.Equal(string.Empty, language["menu"]["open"].GetAttribute("tooltip"));
    }

    [Fact]
    public void DescriptorErrors()
    {
        // XmlDocument.Load throws FileNotFoundException, which is an IOException, so the
        // descriptor constructor wraps it in DescriptorNotFoundException. The constructor throws
        // before the assignment in LoadDescriptor, so the earlier descriptor stays in place.
        Assert.Throws<DescriptorNotFoundException>(() => LanguageManager.LoadDescriptor("missing.xml"));
        // id is already in the standard item attribute list, so Declare rejects the declaration.
        Assert.Throws<InvalidDescriptorException>(() =>
            LanguageManager.LoadDescriptor(TempFile("<descriptor><item_attribute>id</item_attribute></descriptor>")));
        // The second a is found among the header field extensions already declared, so it is
        // rejected as well.
        Assert.Throws<InvalidDescriptorException>(() =>
            LanguageManager.LoadDescriptor(TempFile("<descriptor><header_field>a</header_field><header_field>a</header_field></descriptor>")));
    }

    [Fact]
    public void SettingAnUndeclaredExtensionThrows()
    {
        ILanguageWritable language = LanguageManager.LoadWritable(English);
        ICategoryWritable menu = language["menu"];

        // Assert.Throws returns the exception, which lets the test check that the message names
        // the rejected key.
        var error = Assert.Throws<InvalidExtensionException>(() => language.SetExtendedInfo("translator", "Ann"));
        Assert.Contains("translator", error.Message);
        Assert.Throws<InvalidExtensionException>(() => menu.SetAttribute("tooltip", "x"));
        Assert.Throws<InvalidExtensionException>(() => menu["open"].SetAttribute("tooltip", "x"));
        Assert.Throws<InvalidExtensionException>(() => menu["open"].SetExtendedInfo("tooltip", "x"));
    }

    [Fact]
    public void EditSaveAndLoadAgain()
    {
        // LoadWritable parses the file the same way Load does; all edits stay in memory until Save
        // writes the whole language.
        ILanguageWritable language = LanguageManager.LoadWritable(English);
        language.SetName("British English");
        language.SetExtendedInfo("author", "Ann");
        language["menu"]["open"].SetMessage("Open a file...");
        language["menu"].RemoveItem("quit");
        language.RemoveCategory("errors");
        ICategoryWritable help = LanguageManager.CreateCategory();
        help.SetID("help");
        help.SetAttribute("context", "help menu");
        IItemWritable about = LanguageManager.CreateItem();
        about.SetID("about");
        about.SetMessage("About");
        about.SetExtendedInfo("comment", "Shows the version");
        help.AddItem(about);
        language.AddCategory(help);
        string fileName = TempFile();
        language.Save(fileName);

        // Reloading checks that every edit survives serialization. The removed quit item and
        // errors category are absent, and help follows menu in the order the categories were
        // added.
        ILanguage saved = LanguageManager.Load(fileName);
        Assert.Equal("British English", saved.Name);
        Assert.Equal("Ann", saved.GetExtendedInfo("author"));
        Assert.Equal(new[] { "menu", "help" }, saved.Select(category => category.ID));
        Assert.Equal(new[] { "open" }, saved["menu"].Select(item => item.ID));
        Assert.Equal("Open a file...", saved.GetMessage("menu", "open"));
        Assert.Equal("help menu", saved["help"].GetAttribute("context"));
        Assert.Equal("Shows the version", saved.GetItemInfo("help", "about", "comment"));
    }

    [Fact]
    public void CreateSaveAndLoadAgain()
    {
        ILanguageWritable language = LanguageManager.Create();
        language.SetName("Deutsch");
        language.SetDescription("German");
        language.SetDocumentVersion("0.1");
        ICategoryWritable menu = LanguageManager.CreateCategory();
        menu.SetID("menu");
        menu.SetDescription("Main menu");
        IItemWritable quit = LanguageManager.CreateItem();
        quit.SetID("quit");
        quit.SetMessage("Beenden");
        quit.SetAttribute("max_length", "12");
        menu.AddItem(quit);
        language.AddCategory(menu);
        string fileName = TempFile();
        language.Save(fileName);

        ILanguage saved = LanguageManager.Load(fileName);
        Assert.Equal("Deutsch", saved.Name);
        Assert.Equal("German", saved.Description);
        Assert.Equal("0.1", saved.DocumentVersion);
        Assert.Equal("Main menu", saved["menu"].Description);
        Assert.Equal("Beenden", saved.GetMessage("menu", "quit"));
        Assert.Equal("12", saved["menu"]["quit"].GetAttribute("max_length"));
    }

    [Fact]
    public void AddingAnExistingIdThrows()
    {
        // menu and open already exist in the loaded file, so adding new elements with the same IDs
        // is rejected.
        ILanguageWritable language = LanguageManager.LoadWritable(English);
        ICategoryWritable menu = LanguageManager.CreateCategory();
        menu.SetID("menu");
        IItemWritable open = LanguageManager.CreateItem();
        open.SetID("open");

        Assert.Throws<DuplicateElementException>(() => language.AddCategory(menu));
        Assert.Throws<DuplicateElementException>(() => language["menu"].AddItem(open));
    }

    /// <summary>
    /// A minimal ILocalizable that copies the quit message of whichever language it is given.
    /// </summary>
    class Label : ILocalizable
    {
        public string Text;

        public void UpdateLanguage(ILanguage currentLanguage)
        {
            this.Text = currentLanguage.GetMessage("menu", "quit");
        }
    }

    [Fact]
    public void SwitchingTheActiveLanguageUpdatesRegisteredObjectsAndRaisesLanguageChanged()
    {
        ILanguage english = LanguageManager.Load(English);
        // A second Language is loaded from the same file and edited, so its quit message differs
        // from the first one's.
        ILanguageWritable french = LanguageManager.LoadWritable(English);
        french["menu"]["quit"].SetMessage("Quitter");
        Label registered = new Label(), unregistered = new Label();
        List<ILanguage> changes = new List<ILanguage>();
        // LanguageManager raises the event with a null sender and passes the new active language.
        LanguageChangedEventHandler handler = (sender, activeLanguage) => changes.Add(activeLanguage);
        LanguageManager.LanguageChanged += handler;
        LanguageManager.Register(registered);
        LanguageManager.Register(unregistered);
        // The finally block removes the handler and the registration, so later tests do not update
        // this Label or add to changes.
        try
        {
            LanguageManager.ActiveLanguage = english;
            // Unregistered after the first switch, this Label keeps Quit while the registered one
            // moves on to Quitter.
            LanguageManager.Unregister(unregistered);
            LanguageManager.ActiveLanguage = (ILanguage)french;
        }
        finally
        {
            LanguageManager.LanguageChanged -= handler;
            LanguageManager.Unregister(registered);
        }

        Assert.Same(french, LanguageManager.ActiveLanguage);
        Assert.Equal("Quitter", registered.Text);
        Assert.Equal("Quit", unregistered.Text);
        // Each assignment to ActiveLanguage raises the event once, so the two entries follow the
        // order of the switches.
        Assert.Equal(new[] { "Quit", "Quitter" }, changes.Select(language => language.GetMessage("menu", "quit")));
    }
}
