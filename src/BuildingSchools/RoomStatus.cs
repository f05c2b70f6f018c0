/*
 * Room states numbered from zero, so an unset field reads as Available.
 */
namespace Zaltavan.School.BuildingSchools;

public enum RoomStatus
{
    Available,
    InUse,
    UnderMaintenance,
    Closed
}
