/*
 * Kinds of Term; Semester is zero, the value an unset TermType holds.
 */
namespace Zaltavan.School.Terms;

public enum TermType
{
    Semester,
    Quarter,
    Month
}
