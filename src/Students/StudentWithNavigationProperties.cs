/*
 * Bundles a Student with the Term, Grade, Class, ContactWay, SchoolUnit, Age and SchoolGrade that
 * its nullable ids name, so one query result can carry all of them; any of them left unset is
 * null.
 */
using Zaltavan.School.Ages;
using Zaltavan.School.Classes;
using Zaltavan.School.Contacts;
using Zaltavan.School.Grades;
using Zaltavan.School.SchoolGrades;
using Zaltavan.School.Schools;
using Zaltavan.School.Terms;

namespace Zaltavan.School.Students;

public class StudentWithNavigationProperties
{
    public Student Student { get; set; }

    public Term Term { get; set; }

    public Grade Grade { get; set; }

    public Class Class { get; set; }

    public ContactWay ContactWay { get; set; }

    public SchoolUnit SchoolUnit { get; set; }

    public Age Age { get; set; }

    public SchoolGrade SchoolGrade { get; set; }
}
