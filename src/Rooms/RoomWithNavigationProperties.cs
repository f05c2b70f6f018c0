/*
 * Pairs a Room with its Building so a query can return both at once.
 */
using Zaltavan.School.Buildings;

namespace Zaltavan.School.Rooms;

public class RoomWithNavigationProperties
{
    public Room Room { get; set; }

    public Building Building { get; set; }
}
