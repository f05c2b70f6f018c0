/*
 * Room uses numbered from zero, so an unset field reads as Classroom.
 */
namespace Zaltavan.School.BuildingSchools;

public enum RoomUsageType
{
    Classroom,
    Dormitory,
    Office,
    Other
}
