using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Zaltavan.School.Migrations
{
    public partial class Added_Referral : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Rollback of this migration; dropping the table also discards every referral row stored
        /// in it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Name must match the table created by this migration's Up step.
            migrationBuilder.DropTable(
                name: "SchoolReferrals");
        }
    }
}
