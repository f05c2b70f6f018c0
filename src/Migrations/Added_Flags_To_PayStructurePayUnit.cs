using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Volo.Abp.EntityFrameworkCore;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210824190123_Added_Flags_To_PayStructurePayUnit")]
    public partial class Added_Flags_To_PayStructurePayUnit : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable("CmsMenuItems");
            migrationBuilder.AddColumn<bool>("IsDeduction", "SchoolPayStructurePayUnits", type: "bit", nullable: false, defaultValue: false);
            migrationBuilder.AddColumn<bool>("KeepDueSameAsActual", "SchoolPayStructurePayUnits", type: "bit", nullable: false, defaultValue: false);
        }
    }
}
