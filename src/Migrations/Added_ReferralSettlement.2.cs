using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Zaltavan.School.Migrations
{
    public partial class Added_ReferralSettlement : Migration
    {
    }
}
