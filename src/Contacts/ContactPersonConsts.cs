/*
 * Builds the default sort clause by Name ascending, and true gives "ContactPerson.Name asc".
 */
namespace Zaltavan.School.Contacts;

public static class ContactPersonConsts
{
    private const string DefaultSorting = "{0}Name asc";

    public static string GetDefaultSorting(bool withEntityName)
    {
        return string.Format(DefaultSorting, withEntityName ? "ContactPerson." : string.Empty);
    }
}
