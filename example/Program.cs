/*
 * Loads the descriptor and language file named by the two arguments, then prints the header and
 * each category with its items.
 */
using System;
using TALVINIX.Shared.Language;

/// <summary>
/// Prints a language file: Example DESCRIPTOR LANGUAGE. The extension names are those of the sample descriptor.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        // Must come before Load, which hands the descriptor current at parse time to every
        // language, category and item it creates.
        LanguageManager.LoadDescriptor(args[0]);
        // Set before Load, since the flag is passed to each object as it is created.
        LanguageManager.SuppressErrors = true;
        ILanguage language = LanguageManager.Load(args[1]);

        Console.WriteLine("{0} - {1} (version {2}, author {3})",
            language.Name, language.Description, language.DocumentVersion, language.GetExtendedInfo("author"));
        foreach (ICategory category in language)
        {
            Console.WriteLine("[{0}] {1} (context {2})", category.ID, category.Description, category.GetAttribute("context"));
            foreach (IItem item in category)
                Console.WriteLine("  {0} = {1} (max_length {2}, comment {3})",
                    item.ID, item.Message, item.GetAttribute("max_length"), item.GetExtendedInfo("comment"));
        }
    }
}
