/*
 * Repository tests for leaves, leave changes, leave-school records, approvers and approval
 * records. The tests store rows through the base class's AddAsync, resolve repositories with
 * GetRequiredService, and check the get-with-navigation, list, list-with-navigation and count
 * methods against those rows. Together they pin down the filter rules the repositories share:
 * named filters narrow the result, free text reaches columns such as CheckCode, blank text and
 * Guid.Empty count as no filter, ranges include both ends, blank sorting falls back to a default,
 * and paging runs after sorting.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zaltavan.School.Students;
using Zaltavan.School.Users;

namespace Zaltavan.School.Approvals;

public class ApprovalRepositoryTests : SchoolTestBase
{
    [Fact]
    public async Task Leave_queries_filter_on_reason()
    {
        var repository = GetRequiredService<ILeaveRepository>();
        // The second leave is a decoy with another reason: every query below that filters on "flu"
        // must return only the first.
        var flu = await AddAsync(new Leave { Number = "L-1", Reason = "flu" });
        await AddAsync(new Leave { Number = "L-2", Reason = "trip" });

        Assert.Equal(flu.Id, (await repository.GetWithNavigationPropertiesAsync(flu.Id)).Leave.Id);
        // A random id matches nothing, and the call returns null rather than throwing.
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(flu.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(reason: "flu")).Leave.Id);
        Assert.Equal(flu.Id, Assert.Single(await repository.GetListAsync(reason: "flu")).Id);
        Assert.Equal(1, await repository.GetCountAsync(reason: "flu"));
    }

    [Fact]
    public async Task LeaveChange_queries_filter_on_reason_and_carry_the_leave()
    {
        var repository = GetRequiredService<ILeaveChangeRepository>();
        var leave = await AddAsync(new Leave { Number = "L-1" });
        var cancelled = await AddAsync(new LeaveChange { LeaveId = leave.Id, LeaveChangeReason = LeaveChangeReason.Cancelled });
        await AddAsync(new LeaveChange { LeaveId = leave.Id, LeaveChangeReason = LeaveChangeReason.Extended });

        var found = await repository.GetWithNavigationPropertiesAsync(cancelled.Id);
        // Comparing tuples checks in one assertion that the change comes back together with the
        // leave its LeaveId names.
        Assert.Equal((cancelled.Id, leave.Id), (found.LeaveChange.Id, found.Leave.Id));
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(cancelled.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(leaveChangeReason: LeaveChangeReason.Cancelled)).LeaveChange.Id);
        Assert.Equal(cancelled.Id, Assert.Single(await repository.GetListAsync(leaveChangeReason: LeaveChangeReason.Cancelled)).Id);
        Assert.Equal(1, await repository.GetCountAsync(leaveChangeReason: LeaveChangeReason.Cancelled));
    }

    [Fact]
    public async Task LeaveSchool_queries_match_free_text_and_carry_the_student()
    {
        var repository = GetRequiredService<ILeaveSchoolRepository>();
        var student = await AddAsync(new Student { Name = "Ann" });
        // Only this record's CheckCode is X7, and neither Number nor the student name contains it,
        // so the free-text hits below can only come from CheckCode.
        var coded = await AddAsync(new LeaveSchool { Number = "S-1", CheckCode = "X7", StudentId = student.Id });
        await AddAsync(new LeaveSchool { Number = "S-2", CheckCode = "Y8", StudentId = student.Id });

        var found = await repository.GetWithNavigationPropertiesAsync(coded.Id);
        Assert.Equal((coded.Id, student.Id), (found.LeaveSchool.Id, found.Student.Id));
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(coded.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(filterText: "X7")).LeaveSchool.Id);
        Assert.Equal(coded.Id, Assert.Single(await repository.GetListAsync(filterText: "X7")).Id);
        Assert.Equal(1, await repository.GetCountAsync(filterText: "X7"));
    }

    [Fact]
    public async Task Approver_queries_filter_on_approval_id()
    {
        var repository = GetRequiredService<IApproverRepository>();
        var approvalId = Guid.NewGuid();
        var approver = await AddAsync(new Approver { ApprovalId = approvalId });
        await AddAsync(new Approver { ApprovalId = Guid.NewGuid() });

        Assert.Equal(approver.Id, (await repository.GetWithNavigationPropertiesAsync(approver.Id)).Approver.Id);
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(approver.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(approvalId: approvalId)).Approver.Id);
        Assert.Equal(approver.Id, Assert.Single(await repository.GetListAsync(approvalId: approvalId)).Id);
        Assert.Equal(1, await repository.GetCountAsync(approvalId: approvalId));
    }

    [Fact]
    public async Task ApprovalRecord_queries_filter_on_comment_and_carry_the_approver()
    {
        var repository = GetRequiredService<IApprovalRecordRepository>();
        var approver = await AddAsync(new Approver());
        var record = await AddAsync(new ApprovalRecord { Comment = "fine", ApproverId = approver.Id });
        await AddAsync(new ApprovalRecord { Comment = "no", ApproverId = approver.Id });

        var found = await repository.GetWithNavigationPropertiesAsync(record.Id);
        Assert.Equal((record.Id, approver.Id), (found.ApprovalRecord.Id, found.Approver.Id));
        Assert.Null(await repository.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
        Assert.Equal(record.Id, Assert.Single(await repository.GetListWithNavigationPropertiesAsync(comment: "fine")).ApprovalRecord.Id);
        Assert.Equal(record.Id, Assert.Single(await repository.GetListAsync(comment: "fine")).Id);
        Assert.Equal(1, await repository.GetCountAsync(comment: "fine"));
    }

    [Fact]
    public async Task Related_id_filters_keep_that_id_and_blank_text_or_guid_empty_keep_all()
    {
        var ann = await AddAsync(new Student { Name = "Ann" });
        var bob = await AddAsync(new Student { Name = "Bob" });
        // These rows carry no Number, so the only thing telling them apart is the student they
        // point at.
        var annLeave = await AddAsync(new LeaveSchool { StudentId = ann.Id });
        await AddAsync(new LeaveSchool { StudentId = bob.Id });
        var leaveSchools = GetRequiredService<ILeaveSchoolRepository>();
        Assert.Equal(annLeave.Id, Assert.Single(await leaveSchools.GetListWithNavigationPropertiesAsync(studentId: ann.Id)).LeaveSchool.Id);
        Assert.Equal(1, await leaveSchools.GetCountAsync(studentId: ann.Id));
        // A space as free text, an empty number and Guid.Empty as the student id are each treated
        // as no filter, so both records are counted.
        Assert.Equal(2, await leaveSchools.GetCountAsync(filterText: " ", number: "", studentId: Guid.Empty));

        var first = await AddAsync(new Leave());
        var second = await AddAsync(new Leave());
        var change = await AddAsync(new LeaveChange { LeaveId = first.Id });
        await AddAsync(new LeaveChange { LeaveId = second.Id });
        var changes = GetRequiredService<ILeaveChangeRepository>();
        Assert.Equal(change.Id, Assert.Single(await changes.GetListWithNavigationPropertiesAsync(leaveId: first.Id)).LeaveChange.Id);
        // Guid.Empty as leaveId keeps both changes, although neither of them points at an empty
        // id.
        Assert.Equal(2, await changes.GetCountAsync(leaveId: Guid.Empty));

        var user = await AddAsync(new AppUser());
        var yes = await AddAsync(new Approver { ApproverId = user.Id });
        // This approver points at a user id that was never stored.
        var no = await AddAsync(new Approver { ApproverId = Guid.NewGuid() });
        var approvers = GetRequiredService<IApproverRepository>();
        Assert.Equal(yes.Id, Assert.Single(await approvers.GetListWithNavigationPropertiesAsync(approverId: user.Id)).Approver.Id);
        Assert.Equal(1, await approvers.GetCountAsync(approverId: user.Id));
        Assert.Equal(user.Id, (await approvers.GetWithNavigationPropertiesAsync(yes.Id)).AppUser.Id);
        // The approver with the dangling user id still comes back, with AppUser null, so the user
        // is joined optionally rather than required.
        Assert.Null((await approvers.GetWithNavigationPropertiesAsync(no.Id)).AppUser);
        Assert.Equal(2, await approvers.GetCountAsync(filterText: " ", approverId: Guid.Empty));

        var record = await AddAsync(new ApprovalRecord { ApproverId = yes.Id });
        await AddAsync(new ApprovalRecord { ApproverId = no.Id });
        var records = GetRequiredService<IApprovalRecordRepository>();
        Assert.Equal(record.Id, Assert.Single(await records.GetListWithNavigationPropertiesAsync(approverId: yes.Id)).ApprovalRecord.Id);
        Assert.Equal(2, await records.GetCountAsync(filterText: " ", approverId: Guid.Empty));

        var applicant = Guid.NewGuid();
        var leaves = GetRequiredService<ILeaveRepository>();
        // ApplicantId is changed on the entity that AddAsync returned and is saved through
        // DbContext. EF Core stores the change only if that context still tracks the entity, and
        // the assertion that follows depends on it.
        first.ApplicantId = applicant;
        await DbContext.SaveChangesAsync();
        Assert.Equal(first.Id, Assert.Single(await leaves.GetListWithNavigationPropertiesAsync(applicantId: applicant)).Leave.Id);
        Assert.Equal(2, await leaves.GetCountAsync(filterText: " ", applicantId: Guid.Empty));
    }

    [Fact]
    public async Task Ranges_keep_both_ends()
    {
        // Three leaves, one unit of duration and one day apart, all at 08:30, so the range bounds
        // below land exactly on stored values.
        foreach (var (duration, day) in new[] { (1.5, 1), (2.5, 2), (3.5, 3) })
        {
            await AddAsync(new Leave { Duration = duration, BeginTime = new DateTime(2024, 3, day, 8, 30, 0) });
        }

        var leaves = GetRequiredService<ILeaveRepository>();
        // Bounds 1.5 and 2.5 both equal stored durations and both come back, in ascending order,
        // since "Duration" names no direction.
        Assert.Equal(new[] { 1.5, 2.5 }, (await leaves.GetListAsync(durationMin: 1.5, durationMax: 2.5, sorting: "Duration")).Select(l => l.Duration));
        Assert.Equal(2, await leaves.GetCountAsync(durationMin: 2.5, durationMax: 3.5));
        // Day 2 to day 3 at 08:30 keeps the two leaves that start exactly at those bounds; the
        // next check does the same for days 1 and 2.
        Assert.Equal(2, (await leaves.GetListAsync(beginTimeMin: new DateTime(2024, 3, 2, 8, 30, 0), beginTimeMax: new DateTime(2024, 3, 3, 8, 30, 0))).Count);
        Assert.Equal(2, await leaves.GetCountAsync(beginTimeMin: new DateTime(2024, 3, 1, 8, 30, 0), beginTimeMax: new DateTime(2024, 3, 2, 8, 30, 0)));
    }

    [Fact]
    public async Task Sorting_defaults_when_blank_reaches_the_student_and_pages_after_sorting()
    {
        // Student names run against the numbers: Cy has S-2, Ann has S-3 and Bob has S-1, so
        // ordering by name and ordering by number give different lists.
        foreach (var (number, name) in new[] { ("S-2", "Cy"), ("S-3", "Ann"), ("S-1", "Bob") })
        {
            var student = await AddAsync(new Student { Name = name });
            await AddAsync(new LeaveSchool { Number = number, StudentId = student.Id });
        }

        var repository = GetRequiredService<ILeaveSchoolRepository>();
        // A blank sorting string falls back to the default, which the result shows to be Number
        // ascending; ordering by student name would start with S-3.
        Assert.Equal(new[] { "S-1", "S-2", "S-3" }, (await repository.GetListWithNavigationPropertiesAsync(sorting: " ")).Select(e => e.LeaveSchool.Number));
        Assert.Equal(new[] { "S-1", "S-2", "S-3" }, (await repository.GetListAsync()).Select(e => e.Number));
        // Student.Name desc orders Cy, Bob, Ann; skipping one and taking one yields Bob, which
        // shows the sort reaches the joined student and paging runs after the sort.
        Assert.Equal("Bob", Assert.Single(await repository.GetListWithNavigationPropertiesAsync(sorting: "Student.Name desc", skipCount: 1, maxResultCount: 1)).Student.Name);
        // Number desc gives S-3, S-2, S-1; skipping one and taking one leaves S-2.
        Assert.Equal("S-2", Assert.Single(await repository.GetListAsync(sorting: "Number desc", skipCount: 1, maxResultCount: 1)).Number);
    }
}
