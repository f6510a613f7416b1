/*
 * Names the part of a language document an error concerns; Undefined is the zero default.
 */
namespace TALVINIX.Shared.Language.Exceptions
{
    public enum ExceptionContext
    {
        Undefined,
        LanguageField,
        CategoryAttribute,
        CategoryField,
        ItemAttribute,
        ItemField,
    }
}
