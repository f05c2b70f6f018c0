using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

#nullable disable

namespace Zaltavan.School.Migrations
{
    /// <inheritdoc />
    public partial class Upgraded_To_abp742 : Migration
    {
    }
}
