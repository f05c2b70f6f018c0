/*
 * Assigns a PayStructure to a staff member for a period that runs from a begin date to an end
 * date. Each assignment carries estimated, actual and current costs, a salary date, a paid flag
 * with a paid time, and a flag to lock the current cost.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Staffs;

public class StaffPayStructure : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    public virtual DateTime BeginDate { get; set; }

    public virtual DateTime EndDate { get; set; }

    public virtual decimal EstimatedCost { get; set; }

    public virtual bool IsPaid { get; set; }

    /// <summary>
    /// This is a non-nullable DateTime, so it holds a value whatever IsPaid says.
    /// </summary>
    public virtual DateTime PaidTime { get; set; }

    public virtual DateTime SalaryDate { get; set; }

    public virtual decimal ActualCost { get; set; }

    public virtual decimal CurrentCost { get; set; }

    public virtual bool LockCurrentCost { get; set; }

    /// <summary>
    /// Both ids are required, so each assignment names exactly one staff member and one structure.
    /// </summary>
    public virtual Guid StaffId { get; set; }

    public virtual Guid PayStructureId { get; set; }
}
