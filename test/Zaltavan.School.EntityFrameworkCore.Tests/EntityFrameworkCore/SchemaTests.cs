/*
 * Reads the School context's EF Core model to check table names, nullability, maximum lengths and
 * decimal column types. It then runs real deletes through the context to check what the database
 * does to dependent rows. DeleteAsync loads and removes one entity with an empty change tracker.
 * Entity and Property look up model metadata, and a missing type or property shows up as a
 * NullReferenceException.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Xunit;
using Zaltavan.School.Classes;
using Zaltavan.School.Salaries;
using Zaltavan.School.Staffs;
using Zaltavan.School.Students;
using Zaltavan.School.Users;

namespace Zaltavan.School.EntityFrameworkCore;

public class SchemaTests : SchoolTestBase
{
    [Fact]
    public void School_tables_have_their_required_max_length_and_money_columns()
    {
        var tables = DbContext.Model.GetEntityTypes()
            .Where(t => t.ClrType.Namespace!.StartsWith("Zaltavan.School") && t.ClrType != typeof(AppUser))
            .Select(t => t.GetTableName()!)
            .ToList();
        // Counting distinct names means that two entity types mapped to one table would bring the
        // count below 43.
        Assert.Equal(43, tables.Distinct().Count());
        Assert.All(tables, table => Assert.StartsWith("School", table));
        Assert.Equal("SchoolStudentClasses", Entity<StudentClass>().GetTableName());

        Assert.False(Property<Student>("Name").IsNullable);
        Assert.Equal(128, Property<Student>("Name").GetMaxLength());
        Assert.True(Property<Student>("Surname").IsNullable);
        Assert.Equal(16, Property<Staff>("PhoneNumber").GetMaxLength());
        Assert.Equal(256, Property<StudentClass>("Description").GetMaxLength());
        Assert.True(Property<Staff>("JobId").IsNullable);
        Assert.Equal("decimal(18, 4)", Property<Salary>("ActualPaid").GetColumnType());
        Assert.Equal("decimal(18, 4)", Property<StaffPayStructure>("EstimatedCost").GetColumnType());
    }

    [Fact]
    public async Task Deleting_cascades_to_StudentClasses_clears_Staff_JobId_and_is_refused_for_a_Staff_with_a_pay_structure()
    {
        var student = new Student { Name = "Alice" };
        var @class = new Class { Name = "1A" };
        var job = new Job { Name = "Teacher" };
        var payStructure = new PayStructure { Name = "Monthly" };
        DbContext.AddRange(student, @class, job, payStructure);
        var staff = new Staff { Name = "Carol", JobId = job.Id };
        DbContext.AddRange(staff, new StudentClass { StudentId = student.Id, ClassId = @class.Id });
        // This pay structure row is what makes the later Staff delete fail.
        DbContext.Add(new StaffPayStructure { StaffId = staff.Id, PayStructureId = payStructure.Id });
        await DbContext.SaveChangesAsync();

        // Only the principal is tracked at each delete, so what follows is the database's doing.
        await DeleteAsync<Student>(student.Id);
        Assert.Empty(await DbContext.StudentClasses.ToListAsync());

        await DeleteAsync<Job>(job.Id);
        // The Staff row survives the Job delete, with its JobId set to null.
        Assert.Null((await DbContext.Staffs.SingleAsync()).JobId);

        var refused = await Assert.ThrowsAsync<DbUpdateException>(() => DeleteAsync<Staff>(staff.Id));
        // The database refuses the delete because the StaffPayStructure row still points at the
        // staff; the provider's message, carried by the inner exception, names the FOREIGN KEY
        // constraint.
        Assert.Contains("FOREIGN KEY", refused.InnerException!.Message);
    }

    private async Task DeleteAsync<T>(object id) where T : class
    {
        DbContext.ChangeTracker.Clear();
        DbContext.Remove((await DbContext.FindAsync<T>(id))!);
        await DbContext.SaveChangesAsync();
        // Clearing again after the save makes the caller's next query read rows from the database,
        // not entities still tracked from this delete.
        DbContext.ChangeTracker.Clear();
    }

    private IEntityType Entity<T>() => DbContext.Model.FindEntityType(typeof(T))!;

    private IProperty Property<T>(string name) => Entity<T>().FindProperty(name)!;
}
