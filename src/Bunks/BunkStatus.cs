/*
 * Bunk states numbered from zero, so an unset field reads as Vacant.
 */
namespace Zaltavan.School.Bunks;

public enum BunkStatus
{
    Vacant,
    Occupied,
    Reserved,
    Unavailable
}
