/*
 * Lists the kinds a PayUnit can have, and Fixed, as value 0, is what an unset PayUnitType reads
 * as.
 */
namespace Zaltavan.School.Salaries;

public enum PayUnitType
{
    Fixed,
    Variable,
    Other
}
