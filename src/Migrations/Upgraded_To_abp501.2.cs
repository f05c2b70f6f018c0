using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations;

[DbContext(typeof(SchoolDbContext))]
[Migration("20211230120011_Upgraded_To_abp501")]
public partial class Upgraded_To_abp501 : Migration
{
    /// <summary>
    /// EF Core creates migrations through a parameterless constructor when applying them to
    /// SchoolDbContext.
    /// </summary>
    public Upgraded_To_abp501()
    {
    }
}
