/*
 * Defines one tenant-scoped salary record. It holds two dates, the amounts before tax, tax, other
 * deductions and actual pay, attendance day counts, a serial number, a planned cost and a comment.
 * It links to a payment method, an optional staff member and an optional pay structure, and it
 * owns a collection of PayItem lines.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Salaries;

public class Salary : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual string Name { get; set; }

    public virtual string DisplayName { get; set; }

    public virtual DateTime Date { get; set; }

    public virtual string Description { get; set; }

    /// <summary>
    /// These four amounts are plain stored values, and this class computes none of them from the
    /// others or from the PayItems.
    /// </summary>
    public virtual decimal SalaryBeforeTax { get; set; }

    public virtual decimal IndividualIncomeTax { get; set; }

    public virtual decimal OtherDeducted { get; set; }

    public virtual decimal ActualPaid { get; set; }

    /// <summary>
    /// This is non-nullable, so every salary must carry a payment method id, unlike StaffId and
    /// PayStructureId.
    /// </summary>
    public virtual Guid PaymentMethodId { get; set; }

    /// <summary>
    /// The attendance counts are decimal rather than int, so they can hold fractional days such as
    /// 20.5.
    /// </summary>
    public virtual decimal AttendanceDueDays { get; set; }

    public virtual decimal AttendanceDays { get; set; }

    public virtual decimal PositionAttendanceDueDays { get; set; }

    public virtual decimal PositionAttendanceDays { get; set; }

    public virtual string SerialNumber { get; set; }

    /// <summary>
    /// This is a separate column from Date above, and each of the two is set on its own.
    /// </summary>
    public virtual DateTime SalaryDate { get; set; }

    public virtual string Comment { get; set; }

    public virtual decimal PlannedCost { get; set; }

    /// <summary>
    /// This is nullable, so a salary can exist without a staff member.
    /// </summary>
    public virtual Guid? StaffId { get; set; }

    /// <summary>
    /// This is nullable, so a salary need not come from a pay structure.
    /// </summary>
    public virtual Guid? PayStructureId { get; set; }

    /// <summary>
    /// Each PayItem in this collection carries the matching SalaryId.
    /// </summary>
    public virtual ICollection<PayItem> PayItems { get; set; }
}
