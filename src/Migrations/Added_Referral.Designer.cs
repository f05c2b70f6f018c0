namespace Zaltavan.School.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Zaltavan.School.EntityFrameworkCore;

    [DbContext(typeof(SchoolDbContext))]
    [Migration("20210320190208_Added_Referral")]
    public partial class Added_Referral : Migration
    {
    }
}
