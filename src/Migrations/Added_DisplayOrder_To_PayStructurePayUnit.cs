using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Zaltavan.School.Migrations;

public partial class Added_DisplayOrder_To_PayStructurePayUnit : Migration
{
}
