/*
 * Registers an initial migration for the school identity context: its upgrade step is empty, and
 * its downgrade step drops thirteen tables with the School prefix. Applying it changes no schema.
 * Reverting it removes those tables, and all their rows, in the order Down lists them.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations.SchoolIdentityDb
{
    /// <inheritdoc />
    [DbContext(typeof(SchoolIdentityDbContext))]
    [Migration("20210201171557_Initial")]
    public partial class Initial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The identity tables that Down names belong to the identity module, whose tables are not
            // mapped here, so Up does not create them.
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each DropTable call removes one whole table. The first ten tables are dropped before
            // the three tables their names refer to.
            migrationBuilder.DropTable(
                name: "SchoolClaimTypes");

            migrationBuilder.DropTable(
                name: "SchoolLinkUsers");

            migrationBuilder.DropTable(
                name: "SchoolOrganizationUnitRoles");

            migrationBuilder.DropTable(
                name: "SchoolRoleClaims");

            migrationBuilder.DropTable(
                name: "SchoolSecurityLogs");

            migrationBuilder.DropTable(
                name: "SchoolUserClaims");

            migrationBuilder.DropTable(
                name: "SchoolUserLogins");

            migrationBuilder.DropTable(
                name: "SchoolUserOrganizationUnits");

            migrationBuilder.DropTable(
                name: "SchoolUserRoles");

            migrationBuilder.DropTable(
                name: "SchoolUserTokens");

            // Organization units, roles and users go last, after every table whose name pairs them
            // with claims, logins, tokens or each other.
            migrationBuilder.DropTable(
                name: "SchoolOrganizationUnits");

            migrationBuilder.DropTable(
                name: "SchoolRoles");

            migrationBuilder.DropTable(
                name: "SchoolUsers");
        }
    }
}
