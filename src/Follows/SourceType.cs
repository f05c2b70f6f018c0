/*
 * Value of Follow.SourceType, with implicit values from Online 0 to Other 3.
 */
namespace Zaltavan.School.Follows;

public enum SourceType
{
    Online,
    Offline,
    Referral,
    Other
}
