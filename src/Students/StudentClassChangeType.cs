/*
 * The three kinds of class change a StudentClassHistory row records.
 */
namespace Zaltavan.School.Students;

public enum StudentClassChangeType
{
    CheckIn,
    CheckOut,
    Transfer
}
