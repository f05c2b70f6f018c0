using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zaltavan.School;
using Zaltavan.School.Classes;
using Zaltavan.School.EntityFrameworkCore;
using Zaltavan.School.Grades;
using Zaltavan.School.Students;
using Zaltavan.School.Terms;

// appsettings.json is copied beside the program, so the start works from any folder; the SQLite
// file is made in the working folder.
using var application = await AbpApplicationFactory.CreateAsync<SchoolExampleModule>(
    options => options.Configuration.BasePath = AppContext.BaseDirectory);
await application.InitializeAsync();
using var scope = application.ServiceProvider.CreateScope();

// The file is made anew on each run, so every run starts from the same rows.
var dbContext = scope.ServiceProvider.GetRequiredService<SchoolDbContext>();
await dbContext.Database.EnsureDeletedAsync();
await dbContext.Database.EnsureCreatedAsync();

var term = new Term { Name = "Autumn 2025" };
var grade = new Grade { Name = "Grade 1" };
var @class = new Class { Name = "Class 1A" };
dbContext.AddRange(term, grade, @class);
dbContext.Students.AddRange(
    new Student { Name = "Alice", TermId = term.Id, GradeId = grade.Id, ClassId = @class.Id },
    new Student { Name = "Bob", TermId = term.Id, GradeId = grade.Id, ClassId = @class.Id });
await dbContext.SaveChangesAsync();

var students = scope.ServiceProvider.GetRequiredService<EfCoreStudentRepository>();
foreach (var item in await students.GetListWithNavigationPropertiesAsync(args.FirstOrDefault()))
{
    Console.WriteLine($"{item.Student.Name}: term {item.Term?.Name}, grade {item.Grade?.Name}, class {item.Class?.Name}");
}

await application.ShutdownAsync();
