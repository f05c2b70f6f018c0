using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210908155811_Add_NotIncludedInTotal_To_PayStructurePayUnit")]
    public partial class Add_NotIncludedInTotal_To_PayStructurePayUnit : Migration
    {
    }
}
