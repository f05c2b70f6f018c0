using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Zaltavan.School.EntityFrameworkCore;

#nullable disable

namespace Zaltavan.School.Migrations
{
    [DbContext(typeof(SchoolDbContext))]
    [Migration("20241102152516_Add_Age_SchoolGrade")]
    public partial class Add_Age_SchoolGrade : Migration
    {
    }
}
