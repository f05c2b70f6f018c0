/*
 * Contact kinds numbered from zero, so an unset field reads as Father.
 */
namespace Zaltavan.School.Contacts;

public enum ContactPersonType
{
    Father,
    Mother,
    Guardian,
    Other
}
