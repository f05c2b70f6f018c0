/*
 * Defines a tenant-scoped student entity with a Guid Id. It holds personal and contact details,
 * dormitory placement, course appraisals and two status enums. Nullable ids link it to a term,
 * grade, class, contact way, school unit, age, school grade and app user. Three collections hold
 * the student's class memberships, the log of class changes and contact persons.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.Common;
using Zaltavan.School.Contacts;

namespace Zaltavan.School.Students;

public class Student : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Surname { get; set; }

    public virtual string SerialNumber { get; set; }

    public virtual string PhoneNumber { get; set; }

    public virtual string IDNumber { get; set; }

    public virtual Gender Gender { get; set; }

    public virtual DateTime CheckInDate { get; set; }

    /// <summary>
    /// CheckOutDate is not nullable, so a student who has not checked out still holds a date:
    /// DateTime.MinValue unless one is set.
    /// </summary>
    public virtual DateTime CheckOutDate { get; set; }

    public virtual StudentStatus State { get; set; }

    public virtual string Nationality { get; set; }

    public virtual bool IsActive { get; set; }

    public virtual string RegisteredResidence { get; set; }

    public virtual string Remark { get; set; }

    public virtual DateTime Birthday { get; set; }

    /// <summary>
    /// Unlike the nullable links further down, BunkId, DormitoryRoomId and AvatarId hold Guid.Empty
    /// rather than null when they are left unset.
    /// </summary>
    public virtual Guid BunkId { get; set; }

    public virtual Guid DormitoryRoomId { get; set; }

    public virtual string ProfessionalCourseAppraisal { get; set; }

    public virtual string LiteracyCourseAppraisal { get; set; }

    public virtual string FullName { get; set; }

    /// <summary>
    /// Nullable, so an unknown balance (null) stays distinct from a balance of zero points.
    /// </summary>
    public virtual int? PointsBalance { get; set; }

    public virtual string AttendingSchool { get; set; }

    public virtual Guid AvatarId { get; set; }

    public virtual StudentProcessStatus ProcessState { get; set; }

    public virtual Guid? AppUserId { get; set; }

    public virtual Guid? TermId { get; set; }

    public virtual Guid? GradeId { get; set; }

    public virtual Guid? ClassId { get; set; }

    public virtual Guid? ContactWayId { get; set; }

    public virtual Guid? SchoolUnitId { get; set; }

    public virtual Guid? AgeId { get; set; }

    public virtual Guid? SchoolGradeId { get; set; }

    public virtual ICollection<StudentClassHistory> StudentClassHistories { get; set; }

    public virtual ICollection<StudentClass> StudentClasses { get; set; }

    public virtual ICollection<ContactPerson> ContactPersons { get; set; }
}
