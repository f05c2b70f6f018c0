/*
 * Genders numbered from zero, so an unset field reads as Unknown.
 */
namespace Zaltavan.School.Common;

public enum Gender
{
    Unknown,
    Male,
    Female
}
