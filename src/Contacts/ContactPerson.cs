/*
 * Tenant-scoped contact for a student, holding a name, surname, full name, contact type, phone
 * number, description, primary flag and display order.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using Zaltavan.School.Students;

namespace Zaltavan.School.Contacts;

public class ContactPerson : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string Surname { get; set; }

    public virtual string FullName { get; set; }

    public virtual ContactPersonType ContactPersonType { get; set; }

    public virtual string PhoneNumber { get; set; }

    public virtual string Description { get; set; }

    public virtual bool IsPrimary { get; set; }

    public virtual int DisplayOrder { get; set; }

    /// <summary>
    /// StudentId is a non-nullable Guid paired with the Student navigation, so each contact points
    /// at one student.
    /// </summary>
    public virtual Guid StudentId { get; set; }

    public virtual Student Student { get; set; }
}
