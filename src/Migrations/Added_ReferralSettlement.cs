using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210326181717_Added_ReferralSettlement")]
    public partial class Added_ReferralSettlement : Migration
    {
        /// <summary>
        /// Reverts the referral settlement schema change; any rows in these tables and values in
        /// these columns are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "SchoolReferralCategories");

            // Notes are dropped before settlements so that, if notes reference settlements, no
            // dependent table is left behind when the settlements table goes.
            migrationBuilder.DropTable(
                name: "SchoolReferralSettlementNotes");

            migrationBuilder.DropTable(
                name: "SchoolReferralSettlements");

            migrationBuilder.DropColumn(
                name: "ReferralCategoryId",
                table: "SchoolReferrals");

            migrationBuilder.DropColumn(
                name: "ReferralType",
                table: "SchoolReferrals");

            migrationBuilder.DropColumn(
                name: "SettlementState",
                table: "SchoolReferrals");
        }
    }
}
