/*
 * Kind of a Follow's record, with implicit values from Text 0 to Other 3.
 */
namespace Zaltavan.School.Follows;

public enum RecordType
{
    Text,
    Audio,
    Image,
    Other
}
