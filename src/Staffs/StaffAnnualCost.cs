using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zaltavan.School.Staffs;

/// <summary>
/// Defines a tenant-scoped cost record for one staff member over one fiscal year. It holds
/// estimated, actual and current costs, a calendar year, and start and end dates.
/// </summary>
public class StaffAnnualCost : Entity<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    /// <summary>
    /// The fiscal year's id, name and code are all stored on this row, so a listing can show the
    /// name and code without a join.
    /// </summary>
    public virtual Guid FiscalYearId { get; set; }

    public virtual string FiscalYearName { get; set; }

    public virtual string FiscalYearCode { get; set; }

    public virtual decimal EstimatedCost { get; set; }

    public virtual decimal ActualCost { get; set; }

    public virtual decimal CurrentCost { get; set; }

    public virtual int CalendarYear { get; set; }

    public virtual DateTime StartDate { get; set; }

    public virtual DateTime EndDate { get; set; }

    /// <summary>
    /// This is required, so every cost row belongs to exactly one staff member.
    /// </summary>
    public virtual Guid StaffId { get; set; }
}
