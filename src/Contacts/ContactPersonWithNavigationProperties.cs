/*
 * Pairs a contact person with its Student in one query result.
 */
using Zaltavan.School.Students;

namespace Zaltavan.School.Contacts;

public class ContactPersonWithNavigationProperties
{
    public ContactPerson ContactPerson { get; set; }

    public Student Student { get; set; }
}
